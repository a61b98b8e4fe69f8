/*
 * Sends a login request to the URL in _loginurl and records the result in the partial class's
 * shared state. The request body is the serialized _rlogin object, passed through one of two Zip
 * routines depending on whether Exchange is "B". The response is read the matching way: as plain
 * text for "B", or through UnZip otherwise. The parsed JSON then leads to one of three outcomes:
 * reporting an error through clMessage, filling nLogin and setting IsLogin, or clearing IsLogin.
 * Web failures are reported and logged instead of being thrown.
 */
using DevExpress.Data.Helpers;
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using Reports.Logs;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Reports.Data
{
    public partial class holding
    {

        public void GetLogin()
        {

            string res = string.Empty;
            // Sets the process-wide protocol set before the request is created, so the HTTPS
            // handshake may use TLS 1.0, 1.1 or 1.2; this setting also applies to other requests
            // in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(_loginurl);
            try
            {
                if (Exchange == "B")
                {


                    httpWebRequest.Method = "POST";

                    httpWebRequest.UserAgent = "Mozilla/5.0 (compatible;  Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/71.0.3578.98 Safari/537.36 ";
                    httpWebRequest.MediaType = "application/json";
                    using (Stream stream = httpWebRequest.GetRequestStream())
                    {
                        // For "B" the body is the string returned by hold.AesOperation.Zip,
                        // encoded as UTF-8 bytes.
                        string data = hold.AesOperation.Zip(JsonConvert.SerializeObject(_rlogin));
                        byte[] bytes = Encoding.UTF8.GetBytes(data);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                    httpWebRequest.KeepAlive = true;

                }
                else
                {
                    httpWebRequest.Method = "POST";

                    httpWebRequest.UserAgent = "Mozilla/5.0 (compatible;  Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/71.0.3578.98 Safari/537.36 ";
                    httpWebRequest.ContentType = "application/json";
                    httpWebRequest.Accept = "*/*";

                    using (BinaryWriter streamWriter = new BinaryWriter(httpWebRequest.GetRequestStream()))
                    {
                        // Otherwise the class's own Zip returns bytes, which are written as they
                        // are.
                        byte[] data = Zip(JsonConvert.SerializeObject(_rlogin));
                        streamWriter.Write(data, 0, data.Length);
                    }
                }

                using HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                // The response is decoded the same way the request was encoded: "B" is read as
                // plain text, and the other case goes through UnZip.
                if (Exchange == "B")
                {
                    res = new StreamReader(httpResponse.GetResponseStream()).ReadToEnd();
                }
                else
                {
                    res = UnZip(httpResponse.GetResponseStream());
                }

                dynamic product = JsonConvert.DeserializeObject(res);

                // A response without a "token" substring counts as an error and is read for
                // hdrCode and hrdStatus. If clMessage is null, such a response also fails the next
                // test, so nothing is reported.
                if (clMessage != null && product != null && !res.Contains("token"))

                {
                    clMessage("Error No. : " + GetString(product.hdrCode) + " Status : = " + GetString(product.hrdStatus) + " Description : " + GetErrorDiscription(GetString(product.hdrCode)));
                }
                else if (res.Contains("token"))
                {
                    // Success needs a non-empty token and code "601"; for example, a token with
                    // code "602" goes to the else branch and clears IsLogin.
                    if (product.token.Value != null && product.token.Value != "" && GetString(product.code) == "601")
                    {
                        nLogin = new LoginResponce();
                        nLogin.loginId = product.loginId;
                        nLogin.code = GetString(product.code);
                        nLogin.memberCode = product.memberCode;
                        nLogin.status = product.status;
                        nLogin.token = product.token;
                        IsLogin = true;
                        if (clMessage != null)
                            clMessage("Login  Sucessfully " + nLogin.code + " Status : = " + nLogin.status + " Description : " + GetErrorDiscription(nLogin.code));
                    }
                    else
                    {
                        IsLogin = false;
                        if (clMessage != null)
                            clMessage("Login  Error " + GetString(product.code) + "  Status=" + GetString(product.status) + "  Description : " + GetErrorDiscription(GetString(product.code)));
                    }
                }


            }
            catch (WebException ex)
            {
                // Only WebException is caught here, so IsLogin keeps its earlier value, and other
                // exceptions, such as JSON parse errors, propagate to the caller.
                if (clMessage != null)
                    clMessage("Login  Error " + ex.Message);

                LogWriter.Log(ex);
            }


        }
    }
}
