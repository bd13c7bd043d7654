// Stand-in for the four outside web sites the program fetches (www.baidu.com, 1111.ip138.com,
// www.cssmoban.com, www.tupian114.com), for local runs and tests. It is not the real sites.
// Clients reach it as their HTTP proxy (http_proxy=http://127.0.0.1:PORT), so requests arrive
// with an absolute URI in the request line; origin-form plus a Host header works as well.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace WebSitesStandIn
{
    /// <summary>One parsed request: the host (without port), the path and the raw query.</summary>
    public class Request
    {
        public string Host = "";
        public string Path = "/";
        public string Query = "";
        public string RemoteAddress = "";
    }

    /// <summary>One answer: status, content type and body bytes.</summary>
    public class Response
    {
        public int Status = 200;
        public string ContentType = "text/html; charset=utf-8";
        public byte[] Body = new byte[0];

        public static Response NotFound()
        {
            return new Response { Status = 404, ContentType = "text/plain", Body = Encoding.ASCII.GetBytes("404 Not Found") };
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 3128;
            string data = Path.Combine(AppContext.BaseDirectory, "catalogue.json");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") data = args[++i];
            }
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Sites sites = new Sites(Catalogue.Load(data));

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.Out.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client, sites));
            }
        }

        private static void Serve(TcpClient client, Sites sites)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    Request request = Read(stream);
                    if (request == null) return;
                    request.RemoteAddress = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                    Response response;
                    try
                    {
                        response = sites.Handle(request);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e);
                        response = new Response { Status = 500, ContentType = "text/plain", Body = Encoding.ASCII.GetBytes("500") };
                    }
                    Write(stream, response);
                    client.Client.Shutdown(SocketShutdown.Send);
                }
            }
            catch (IOException)
            {
                // The client went away; nothing to answer.
            }
        }

        /// <summary>Reads the request line and headers (no body is expected).</summary>
        private static Request Read(Stream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            // The method is never looked at and no body is read, so a POST is handled as a GET to
            // the same address and its form data is ignored.
            string line = reader.ReadLine();
            if (string.IsNullOrEmpty(line)) return null;
            string[] parts = line.Split(' ');
            if (parts.Length < 2) return null;
            string target = parts[1];
            string hostHeader = "";
            string header;
            while (!string.IsNullOrEmpty(header = reader.ReadLine()))
            {
                int colon = header.IndexOf(':');
                if (colon > 0 && header.Substring(0, colon).Trim().Equals("Host", StringComparison.OrdinalIgnoreCase))
                    hostHeader = header.Substring(colon + 1).Trim();
            }

            Request request = new Request();
            string host = hostHeader;
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                target = target.Substring(7);
                int slash = target.IndexOf('/');
                host = slash < 0 ? target : target.Substring(0, slash);
                target = slash < 0 ? "/" : target.Substring(slash);
            }
            int portColon = host.IndexOf(':');
            request.Host = (portColon < 0 ? host : host.Substring(0, portColon)).ToLowerInvariant();
            int question = target.IndexOf('?');
            request.Path = question < 0 ? target : target.Substring(0, question);
            request.Query = question < 0 ? "" : target.Substring(question + 1);
            return request;
        }

        private static void Write(Stream stream, Response response)
        {
            string reason = response.Status == 200 ? "OK" : response.Status == 404 ? "Not Found" : "Error";
            // Each answer closes the connection and carries a Content-Length, so the HTTP/1.1
            // default of keeping the connection open never applies.
            string head = "HTTP/1.1 " + response.Status + " " + reason + "\r\n"
                + "Content-Type: " + response.ContentType + "\r\n"
                + "Content-Length: " + response.Body.Length + "\r\n"
                + "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(response.Body, 0, response.Body.Length);
            stream.Flush();
        }

        /// <summary>Splits a query string into decoded (UTF-8) name/value pairs.</summary>
        public static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                values[Uri.UnescapeDataString(name)] = Uri.UnescapeDataString(value);
            }
            return values;
        }
    }
}
