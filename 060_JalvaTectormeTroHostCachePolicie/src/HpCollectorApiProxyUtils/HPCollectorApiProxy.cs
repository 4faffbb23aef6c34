/*
 * Sends JSON requests to the collector API with WebClient. CustomWebClient adds an api-version
 * header, the optional proxy and optional Windows credentials from advanced settings, and
 * gzip/deflate decompression. Its Execute methods set JSON headers and install the certificate
 * callback. HpCollectorApiProxy builds each route, creates a fresh client per call carrying the
 * EnterpriseKey header, and turns failures into a status code plus body text instead of throwing.
 */
using System;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using System.Net.Http;
using System.Net;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.HpCollectorApiProxyUtils
{
    public class CustomWebClient : System.Net.WebClient
    {
        public CustomWebClient()
        {
            // Headers are set once per instance; ExecuteHttpOperation makes a new client for each
            // request, so headers do not pile up.
            Headers.Add("api-version", "1.0");
            if (JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.UseProxy)
            {
                // setando proxy ao objeto da ws.
                Proxy = GetProxy();
            }
            if (JalvaTec.tormeTro.Host.Business.AdvancedSettings.WindowsAuthentication.IsUseWindowsAuthentication)
            {
                Credentials = JalvaTec.tormeTro.Host.Business.AdvancedSettings.WindowsAuthentication.NetworkCredentials;
            }
        }

        /// <summary>
        /// Every request from this client asks for compressed bodies and decodes gzip or deflate
        /// transparently.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address) as HttpWebRequest;
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            return request;
        }

        internal string ExecuteGETOperation(string route)
        {
            Headers[HttpRequestHeader.ContentType] = "application/json";
            Headers[HttpRequestHeader.Accept] = "application/json";
            // ServerCertificateValidationCallback is static and process-wide, so this replaces any
            // callback set elsewhere; WsMobile installs an equivalent one.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateCertificate);
            return DownloadString(route);
        }

        internal string ExecutePOSTOperation(string route, string data)
        {
            Headers[HttpRequestHeader.ContentType] = "application/json";
            Headers[HttpRequestHeader.Accept] = "application/json";
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateCertificate);
            return UploadString(route, "POST", data);
        }

        private bool ValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // A certificate passes only when the platform reports no SSL policy errors.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        private WebProxy GetProxy()
        {
            // The second argument, true, sends local addresses directly, bypassing the proxy.
            WebProxy myProxy = new WebProxy(JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.ProxyServer, true);
            if (JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.UseCredentials)
            {

                myProxy.Credentials = new NetworkCredential(JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.ProxyUser,
                    JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.ProxyPassword, JalvaTec.tormeTro.Host.Business.AdvancedSettings.SendFileSettings.ProxyDomain);
            }
            return myProxy;
        }

    }

    /// <summary>
    /// Builds collector URLs as serverAddress + "/torrelio-hp-collector-api/api/...", so
    /// serverAddress must carry no trailing slash.
    /// </summary>
    public class HpCollectorApiProxy
    {
        public static string PostAccountingData(string serverAddress, string enterpriseKey, string command, out HttpStatusCode responseStatusCode)
        {
            // The command text becomes the JSON POST body; the HTTP status comes back through the
            // out parameter.
            return ExecuteHttpOperation($"{ serverAddress}/torrelio-hp-collector-api/api/accounting", HttpMethod.Post, enterpriseKey, out responseStatusCode, command);
        }
        public static string PostMetersAndSuppliesData(string serverAddress, string enterpriseKey, string command, out HttpStatusCode responseStatusCode)
        {
            return ExecuteHttpOperation($"{ serverAddress}/torrelio-hp-collector-api/api/meters-and-supplies", HttpMethod.Post, enterpriseKey, out responseStatusCode, command);
        }
        public static string GetCheckAvailability(string serverAddress, string enterpriseKey, out HttpStatusCode responseStatusCode)
        {
            return ExecuteHttpOperation($"{ serverAddress}/torrelio-hp-collector-api/api/check-availability", HttpMethod.Get, enterpriseKey, out responseStatusCode);
        }

        private static string ExecuteHttpOperation(string requestUrl, HttpMethod httpMethod, string enterpriseKey, out HttpStatusCode responseStatusCode, string command = null)
        {
            try
            {
                CustomWebClient customClient = new CustomWebClient();
                customClient.Headers.Add("EnterpriseKey", enterpriseKey);

                // The out value must be assigned on every path, so OK is set before the call. The
                // catch block overwrites it on failure.
                responseStatusCode = HttpStatusCode.OK;

                return httpMethod == HttpMethod.Post
                    ? customClient.ExecutePOSTOperation(requestUrl, command)
                    : customClient.ExecuteGETOperation(requestUrl);
            }
            catch (Exception ex)
            {

                var webEx = ex as WebException;
                // For HTTP error statuses, WebException carries the response; a 404 returns
                // NotFound together with the server's body text.
                if (webEx != null && webEx.Response != null)
                {
                    var webResponse = (HttpWebResponse)webEx.Response;
                    responseStatusCode = webResponse.StatusCode;
                    return new System.IO.StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();
                }
                // Failures without a response, such as a refused connection or a timeout, map to
                // InternalServerError and return the exception message as the body.
                responseStatusCode = HttpStatusCode.InternalServerError;
                return ex.Message;
            }
        }
    }
}
