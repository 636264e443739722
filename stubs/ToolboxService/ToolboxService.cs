// Stand-in for the toolbox web service (GenerateToolboxes), a server that can't be had here.
// It takes the zip posted to any URL and answers with a zip holding Console.log, computed from
// what it received: a line per entry with its size, then LOGOK when a non-empty core.cfg is
// among them. The program reaches it through the http_proxy environment variable, so the
// program's URL stays as it is. Start: mono ToolboxService.exe [port], default 8888.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ToolboxService
{
    public class ToolboxServiceStandIn
    {
        private readonly TcpListener listener_;

        /// <summary>Listens on the loopback address; port 0 takes a free port.</summary>
        public ToolboxServiceStandIn(int port)
        {
            listener_ = new TcpListener(IPAddress.Loopback, port);
            listener_.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)listener_.LocalEndpoint).Port;

        public void Stop() => listener_.Stop();

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener_.AcceptTcpClient(); }
                catch (Exception) { return; } // stopped
                using (client)
                {
                    try { Answer(client.GetStream()); }
                    catch (IOException) { }
                }
            }
        }

        // One request a connection: the head up to the blank line, then Content-Length bytes.
        private static void Answer(NetworkStream net)
        {
            var head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = net.ReadByte();
                if (b < 0) return;
                head.Append((char)b);
            }
            string[] lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string length = lines.Select(l => l.Split(new[] { ':' }, 2))
                .Where(p => p.Length == 2 && p[0].Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                .Select(p => p[1].Trim()).FirstOrDefault();
            if (lines.Any(l => l.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase)))
                Write(net, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));

            byte[] body = new byte[length == null ? 0 : int.Parse(length)];
            for (int read = 0, n; read < body.Length; read += n)
                if ((n = net.Read(body, read, body.Length - read)) == 0) return;

            byte[] answer = AnswerZip(ConsoleLog(body));
            Write(net, Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/zip\r\nContent-Length: "
                + answer.Length + "\r\nConnection: close\r\n\r\n"));
            Write(net, answer);
        }

        private static void Write(NetworkStream net, byte[] bytes) => net.Write(bytes, 0, bytes.Length);

        public static string ConsoleLog(byte[] zip)
        {
            var log = new StringBuilder();
            try
            {
                using (var archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                        log.AppendLine(entry.FullName + " " + entry.Length);
                    bool ok = archive.Entries.Any(e => e.FullName == "core.cfg" && e.Length > 0);
                    log.AppendLine(ok ? "LOGOK" : "ERROR: core.cfg missing or empty");
                }
            }
            catch (InvalidDataException)
            {
                log.AppendLine("ERROR: not a zip archive");
            }
            return log.ToString();
        }

        private static byte[] AnswerZip(string consoleLog)
        {
            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(archive.CreateEntry("Console.log").Open(), new UTF8Encoding(false)))
                writer.Write(consoleLog);
            return zip.ToArray();
        }

        public static void Main(string[] args)
        {
            var service = new ToolboxServiceStandIn(args.Length > 0 ? int.Parse(args[0]) : 8888);
            Console.WriteLine("Toolbox service stand-in on 127.0.0.1:" + service.Port + " (http_proxy=http://127.0.0.1:" + service.Port + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
