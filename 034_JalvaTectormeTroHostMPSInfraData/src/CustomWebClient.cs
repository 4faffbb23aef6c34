/*
 * A WebClient subclass that the DcApi client classes use for their JSON calls to the DC server.
 * The constructor applies settings from SendFileSettings and WindowsAuthentication once: an
 * api-version header, the text encoding, an optional proxy and Windows credentials. Each GET or
 * POST then sets JSON headers and installs the certificate check before sending, and GetWebRequest
 * turns on decompression for the requests made.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;
using System.Net;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class CustomWebClient : WebClient
    {
        public CustomWebClient()
        {
            this.Headers.Add("api-version", "1.0");
            this.Encoding = SendFileSettings.MPSEncoding;

            if (SendFileSettings.UseProxy)
            {
                this.Proxy = GetProxy();
            }

            if (WindowsAuthentication.IsUseWindowsAuthentication)
            {
                Credentials = WindowsAuthentication.NetworkCredentials;
            }
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var webRequest = base.GetWebRequest(address) as HttpWebRequest;
            // Lets the server send gzip or deflate bodies, which are unpacked before
            // DownloadString or UploadString decode them into text.
            webRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            return webRequest;
        }

        internal string ExecuteGETOperation(string route)
        {
            this.Headers[HttpRequestHeader.ContentType] = "application/json";
            this.Headers[HttpRequestHeader.Accept] = "application/json";
            // ServerCertificateValidationCallback is a static on ServicePointManager, so this
            // setting applies to HTTPS requests across the whole process, not only to this client.
            ServicePointManager.ServerCertificateValidationCallback = ValidateCertificate;
            return this.DownloadString(route);
        }

        internal string ExecutePOSTOperation(string route, string data)
        {
            this.Headers[HttpRequestHeader.ContentType] = "application/json";
            this.Headers[HttpRequestHeader.Accept] = "application/json";
            ServicePointManager.ServerCertificateValidationCallback = ValidateCertificate;
            return this.UploadString(route, "POST", data);
        }

        private bool ValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a certificate only when the platform reports no chain errors, no name
            // mismatch and a certificate was presented.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        private WebProxy GetProxy()
        {
            // The second argument makes requests to local addresses bypass the proxy.
            var webProxy = new WebProxy(SendFileSettings.ProxyServer, true);
            if (SendFileSettings.UseCredentials)
            {
                // Proxy credentials are attached only when configured; otherwise the proxy is used
                // without them.
                webProxy.Credentials = new NetworkCredential(SendFileSettings.ProxyUser, SendFileSettings.ProxyPassword, SendFileSettings.ProxyDomain);
            }

            return webProxy;
        }
    }
}
