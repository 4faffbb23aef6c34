/*
 * Starts a private snmpd in the foreground as a child process, from a generated configuration in a
 * new temp folder, and waits until its log shows it is up. Tests use it as a class fixture, and
 * its constants are the values they compare against. Dispose kills the process and removes the
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Snmp.Tests
{
    /// <summary>
    /// The printer for these tests: Debian's snmpd (package snmpd) started from a temp folder on
    /// a free loopback UDP port, with communities public (read) and private (read-write) and two
    /// authPriv v3 users, SHA/AES and MD5/DES.
    /// </summary>
    public sealed class SnmpAgent : IDisposable
    {
        public const string SysDescr = "HP ETHERNET MULTI-ENVIRONMENT";
        public const string SysName = "Printer-01";
        /// <summary>
        /// The config's override directive makes the agent answer this OID as a Counter32 holding
        /// 12345.
        /// </summary>
        public const string PageCounterOid = "1.3.6.1.2.1.43.10.2.1.4.1.1";

        private readonly Process _process;
        private readonly string _folder;

        public SnmpAgent()
        {
            // The port is found free and released before snmpd binds it from the configuration.
            Port = FreeUdpPort();
            _folder = Path.Combine(Path.GetTempPath(), "snmpd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            string config = Path.Combine(_folder, "snmpd.conf");
            string log = Path.Combine(_folder, "snmpd.log");
            // Both communities and both users are accepted only from loopback. The v3 users are
            // read-only at priv level, so their requests must be encrypted.
            File.WriteAllText(config, string.Join("\n",
                "agentAddress udp:127.0.0.1:" + Port,
                "rocommunity public 127.0.0.1",
                "rwcommunity private 127.0.0.1",
                "createUser shaaes SHA \"shaauthpass\" AES \"aesprivpass\"",
                "createUser md5des MD5 \"md5authpass\" DES \"desprivpass\"",
                "rouser shaaes priv",
                "rouser md5des priv",
                "sysDescr " + SysDescr,
                "sysName " + SysName,
                "override ." + PageCounterOid + " counter 12345",
                ""));

            // Uses the usual install path when it exists and otherwise leaves the lookup to PATH.
            string snmpd = File.Exists("/usr/sbin/snmpd") ? "/usr/sbin/snmpd" : "snmpd";
            // -f keeps snmpd in the foreground, so the Process object tracks the daemon itself. -C
            // skips the default config files, -Lf writes the log to a file, and the persistent
            // directory stays inside the temp folder.
            ProcessStartInfo start = new ProcessStartInfo(snmpd,
                "-f -C -c " + config + " -Lf " + log + " --persistentDir=" + Path.Combine(_folder, "persist"));
            start.UseShellExecute = false;
            // An empty MIBS, with MIBDIRS and SNMPCONFPATH pointing at the temp folder, keeps
            // snmpd from loading the machine's MIBs and config files.
            start.EnvironmentVariables["MIBS"] = "";
            start.EnvironmentVariables["MIBDIRS"] = _folder;
            start.EnvironmentVariables["SNMPCONFPATH"] = _folder;
            _process = Process.Start(start);

            // snmpd logs its version line once it listens.
            Stopwatch waited = Stopwatch.StartNew();
            // Polls every 100 ms. It fails after 15 s, or at once if snmpd has exited, and
            // includes the log text (or "no log") in the message.
            while (!(File.Exists(log) && File.ReadAllText(log).Contains("NET-SNMP version")))
            {
                if (_process.HasExited || waited.Elapsed > TimeSpan.FromSeconds(15))
                {
                    throw new InvalidOperationException("snmpd did not start: " + (File.Exists(log) ? File.ReadAllText(log) : "no log"));
                }
                Thread.Sleep(100);
            }
        }

        public int Port { get; private set; }

        public IPEndPoint EndPoint
        {
            get { return new IPEndPoint(IPAddress.Loopback, Port); }
        }

        /// <summary>
        /// Binds to port 0 for an address the operating system picks, then closes the socket when
        /// the using block ends, releasing the port.
        /// </summary>
        public static int FreeUdpPort()
        {
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.Kill();
                // Waits up to 5 s after Kill so the process has let go of its files before the
                // folder is deleted.
                _process.WaitForExit(5000);
            }
            try
            {
                // A failure to delete the folder is ignored, so cleanup never fails a test run.
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
