// Stand-in for the game's servers: the resource server (the Resource/Url of the client's settings)
// on the same loopback port. An HTTP request is answered with the file of that path under the folder
// www beside the program (the resource bundles), 404 for a missing one under res/; the other
// addresses (the client's statistics, error reports and account notices) are taken with an empty 200, and the billing
// address answers every order unpaid.
using System;
using System.IO;
using System.Text;

namespace GameServer
{
    public static class Http
    {
        public static bool IsRequest(byte[] first) => Encoding.ASCII.GetString(first, 0, 4) is "GET " or "POST" or "HEAD";

        public static void Serve(Stream stream, byte[] first, string root, Action<string> log)
        {
            var head = new StringBuilder(Encoding.ASCII.GetString(first));
            int b;
            while (!head.ToString().EndsWith("\r\n\r\n") && (b = stream.ReadByte()) >= 0)
                head.Append((char)b);
            var request = head.ToString().Split("\r\n")[0].Split(' ');
            string path = request.Length > 1 ? Uri.UnescapeDataString(request[1].Split('?')[0]) : "/";
            string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
            byte[] body = new byte[0];
            string status = "200 OK";
            if (file.StartsWith(Path.GetFullPath(root) + Path.DirectorySeparatorChar) && File.Exists(file))
                body = File.ReadAllBytes(file);
            else if (path.StartsWith("/res/"))
                status = "404 Not Found";
            else if (path == "/web/order")   // the billing address (the client's Pay/Url): payment is never made here
            {
                var query = System.Web.HttpUtility.ParseQueryString(request[1].Contains('?') ? request[1].Substring(request[1].IndexOf('?')) : "");
                body = Encoding.UTF8.GetBytes(new Newtonsoft.Json.Linq.JObject { ["result"] = "402", ["cmd"] = "order", ["data"] = "",
                    ["message"] = "Order " + query["pid"] + " is unpaid: payment is not available here" }.ToString());
            }
            log("<- HTTP " + request[0] + " " + (request.Length > 1 ? request[1] : "") + "\n-> HTTP " + status + " " + body.Length + " bytes");
            var reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(reply, 0, reply.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
