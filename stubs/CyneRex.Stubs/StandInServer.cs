// Stand-in for an outside HTTP server: listens on 127.0.0.1 at the port it is given, records every
// request and answers 200. Used as it is in place of the product-analytics endpoint, whose address is
// hidden text; StandInIdentityProvider and StandInOtlpCollector build on it.
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace CyneRex.Stubs
{
    public sealed record Received(string Method, string Path, NameValueCollection Headers, byte[] Body);

    public class StandInServer : IDisposable
    {
        private readonly HttpListener _listener = new();

        public StandInServer(int port)
        {
            Address = new Uri($"http://127.0.0.1:{port}/");
            _listener.Prefixes.Add(Address.ToString());
            _listener.Start();
            _ = Task.Run(Serve);
        }

        public Uri Address { get; }
        public ConcurrentQueue<Received> Requests { get; } = new();

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        protected virtual (int Status, string ContentType, byte[] Body) Answer(Received request) => (200, "application/json", Encoding.UTF8.GetBytes("{}"));

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                using var body = new MemoryStream();
                await context.Request.InputStream.CopyToAsync(body);
                var request = new Received(context.Request.HttpMethod, context.Request.Url!.AbsolutePath, context.Request.Headers, body.ToArray());
                Requests.Enqueue(request);
                var (status, contentType, answer) = Answer(request);
                context.Response.StatusCode = status;
                context.Response.ContentType = contentType;
                await context.Response.OutputStream.WriteAsync(answer);
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
