// Stand-in for DevExpress, which isn't served here: holding.cs names this namespace and calls nothing in it.
namespace DevExpress.Data.Helpers
{
}
