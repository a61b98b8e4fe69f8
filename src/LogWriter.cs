/*
 * Appends a timestamp and the exception text to log.txt in the working directory.
 */
using System;
using System.IO;

namespace Reports.Logs
{
    public static class LogWriter
    {
        public static void Log(Exception ex)
        {
            File.AppendAllText("log.txt", DateTime.Now + " " + ex + Environment.NewLine);
        }
    }
}
