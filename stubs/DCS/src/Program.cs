// Stand-in for the DCS server: the program that serves the DCS "sockets" channel on loopback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace DCSServer
{
    /// <summary>
    /// <c>DCSServer [--port N] [--services DIR]...</c>: serves 127.0.0.1:N (default 5656; 0 a free
    /// port, printed on the first line) until stdin closes or Ctrl+C. The .NET DCS services are
    /// the assemblies beside the program (005, 062, 084) and those in each --services folder.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 5656;
            List<string> folders = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--services")
                    folders.Add(Path.GetFullPath(args[i + 1]));
                else
                {
                    Console.Error.WriteLine("usage: DCSServer [--port N] [--services DIR]...");
                    return 2;
                }
            }
            if (args.Length % 2 != 0)
            {
                Console.Error.WriteLine("usage: DCSServer [--port N] [--services DIR]...");
                return 2;
            }

            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = new AssemblyName(e.Name).Name + ".dll";
                foreach (string folder in folders)
                {
                    string path = Path.Combine(folder, file);
                    if (File.Exists(path))
                        return Assembly.LoadFrom(path);
                }
                return null;
            };

            using (DcsServer server = new DcsServer())
            {
                server.Start(port);
                Console.WriteLine("DCS server listening on 127.0.0.1:" + server.Port);
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
