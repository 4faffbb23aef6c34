/*
 * Certificate operations built on X509Certificate2: install one from a string under a friendly
 * name, produce a P12 from a key file and a certificate file into an output, and look certificates
 * up by thumbprint, either as a collection or as a single certificate.
 */
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.Infra
{
    public interface ICertificateManager
    {
        X509Certificate2 InstallCertificate(string certificate, string certificateFriendlyName);
        
        string GenerateP12(string output, string keyFile, string crtFile);
        
        X509Certificate2Collection GetRepositoryCertificates(string certificateThumbPrint);
        
        X509Certificate2 GetCertificate(string certificateThumbPrint);
    }
}
