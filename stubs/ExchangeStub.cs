// Stand-in for the exchange's login service, which can't be had here.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public static class ExchangeStub
{
    public static void Main(string[] args)
    {
        Start(args[0], args[1], args[2], args[3]);
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Start(string prefix, string memberCode, string loginId, string password)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                Answer(listener.GetContext(), memberCode, loginId, password);
            }
        }) { IsBackground = true }.Start();
    }

    private static void Answer(HttpListenerContext context, string memberCode, string loginId, string password)
    {
        bool plain = context.Request.ContentType == null;
        Stream body = context.Request.InputStream;
        if (plain)
        {
            body = new MemoryStream(Convert.FromBase64String(new StreamReader(body).ReadToEnd()));
        }
        JsonNode login = JsonNode.Parse(new GZipStream(body, CompressionMode.Decompress));
        string member = (string)login["memberCode"], id = (string)login["loginId"];
        bool match = member == memberCode && id == loginId && (string)login["password"] == password;
        JsonObject reply = string.IsNullOrEmpty(member) ? new JsonObject { ["hdrCode"] = "603", ["hrdStatus"] = "FAILED" } : new JsonObject
        {
            ["loginId"] = id,
            ["memberCode"] = member,
            ["code"] = match ? "601" : "602",
            ["status"] = match ? "SUCCESS" : "FAILED",
            ["token"] = match ? RandomNumberGenerator.GetHexString(32, true) : ""
        };
        byte[] answer = Encoding.UTF8.GetBytes(reply.ToJsonString());
        if (!plain)
        {
            MemoryStream zipped = new MemoryStream();
            using (GZipStream gzip = new GZipStream(zipped, CompressionMode.Compress))
            {
                gzip.Write(answer);
            }
            answer = zipped.ToArray();
        }
        context.Response.OutputStream.Write(answer);
        context.Response.Close();
    }
}
