/*
 * Wraps WebClient so the API classes here can make JSON GET and POST calls with a shared setup.
 * Every request carries an api-version header, uses UTF-8 text and gzip/deflate decompression, and
 * can use a proxy and Windows credentials. Proxy and credentials are read from static settings
 * when the client is constructed. Callers create an instance, add their own headers, and then call
 * ExecuteGETOperation or ExecutePOSTOperation. Both methods set the JSON content-type and accept
 * headers and register ValidateCertificate as the process-wide certificate callback before
 * sending.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api
{
    public class CustomWebClient : WebClient
    {
        public CustomWebClient()
        {
            this.Headers.Add("api-version", "1.0");
            this.Encoding = Encoding.UTF8;

            // Proxy and credential settings are read only here, so a later change to
            // SendFileSettings or WindowsAuthentication affects only clients constructed
            // afterwards.
            if (SendFileSettings.UseProxy)
            {
                this.Proxy = this.GetProxy();
            }

            if (WindowsAuthentication.IsUseWindowsAuthentication)
            {
                this.Credentials = WindowsAuthentication.NetworkCredentials;
            }
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            HttpWebRequest request = base.GetWebRequest(address) as HttpWebRequest;
            // Setting AutomaticDecompression on every request WebClient creates means gzip- or
            // deflate-encoded responses reach DownloadString and UploadString already decoded.
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            return request;
        }

        internal string ExecuteGETOperation(string route)
        {
            this.Headers[HttpRequestHeader.ContentType] = "application/json";
            this.Headers[HttpRequestHeader.Accept] = "application/json";
            // ServicePointManager's callback is static, so this assignment applies to every HTTPS
            // request in the process, not just this client; whichever client calls last sets it.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.ValidateCertificate);

            return this.DownloadString(route);
        }

        internal string ExecutePOSTOperation(string route, string data)
        {
            this.Headers[HttpRequestHeader.ContentType] = "application/json";
            this.Headers[HttpRequestHeader.Accept] = "application/json";
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.ValidateCertificate);

            return this.UploadString(route, "POST", data);
        }

        private bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // A certificate is accepted only when the platform reports no policy errors, so name
            // mismatches, untrusted chains and missing certificates all fail the request.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private WebProxy GetProxy()
        {
            // The second argument true makes requests to local addresses bypass the proxy.
            WebProxy proxy = new WebProxy(SendFileSettings.ProxyServer, true);
            if (SendFileSettings.UseCredentials)
            {
                proxy.Credentials = new NetworkCredential(SendFileSettings.ProxyUser, SendFileSettings.ProxyPassword, SendFileSettings.ProxyDomain);
            }

            return proxy;
        }
    }
}
