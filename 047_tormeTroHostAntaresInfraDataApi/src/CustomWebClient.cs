/*
 * Extends WebClient for JSON calls: the constructor sets an api-version header, UTF-8 text and,
 * when settings ask for them, a proxy and Windows credentials; every request accepts compressed
 * replies; the GET and POST helpers set JSON headers and install a certificate check before
 * sending.
 */
using System;
using System.Net;
using System.Net.Security;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using SslPolicyErrors = System.Net.Security.SslPolicyErrors;

namespace tormeTro.Host.Antares.Infra.Data.Api
{
    public class CustomWebClient : WebClient
    {
        public CustomWebClient()
        {
            //API VERSION
            Headers.Add("api-version", "1.0");

            Encoding = System.Text.Encoding.UTF8;

            if (SendFileSettings.UseProxy)
                Proxy = GetProxy();

            if (WindowsAuthentication.IsUseWindowsAuthentication)
                Credentials = WindowsAuthentication.NetworkCredentials;
        }

        /// <summary>
        /// Turns on automatic gzip and deflate decompression so that DownloadString and
        /// UploadString return already decoded text.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address) as HttpWebRequest;
            request.AutomaticDecompression =
                DecompressionMethods.GZip | DecompressionMethods.Deflate;
            return request;
        }

        internal string ExecuteGETOperation(string route)
        {
            Headers[HttpRequestHeader.ContentType] = "application/json";
            Headers[HttpRequestHeader.Accept] = "application/json";

            // ServicePointManager's callback is process-wide, so after this call the check also
            // applies to other HTTPS connections in the process.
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

        private bool ValidateCertificate(
            object sender,
            System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when the TLS stack reported no policy errors, such
            // as a name mismatch or an untrusted chain.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private WebProxy GetProxy()
        {
            // The second argument makes requests to local addresses bypass the proxy; proxy
            // credentials are attached only when UseCredentials is set.
            var proxy = new WebProxy(SendFileSettings.ProxyServer, true);

            if (SendFileSettings.UseCredentials)
                proxy.Credentials = new NetworkCredential(SendFileSettings.ProxyUser, SendFileSettings.ProxyPassword, SendFileSettings.ProxyDomain);

            return proxy;
        }
    }
}
