/*
 * Holds one holding's login settings and result, plus gzip helpers. The constructor stores the
 * URL, exchange and request, while IsLogin, nLogin and clMessage are public fields that callers
 * set or read. Zip turns UTF-8 text into gzip bytes, UnZip reads a gzip stream back into text, and
 * AesOperation.Zip wraps Zip's bytes in Base64.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Reports.Data
{
    public partial class holding
    {
        private readonly string _loginurl;
        private readonly LoginRequest _rlogin;
        public string Exchange;
        public Action<string> clMessage;
        public bool IsLogin;
        public LoginResponce nLogin;

        public holding(string loginurl, string exchange, LoginRequest rlogin)
        {
            _loginurl = loginurl;
            Exchange = exchange;
            _rlogin = rlogin;
        }

        public static byte[] Zip(string text)
        {
            MemoryStream output = new MemoryStream();
            // Disposing the gzip stream writes its final block, so reading output before the using
            // block ends would give truncated data. ToArray still works after the gzip stream has
            // closed the MemoryStream.
            using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
            {
                gzip.Write(Encoding.UTF8.GetBytes(text));
            }
            return output.ToArray();
        }

        private static string UnZip(Stream data)
        {
            return new StreamReader(new GZipStream(data, CompressionMode.Decompress)).ReadToEnd();
        }

        private static string GetString(object value)
        {
            return value == null ? "" : value.ToString();
        }

        /// <summary>
        /// Any code other than 601 to 603, including null, gives the unknown-code text.
        /// </summary>
        private static string GetErrorDiscription(string code)
        {
            return code switch
            {
                "601" => "Login successful",
                "602" => "Invalid login id or password",
                "603" => "Member code missing",
                _ => "Unknown error code"
            };
        }
    }

    public class LoginRequest
    {
        public string memberCode;
        public string loginId;
        public string password;
    }

    public class LoginResponce
    {
        public string loginId;
        public string code;
        public string memberCode;
        public string status;
        public string token;
    }
}

namespace Reports.Data.hold
{
    public static class AesOperation
    {
        public static string Zip(string text)
        {
            return Convert.ToBase64String(holding.Zip(text));
        }
    }
}
