/*
 * Starts the authenticator helper executable under mono-service in a process of its own, with its
 * own registry folder, against a slapd directory in which one user has been given a password, then
 * calls it over .NET remoting. The fixture is built once for the test class: slapd first, then the
 * password set with ldappasswd, then the service. Its constructor returns only once a remoting
 * call answers. Two tests call ValidUser across the process boundary; the third builds
 * LdapAuthentication in the test process itself against the same directory. Dispose stops the
 * process before slapd, then removes the temp folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects;
using LdapSync.Tests;
using Xunit;

namespace Tools.Tests
{
    /// <summary>
    /// The authenticator service as it runs on a host: started by mono-service, serving
    /// Authentication over remoting on its fixed port 56661, checking users against Debian's slapd
    /// (the LDAP sync tests' directory, alice given a password).
    /// </summary>
    public sealed class AuthenticatorHelperService : IDisposable
    {
        /// <summary>
        /// The full DN, given both to ldappasswd and to ValidUser; the end-user test passes the
        /// bare logon instead and lets the search find this DN.
        /// </summary>
        public const string Alice = "uid=alice,ou=Sales,dc=example,dc=org";
        public const string AlicePassword = "alice-secret";

        /// <summary>
        /// A fresh folder per fixture holds the lock file, the registry and the service's working
        /// directory.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "authenticator-" + Guid.NewGuid().ToString("N"));
        private readonly Process _service;

        public AuthenticatorHelperService()
        {
            Slapd = new Slapd();
            // Binds as the directory admin with a simple bind (-x) and sets the user's password
            // (-s); Run throws on a non-zero exit, so the fixture fails here if the directory
            // refuses.
            Run("ldappasswd", "-x -H ldap://127.0.0.1:" + Slapd.Port + "/ -D " + Slapd.AdminDN + " -w " + Slapd.AdminPassword + " -s " + AlicePassword + " " + Alice);

            Directory.CreateDirectory(Path.Combine(_folder, "registry"));
            ProcessStartInfo start = new ProcessStartInfo("mono-service",
                "--no-daemon -l:" + Path.Combine(_folder, "service.lock") + " "
                + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.exe"))
            {
                UseShellExecute = false,
                WorkingDirectory = _folder,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Points the service at a registry folder of its own, created empty just above.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_folder, "registry");
            _service = Process.Start(start);
            // Empty handlers with asynchronous reads drain the redirected output and error, so the
            // child cannot stall on a full pipe.
            _service.OutputDataReceived += (sender, e) => { };
            _service.ErrorDataReceived += (sender, e) => { };
            _service.BeginOutputReadLine();
            _service.BeginErrorReadLine();
            // The helper's fixed port, which the tests' remoting URLs also hard-code.
            WaitUntilServing(56661);
        }

        public Slapd Slapd { get; }

        public void Dispose()
        {
            try
            {
                // A process that exits between this check and Kill raises
                // InvalidOperationException, which the catch absorbs so that slapd and the folder
                // are still cleaned up.
                if (!_service.HasExited)
                {
                    _service.Kill();
                    // Waits up to 5 s, so the process has let go of its lock file before the
                    // folder is deleted.
                    _service.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            Slapd.Dispose();
            try
            {
                // An IOException from a file still held is ignored, and the folder is left behind.
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// The service opens its channel before it registers Authentication on it: it serves once
        /// a call answers.
        /// </summary>
        private void WaitUntilServing(int port)
        {
            // 30 s from the first try; with 200 ms between failed calls that is about 150
            // attempts.
            DateTime limit = DateTime.UtcNow.AddSeconds(30);
            while (true)
            {
                // Checked before each call, so a service that dies on start fails at once with its
                // exit code instead of after the full timeout.
                if (_service.HasExited)
                    throw new InvalidOperationException("mono-service exited with code " + _service.ExitCode + ".");
                // GetObject only makes a proxy; the IsAlive call is what reaches the service, so
                // it fails until the service answers.
                try
                {
                    ((Authentication)Activator.GetObject(typeof(Authentication), "tcp://localhost:" + port + "/UserAuthenticationRemoting")).IsAlive();
                    return;
                }
                catch (Exception ex) when (ex is SocketException || ex is RemotingException)
                {
                    // Only socket and remoting errors are retried; any other exception leaves the
                    // loop at once.
                    if (DateTime.UtcNow > limit)
                        throw new TimeoutException("The authenticator service did not start listening.");
                    Thread.Sleep(200);
                }
            }
        }

        private static void Run(string tool, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(tool, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            }))
            {
                // Both streams are read to the end before WaitForExit, so the exit code can be
                // checked and both streams shown in the failure message.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(tool + " failed: " + output);
            }
        }
    }

    public class AuthenticatorHelperTests : IClassFixture<AuthenticatorHelperService>
    {
        private readonly AuthenticatorHelperService _service;

        public AuthenticatorHelperTests(AuthenticatorHelperService service)
        {
            _service = service;
        }

        /// <summary>
        /// What 060 does for an OpenLDAP domain: ValidUser over remoting binds the user at the
        /// directory and accepts the right password, refuses a wrong one.
        /// </summary>
        [Fact]
        public void ValidUserAcceptsTheRightPasswordAndRefusesAWrongOne()
        {
            var authentication = (Authentication)Activator.GetObject(typeof(Authentication), "tcp://localhost:56661/UserAuthenticationRemoting");

            // IsAlive first, so a dead service fails here rather than looking like a refused
            // password.
            Assert.True(authentication.IsAlive());
            Assert.True(ValidUser(authentication, AuthenticatorHelperService.AlicePassword, false));
            Assert.False(ValidUser(authentication, "wrong-password", false));
        }

        /// <summary>
        /// Asked to raise, a refused user comes back as an exception telling why each way failed.
        /// </summary>
        [Fact]
        public void ARefusedUserRaisesTheBindFailureWhenAskedTo()
        {
            var authentication = (Authentication)Activator.GetObject(typeof(Authentication), "tcp://localhost:56661/UserAuthenticationRemoting");

            // ThrowsAny leaves the exception type open; only the message is checked, for the bind
            // of this DN.
            Exception refused = Assert.ThrowsAny<Exception>(() => ValidUser(authentication, "wrong-password", true));
            Assert.Contains("OPENLDAP Bind user(" + AuthenticatorHelperService.Alice + ")", refused.Message);
        }

        /// <summary>
        /// 060's sign-in of an end user with the DN option: the logon is looked up among the users'
        /// object class, and the user binds with the DN found.
        /// </summary>
        [Fact]
        public void AnEndUserSignsInWithTheDnFoundForTheLogon()
        {
            // Built in the test process, not through the service, so the fixture supplies only the
            // directory and its port; the admin credentials are used for the search.
            var settings = new DomainConnectionSettings("example.org", "127.0.0.1", Slapd.AdminDN, Slapd.AdminPassword)
            {
                Port = _service.Slapd.Port,
                IgnoreDomain = true,
                BaseDN = Slapd.BaseDN,
                AuthenticationType = AuthType.Basic,
                UseDnOnAuthentication = true
            };
            // uid is the attribute matched against the logon, and inetOrgPerson the object class
            // searched.
            settings.AdvancedParameters[AdvancedParameters.Logon] = "uid";
            settings.AdvancedParameters[AdvancedParameters.UserObjectClass] = "inetOrgPerson";
            // The search options control is sent as non-critical, so a server that does not
            // support it still answers the search.
            settings.SearchSettings.SearchOptionsControlIsCritical = false;

            Assert.True(new LdapAuthentication(settings).AuthenticateEndUser("alice", AuthenticatorHelperService.AlicePassword));
        }

        private bool ValidUser(Authentication authentication, string password, bool raiseException)
        {
            // Domain, server address and the full DN come first; the port is slapd's, taken from
            // the fixture, and the base DN is the same one the end-user test searches under.
            return authentication.ValidUser("example.org", "127.0.0.1", AuthenticatorHelperService.Alice, password, raiseException,
                true, DirectoryProtocols.OpenLDAP, false, _service.Slapd.Port, false, Slapd.BaseDN);
        }
    }
}
