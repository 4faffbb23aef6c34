/*
 * Wraps WebClient to send JSON GET and POST requests that carry an api-version header, accept gzip
 * or deflate responses, and trust a server certificate only when TLS reports no policy errors.
 */
using System.Net;
using System.Net.Security;

namespace tormeTro.Host.Infra.Settings.Api
{
    public class CustomWebClient : WebClient
    {
        public CustomWebClient()
        {
            Headers.Add("api-version", "1.0");
        }

        protected override System.Net.WebRequest GetWebRequest(System.Uri address)
        {
            var request = base.GetWebRequest(address) as System.Net.HttpWebRequest;
            // The response is decompressed transparently, so DownloadString and UploadString
            // return plain text.
            request.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;

            return request;
        }

        internal string ExecuteGETOperation(string route)
        {
            // Headers belong to the instance, so these values stay in place for later requests on
            // the same client.
            Headers[HttpRequestHeader.ContentType] = "application/json";
            Headers[HttpRequestHeader.Accept] = "application/json";

            // This callback is static on ServicePointManager, so assigning it affects every HTTPS
            // request in the process, not only this client's.
            ServicePointManager.ServerCertificateValidationCallback = ValidateCertificate;

            return DownloadString(route);
        }

        internal string ExecutePOSTOperation(string route, string data)
        {
            Headers[HttpRequestHeader.ContentType] = "application/json";
            Headers[HttpRequestHeader.Accept] = "application/json";

            ServicePointManager.ServerCertificateValidationCallback = ValidateCertificate;

            return UploadString(route, "POST", data);
        }

        private bool ValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // A name mismatch, a chain error or a missing certificate makes this return false, and
            // the connection is refused.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
