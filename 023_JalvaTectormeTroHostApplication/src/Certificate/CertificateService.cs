/*
 * Installs a certificate shipped as a zip holding a .key and a .crt file, and removes or looks up
 * installed certificates by thumbprint. InstallCertificate extracts the zip under the work folder
 * and asks the certificate manager to merge the pair into a .p12 file. It then installs that file
 * and returns its thumbprint. RemoveCertificate takes the certificates the manager finds for a
 * thumbprint and deletes them from both the personal and the trusted root stores of the local
 * machine. Every certificate operation goes through the injected manager held in the single field.
 */
using JalvaTec.tormeTro.Host.Application.Interfaces;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Infra;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using tormeTro.Host.Domain.ResultModule;
using tormeTro.Host.Infra.Framework.FileHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.tormeTro.Host.Application.Certificate
{
    public class CertificateService : ICertificateService
    {
        #region Constantes

        private const string CERTIFICATE = "Certificate";

        private const string CERTIFICATE_FRIENDLY_NAME = "tormeTro Google Cloud Identity";

        #endregion Constantes

        private readonly ICertificateManager _certificateManager;

        public CertificateService(ICertificateManager certificateManager)
        {
            _certificateManager = certificateManager;
        }

        public Result<Exception, string> InstallCertificate(string zipPath)
        {
            // Failures come back as the Exception side of the Result rather than propagating:
            // missing files produce a FileNotFoundException value, and the catch turns any thrown
            // exception into that same kind of result.
            try
            {
                string certificateDirectoryFolder = Path.Combine(Settings.WorkFolder, CERTIFICATE);

                List<string> extractedFiles = FileHelper.ExtractToDirectory(zipPath, certificateDirectoryFolder);

                // Find keeps only the first match and returns null when no path ends with the
                // suffix, which the null-or-whitespace check then catches. The comparison is
                // case-sensitive, so a file named CERT.CRT is not picked up.
                string keyFile = extractedFiles.Find(s => s.EndsWith(".key"));
                string crtFile = extractedFiles.Find(s => s.EndsWith(".crt"));

                if (string.IsNullOrWhiteSpace(keyFile) || string.IsNullOrWhiteSpace(crtFile))
                {
                    return new FileNotFoundException(".key or .crt");
                }

                string p12file = _certificateManager.GenerateP12(certificateDirectoryFolder, keyFile, crtFile);

                if (string.IsNullOrWhiteSpace(p12file))
                {
                    return new FileNotFoundException(".p12");
                }

                // The thumbprint returned below is the same key that RemoveCertificate and
                // GetCertificate accept.
                var x509Certificate2 = _certificateManager.InstallCertificate(p12file, CERTIFICATE_FRIENDLY_NAME);

                return (Result<Exception, string>)x509Certificate2.Thumbprint;
            }
            catch (Exception e)
            {
                return e;
            }
        }

        public void RemoveCertificate(string certificateThumbPrint)
        {
            X509Certificate2Collection certificateRepositoryList = _certificateManager.GetRepositoryCertificates(certificateThumbPrint);

            var myStore = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            var rootStore = new X509Store(StoreName.Root, StoreLocation.LocalMachine);

            // Both stores must be opened ReadWrite before RemoveRange can delete from them; the
            // same collection from the manager is applied to each store.
            myStore.Open(OpenFlags.ReadWrite);
            rootStore.Open(OpenFlags.ReadWrite);

            myStore.RemoveRange(certificateRepositoryList);
            rootStore.RemoveRange(certificateRepositoryList);

            myStore.Close();
            rootStore.Close();
        }

        public X509Certificate2 GetCertificate(string certificateThumbPrint)
        {
            return _certificateManager.GetCertificate(certificateThumbPrint);
        }
    }
}
