/*
 * Gives the LDAP tests a real directory server on loopback. It makes a certificate, writes
 * slapd.conf, picks two free ports and starts slapd in the foreground. It then polls until the
 * plain port accepts a connection and loads directory.ldif through ldapadd. Every command-line
 * tool runs through Execute, which throws with the tool's combined output on a non-zero exit.
 * Delete binds the same way as the load. Dispose kills slapd and removes the folder, ignoring
 * failures in either step.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LdapSync.Tests
{
    /// <summary>
    /// Debian's slapd on a free 127.0.0.1 port, run from a temporary folder (slapd.conf and an mdb
    /// database) with the memberof overlay, loaded with directory.ldif through ldapadd: the OU
    /// Sales, the users alice and bob in it, carol under the base, and the groups Printing (alice,
    /// bob) and Managers (carol). It also listens for LDAPS, with a self-signed certificate made by
    /// openssl.
    /// </summary>
    public sealed class Slapd : IDisposable
    {
        public const string BaseDN = "dc=example,dc=org";
        public const string AdminDN = "cn=admin,dc=example,dc=org";
        public const string AdminPassword = "slapd-test-secret";

        /// <summary>
        /// Each instance has its own folder, so certificate, config, pid file and mdb database
        /// never collide between runs.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "slapd-" + Guid.NewGuid().ToString("N"));
        private readonly Process _process;

        public Slapd()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "db"));
            // -nodes leaves the private key unencrypted, so slapd can read it without a
            // passphrase.
            Execute("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=127.0.0.1 -keyout " + Path.Combine(_folder, "key.pem") + " -out " + Path.Combine(_folder, "cert.pem"));
            // Lines are joined with \n, and the final empty string leaves a trailing newline. The
            // overlay line comes after the database directives, so memberof applies to this mdb
            // database.
            File.WriteAllText(Path.Combine(_folder, "slapd.conf"), string.Join("\n",
                "include /etc/ldap/schema/core.schema",
                "include /etc/ldap/schema/cosine.schema",
                "include /etc/ldap/schema/inetorgperson.schema",
                "pidfile " + Path.Combine(_folder, "slapd.pid"),
                "modulepath /usr/lib/ldap",
                "moduleload back_mdb",
                "moduleload memberof",
                "database mdb",
                "maxsize 16777216",
                "suffix \"" + BaseDN + "\"",
                "rootdn \"" + AdminDN + "\"",
                "rootpw " + AdminPassword,
                "TLSCertificateFile " + Path.Combine(_folder, "cert.pem"),
                "TLSCertificateKeyFile " + Path.Combine(_folder, "key.pem"),
                "directory " + Path.Combine(_folder, "db"),
                "overlay memberof",
                ""));

            Port = FreePort();
            SslPort = FreePort();
            // The Debian path is preferred when present; otherwise slapd is looked up on PATH.
            string slapd = File.Exists("/usr/sbin/slapd") ? "/usr/sbin/slapd" : "slapd";
            // -d 0 keeps slapd in the foreground, so _process is the server itself and Dispose can
            // kill it.
            _process = Process.Start(new ProcessStartInfo(slapd,
                "-f " + Path.Combine(_folder, "slapd.conf") + " -h \"ldap://127.0.0.1:" + Port + "/ ldaps://127.0.0.1:" + SslPort + "/\" -d 0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Both outputs are redirected, so they are drained asynchronously into empty handlers.
            // This keeps slapd from stalling on a full pipe.
            _process.OutputDataReceived += (sender, e) => { };
            _process.ErrorDataReceived += (sender, e) => { };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            // ldapadd needs a listening server, so loading waits until the plain port accepts
            // connections.
            WaitUntilListening();

            Run("ldapadd", "-f " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory.ldif"));
        }

        public int Port { get; }

        public int SslPort { get; }

        public void Delete(string distinguishedName)
        {
            // The DN is quoted so its text stays one argument for ldapdelete.
            Run("ldapdelete", "\"" + distinguishedName + "\"");
        }

        public void Dispose()
        {
            try
            {
                // Killing only a live process avoids acting on one that already exited; an
                // InvalidOperationException from the process state is ignored.
                if (!_process.HasExited)
                {
                    _process.Kill();
                    _process.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            try
            {
                // A folder that cannot be removed yet is left behind rather than failing disposal.
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }

        private void Run(string tool, string arguments)
        {
            // -x makes a simple bind as the root DN, with the rootpw written into slapd.conf.
            Execute(tool, "-x -H ldap://127.0.0.1:" + Port + "/ -D " + AdminDN + " -w " + AdminPassword + " " + arguments);
        }

        private static void Execute(string tool, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(tool, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            }))
            {
                // The output is kept only to put into the exception message.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(tool + " failed: " + output);
            }
        }

        private void WaitUntilListening()
        {
            // The server gets 20 seconds, polled every 100 ms. The exit check comes first, so a
            // crash is reported with its exit code rather than as a timeout.
            DateTime limit = DateTime.UtcNow.AddSeconds(20);
            while (true)
            {
                if (_process.HasExited)
                    throw new InvalidOperationException("slapd exited with code " + _process.ExitCode + ".");
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, Port);
                        return;
                    }
                }
                catch (SocketException)
                {
                    if (DateTime.UtcNow > limit)
                        throw new TimeoutException("slapd did not start listening.");
                    Thread.Sleep(100);
                }
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port. The probe is stopped so slapd can bind that
            // port afterwards.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
