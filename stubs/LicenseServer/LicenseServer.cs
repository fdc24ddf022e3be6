/*
 * Stand-in for the licence (activation) server, which can't be had: a tiny SOAP endpoint on 127.0.0.1
 * that answers every call (ActivateSoftwareKey, RegisterSerialNumber) with "ERROR_Refused", so it
 * always refuses. Tests start it in-process; a person runs LicenseServer.exe [port] and points the app
 * setting "ixreLor.ActivationService" (or SoftLicense.ServerUrl) at the address it prints.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public class LicenseServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();

    public LicenseServer(int port)
    {
        if (port == 0)
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
        }
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        listener.BeginGetContext(Answer, null);
    }

    public string Url { get; }

    private void Answer(IAsyncResult ar)
    {
        HttpListenerContext ctx;
        try
        {
            ctx = listener.EndGetContext(ar);
            listener.BeginGetContext(Answer, null);
        }
        catch
        {
            return;
        }
        ctx.Request.InputStream.CopyTo(Stream.Null);
        string action = (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"');
        string method = action.Substring(action.LastIndexOf('/') + 1);
        byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
            + method + "Response xmlns=\"http://tempuri.org/\"><" + method + "Result>ERROR_Refused</" + method + "Result></" + method + "Response></soap:Body></soap:Envelope>");
        ctx.Response.ContentType = "text/xml; charset=utf-8";
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }

    public void Dispose()
    {
        listener.Close();
    }

    private static void Main(string[] args)
    {
        using (var server = new LicenseServer(args.Length > 0 ? int.Parse(args[0]) : 0))
        {
            Console.WriteLine(server.Url + " refuses every call; Enter stops it.");
            Console.ReadLine();
        }
    }
}
