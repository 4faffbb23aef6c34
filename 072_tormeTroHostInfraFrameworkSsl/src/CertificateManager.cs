/*
 * Builds a PKCS#12 bundle from a key file and a certificate file by running openssl, loads it into
 * the local machine's personal and trusted root stores, and finds certificates there by
 * thumbprint. GenerateP12 runs openssl through ExecuteProcess, which blocks until the process
 * exits and throws on a nonzero exit code. The same password constant protects the exported file
 * and opens it again in InstallCertificate, so both steps must keep using it. The lookup methods
 * open the personal store read-only and close it before returning.
 */
using JalvaTec.tormeTro.Host.Domain.Interfaces.Infra;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace tormeTro.Host.Infra.Framework.Ssl
{
    public class CertificateManager : ICertificateManager
    {
        /// <summary>
        /// Relative to the install folder; it is used only on Windows.
        /// </summary>
        private const string OPENSLL_PATH = @"SslTools\openssl.exe";
        private const string CERTIFICATE_PASS = "CHANGE_ME_CERTIFICATE_PASSWORD";
        private const string GOOGLE_CERTIFICATE_NAME = "Google_tormeTro_Certificate.p12";

        public string GenerateP12(string output, string keyFile, string crtFile)
        {
            var openSSLPath = Path.Combine(JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.Settings.PathInstall, OPENSLL_PATH);
            // The paths are quoted so that they may contain spaces, and the password goes to
            // openssl on its command line through the pass: form.
            var arguments = $"pkcs12 -inkey \"{keyFile}\" -in \"{crtFile}\" -export -out \"{Path.Combine(output, GOOGLE_CERTIFICATE_NAME)}\" -passout pass:{CERTIFICATE_PASS}";
            // Outside Windows the system's openssl does the work; it is asked for the PKCS#12
            // algorithms the bundled openssl.exe writes, as Mono cannot read OpenSSL 3's defaults.
            if (System.Environment.OSVersion.Platform != System.PlatformID.Win32NT)
            {
                openSSLPath = "openssl";
                arguments += " -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1";
            }
            // If openssl fails, ExecuteProcess throws, so the two deletes below are skipped and
            // the input files stay in place.
            ExecuteProcess(openSSLPath, arguments, windowStyle: ProcessWindowStyle.Hidden);
            File.Delete(keyFile);
            File.Delete(crtFile);

            // Searches the output folder and its subfolders and returns the first .p12 found, or
            // null when there is none.
            return Directory.GetFiles(output, "*.p12", SearchOption.AllDirectories).FirstOrDefault();
        }

        private void ExecuteProcess(string executablePath, string arguments, bool useShellExecute = false, ProcessWindowStyle windowStyle = ProcessWindowStyle.Hidden)
        {
            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    WindowStyle = windowStyle,
                    FileName = executablePath,
                    UseShellExecute = useShellExecute,
                    Verb = "runas",
                    Arguments = arguments,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            };

            process.Start();
            // Blocks with no timeout; ExitCode can only be read once the process has exited.
            process.WaitForExit();
            if (process.ExitCode != 0)
                throw new InvalidOperationException($"Process '{executablePath}' exited with code {process.ExitCode}.");
        }

        public X509Certificate2 InstallCertificate(string certificate, string certificateFriendlyName)
        {
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            var storeRoot = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            try
            {
                store.Open(OpenFlags.ReadWrite);
                storeRoot.Open(OpenFlags.ReadWrite);
                // MachineKeySet with PersistKeySet keeps the private key in the machine key store,
                // so it stays usable after this object is released.
                var cert = new X509Certificate2(certificate, CERTIFICATE_PASS, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);

                // Mono's certificate stores keep no friendly name: its setter throws outside Windows.
                if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
                    cert.FriendlyName = certificateFriendlyName;

                store.Add(cert);
                // Adding the certificate to Root as well makes the machine trust it as a root
                // authority.
                storeRoot.Add(cert);

                return cert;
            }
            finally
            {
                // Runs even if loading or adding throws, so both stores are always closed.
                store.Close();
                storeRoot.Close();
            }
        }

        public X509Certificate2Collection GetRepositoryCertificates(string certificateThumbPrint)
        {
            var certificateStore = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            certificateStore.Open(OpenFlags.ReadOnly);

            var certificateCollection = certificateStore.Certificates
                .Find(X509FindType.FindByThumbprint, certificateThumbPrint, false);

            certificateStore.Close();

            return certificateCollection;
        }

        public X509Certificate2 GetCertificate(string certificateThumbPrint)
        {
            var certificateStore = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            certificateStore.Open(OpenFlags.ReadOnly);

            var certificateCollection = certificateStore.Certificates
                .Find(X509FindType.FindByThumbprint, certificateThumbPrint, false);

            certificateStore.Close();

            // Returns null when nothing matches; otherwise it returns the first match.
            return certificateCollection.OfType<X509Certificate2>().FirstOrDefault();
        }
    }
}
