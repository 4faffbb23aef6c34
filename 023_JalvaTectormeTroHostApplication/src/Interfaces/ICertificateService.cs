/*
 * Contract for installing a certificate from a zip file, and for removing or fetching installed
 * certificates by thumbprint.
 */
using tormeTro.Host.Domain.ResultModule;
using System;
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.tormeTro.Host.Application.Interfaces
{
    public interface ICertificateService
    {
        Result<Exception, string> InstallCertificate(string zipPath);
        void RemoveCertificate(string certificateThumbPrint);
        X509Certificate2 GetCertificate(string certificateThumbPrint);
    }
}
