/*
 * Runs the login against the exchange stub, which the static constructor starts once on localhost
 * port 18085 for member M100, user user1 and password secret. The Login helper builds a holding,
 * sends its messages into the list and calls GetLogin. xUnit creates a new class instance for each
 * test, so each test sees only its own messages.
 */
using Reports.Data;
using System.Collections.Generic;
using Xunit;

namespace Reports.Tests
{
    public class LoginTests
    {
        private const string Url = "http://localhost:18085/";
        private readonly List<string> messages = new List<string>();

        static LoginTests()
        {
            ExchangeStub.Start(Url, "M100", "user1", "secret");
        }

        private holding Login(string url, string exchange, string memberCode, string password)
        {
            holding login = new holding(url, exchange, new LoginRequest { memberCode = memberCode, loginId = "user1", password = password });
            login.clMessage = messages.Add;
            login.GetLogin();
            return login;
        }

        [Theory]
        [InlineData("B")]
        [InlineData("N")]
        public void LogsInAndKeepsTheToken(string exchange)
        {
            holding login = Login(Url, exchange, "M100", "secret");
            Assert.True(login.IsLogin);
            // The stub issues a token of 32 hex characters.
            Assert.Equal(32, login.nLogin.token.Length);
            Assert.StartsWith("Login  Sucessfully 601", Assert.Single(messages));
            // A second login with no message handler must still fill nLogin.
            login.clMessage = null;
            login.nLogin = null;
            login.GetLogin();
            Assert.NotNull(login.nLogin);
        }

        [Fact]
        public void FailedLoginsSayWhy()
        {
            Assert.False(Login(Url, "N", "M100", "wrong").IsLogin);
            Assert.False(Login(Url, "B", "", "secret").IsLogin);
            // The test expects nothing to listen on port 1, so the connection is refused.
            Assert.False(Login("http://localhost:1/", "N", "M100", "secret").IsLogin);
            Assert.Equal(3, messages.Count);
            Assert.StartsWith("Login  Error 602", messages[0]);
            Assert.StartsWith("Error No. : 603", messages[1]);
            Assert.StartsWith("Login  Error Connection refused", messages[2]);
        }
    }
}
