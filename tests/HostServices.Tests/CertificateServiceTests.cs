/*
 * Checks that a certificate zip goes through install, lookup and removal. The helper has openssl
 * make a self-signed key and certificate, then packs both into a zip. The test installs that zip,
 * looks the certificate up by the value returned on success, and removes it again. Removal runs in
 * a finally block and is then checked by a second lookup.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Antares.Tests;
using JalvaTec.tormeTro.Host.Application.Certificate;
using tormeTro.Host.Infra.Framework.Ssl;
using Xunit;

namespace HostServices.Tests
{
    public class CertificateServiceTests
    {
        /// <summary>
        /// A zip with the key and the certificate as they are handed out, made with openssl.
        /// </summary>
        private static string CertificateZip(string folder)
        {
            // openssl writes to relative file names, so the folder has to exist before the process
            // starts there.
            Directory.CreateDirectory(folder);
            var openssl = Process.Start(new ProcessStartInfo("openssl",
                "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=tormetro-test-identity -keyout identity.key -out identity.crt")
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardError = true
            });
            // Standard error is drained before waiting, so openssl cannot block on a full pipe
            // while the test waits for it to exit.
            openssl.StandardError.ReadToEnd();
            openssl.WaitForExit();
            string zip = Path.Combine(folder, "identity.zip");
            // Both files go under an "identity/" folder inside the archive rather than at its
            // root.
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                archive.CreateEntryFromFile(Path.Combine(folder, "identity.key"), "identity/identity.key");
                archive.CreateEntryFromFile(Path.Combine(folder, "identity.crt"), "identity/identity.crt");
            }
            return zip;
        }

        [Fact]
        public void CertificateZipIsInstalledAndFoundByThumbprint()
        {
            var service = new CertificateService(new CertificateManager());

            var result = service.InstallCertificate(CertificateZip(Path.Combine(HostEnvironment.Init(), "certificate-zip")));

            // The failure value is passed as the assertion message, so a refused install shows its
            // reason.
            Assert.True(result.IsSuccess, result.Failure?.ToString());
            // Removal sits in finally so the certificate does not stay installed when an assertion
            // above fails.
            try
            {
                var certificate = service.GetCertificate(result.Success);
                Assert.NotNull(certificate);
                Assert.Equal("CN=tormetro-test-identity", certificate.Subject);
            }
            finally
            {
                service.RemoveCertificate(result.Success);
            }
            // The same key that found the certificate must find nothing once it has been removed.
            Assert.Null(service.GetCertificate(result.Success));
        }
    }
}
