// Stand-in for the cloud services the host calls (360 sync-host, quotas, NSU import, MPS DataCenter,
// Antares and agent SDK, data-center SOAP): one loopback HTTP program serving every area from a
// data folder.
using System;
using System.IO;
using System.Threading;

namespace CloudServices
{
    /// <summary>
    /// <c>CloudServices --port N --data DIR</c>: serves http://127.0.0.1:N/ from DIR until stdin
    /// closes or Ctrl+C (port 0 or none: a free port, printed on the first line).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--data")
                    data = args[i + 1];
                else
                {
                    Console.Error.WriteLine("usage: CloudServices [--port N] [--data DIR]");
                    return 2;
                }
            }

            using (CloudServer server = new CloudServer(data))
            {
                server.Start(port);
                Console.WriteLine("Listening on " + server.BaseAddress + " serving " + Path.GetFullPath(data));
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
