using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace PrintersStatistics.Tests
{
    /// <summary>
    /// A printer for the tests: Debian's snmpd serving a small walk (sysDescr plus "override"
    /// lines) with communities public (read) and private (write). SnmpHelper always talks to port
    /// 161, so the agent takes port 161 of a free loopback address (127.0.0.2 to 127.0.0.254);
    /// binding it needs root, as in CI.
    /// </summary>
    public sealed partial class PrinterAgent : IDisposable
    {
        private static readonly Random Pick = new Random();

        private readonly Process _process;
        private readonly string _folder;

        static PrinterAgent()
        {
            SetUpSite();
        }

        /// <summary>
        /// The printer tests point the registry and work folder at a folder of their own; the test
        /// projects that link this file keep their own site and leave it out.
        /// </summary>
        static partial void SetUpSite();

        /// <param name="sysDescr">sysDescr.0, the text the maker is taken from.</param>
        /// <param name="walk">Lines "OID TYPE VALUE" (snmpd override syntax, e.g.
        /// ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet 600 M602\"").</param>
        public PrinterAgent(string sysDescr, params string[] walk)
        {
            Address = FreeLoopbackAddress();
            _folder = Path.Combine(Path.GetTempPath(), "printer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);

            string config = Path.Combine(_folder, "snmpd.conf");
            string log = Path.Combine(_folder, "snmpd.log");
            List<string> lines = new List<string>
            {
                "agentAddress udp:" + Address + ":161",
                "rocommunity public 127.0.0.0/8",
                "rwcommunity private 127.0.0.0/8",
                "sysDescr " + sysDescr,
                "sysContact Helpdesk",
                "sysName printer-01",
            };
            foreach (string line in walk)
                lines.Add("override " + line);
            File.WriteAllText(config, string.Join("\n", lines) + "\n");

            string snmpd = File.Exists("/usr/sbin/snmpd") ? "/usr/sbin/snmpd" : "snmpd";
            ProcessStartInfo start = new ProcessStartInfo(snmpd,
                "-f -C -c " + config + " -Lf " + log + " --persistentDir=" + Path.Combine(_folder, "persist"));
            start.UseShellExecute = false;
            start.EnvironmentVariables["MIBS"] = "";
            start.EnvironmentVariables["MIBDIRS"] = _folder;
            start.EnvironmentVariables["SNMPCONFPATH"] = _folder;
            _process = Process.Start(start);

            // snmpd logs its version line once it listens.
            Stopwatch waited = Stopwatch.StartNew();
            while (!(File.Exists(log) && File.ReadAllText(log).Contains("NET-SNMP version")))
            {
                if (_process.HasExited || waited.Elapsed > TimeSpan.FromSeconds(15))
                    throw new InvalidOperationException("snmpd did not start: " + (File.Exists(log) ? File.ReadAllText(log) : "no log"));
                Thread.Sleep(100);
            }
        }

        public string Address { get; private set; }

        /// <summary>
        /// A device to read this agent with SNMP v2c: short timeout, one try.
        /// </summary>
        public PrinterDevice NewPrinterDevice()
        {
            PrinterDevice printerDevice = new PrinterDevice();
            printerDevice.AddressName = Address;
            printerDevice.HttpCredential = new HttpCredential();
            printerDevice.SnmpEntry = new SnmpEntry();
            printerDevice.SnmpEntry.Version = SnmpVersion.Version2;
            printerDevice.SnmpEntry.CommunityRead = "public";
            printerDevice.SnmpEntry.CommunityWrite = "private";
            printerDevice.SnmpEntry.Timeout = 1000;
            printerDevice.SnmpEntry.Retries = 1;
            return printerDevice;
        }

        /// <summary>
        /// Reads this printer the way the monitor does: DataInformation identifies it (maker, model
        /// class, flags) and loads its counters and supplies.
        /// </summary>
        /// <param name="storedModel">The model the stored device already has (none by default).</param>
        public DataInformation Read(string storedModel = null)
        {
            PrinterDevice printerDevice = NewPrinterDevice();
            printerDevice.IpAddressResolved = Address;
            printerDevice.Model = storedModel;
            DataInformation data = new DataInformation(printerDevice, new PrinterCustomFeatures(), false);
            data.LoadCountersAndSupplies();
            return data;
        }

        internal static string FreeLoopbackAddress()
        {
            for (int attempt = 0; attempt < 50; attempt++)
            {
                string address;
                lock (Pick)
                    address = "127.0.0." + Pick.Next(2, 255);
                try
                {
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                        socket.Bind(new IPEndPoint(IPAddress.Parse(address), 161));
                    return address;
                }
                catch (SocketException)
                {
                }
            }
            throw new InvalidOperationException("no loopback address with port 161 free (the tests need root)");
        }

        /// <summary>
        /// Answers every request for the given path of the printer's web server with the page.
        /// </summary>
        public HttpListener Serve(string path, string page)
        {
            HttpListener web = new HttpListener();
            web.Prefixes.Add("http://" + Address + ":80" + path);
            web.Start();
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(page);
            AsyncCallback answer = null;
            answer = result =>
            {
                try
                {
                    HttpListenerContext context = web.EndGetContext(result);
                    web.BeginGetContext(answer, null);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // The listener is closed at the end of the test.
                }
            };
            web.BeginGetContext(answer, null);
            return web;
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit(5000);
            }
            try
            {
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
