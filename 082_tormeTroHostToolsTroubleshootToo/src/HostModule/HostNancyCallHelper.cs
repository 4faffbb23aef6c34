/*
 * Sends the same authentication command to the host as an HTTP GET, with the serial and the
 * serialized command packed into URL path segments. AuthenticateUserToSession builds the route and
 * DoNancyCall performs the blocking request against UrlServer. Any exception is turned into the
 * result text instead of being thrown.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using tormeTro.Host.Tools.TroubleshootTool.HostModule.Models;
using System;
using System.IO;
using System.Net.Http;

namespace tormeTro.Host.Tools.TroubleshootTool.HostModule
{
    public class HostNancyCallHelper : HostCallHelper
    {
        //routes
        private const string AUTHENTICATE_USER_TO_SESSION_ROUTE = @"/JalvaTec/tormeTro/Host/Cache/Authentication/AuthenticateUserToSession/{0}/{1}";

        private string UrlServer
        {
            get
            {
                return "http://" + this.ServerIpAddress + ":" + this.Port;
            }
        }

        public HostNancyCallHelper(string serverIpAddress, string port)
        {
            this.ServerIpAddress = serverIpAddress;
            this.Port = port;
        }

        /// <summary>
        /// Creates and disposes an HttpClient on each call and blocks on each task through Result.
        /// The body text is returned whatever the status code, since GetAsync does not throw on
        /// error statuses.
        /// </summary>
        private string DoNancyCall(string preparedUrl)
        {
            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri(UrlServer);
                var uri = string.Format(preparedUrl);
                var responseTask = client.GetAsync(uri);
                var streamResult = responseTask.Result.Content.ReadAsStreamAsync().Result;

                string outputText = string.Empty;

                using (var stream = new StreamReader(streamResult))
                {
                    outputText = stream.ReadToEnd();
                }
                
                return outputText;
            }
        }

        public override void AuthenticateUserToSession(string[] authenticationData, AuthenticationType authType, out string outResult)
        {
            try
            {
                string strAuthenticate = JsonHelper.Serialize(BuildAuthCommand(authenticationData, authType));
                // Both values are URL-safe encoded so the JSON can travel inside a path segment.
                string formatedRoute = string.Format(AUTHENTICATE_USER_TO_SESSION_ROUTE, 
                    UrlSafeHelper.SafeEncode(DEFAULT_SERIAL),
                    UrlSafeHelper.SafeEncode(strAuthenticate));

                outResult = DoNancyCall(formatedRoute);
            }
            catch (Exception ex)
            {
                // Callers get either the response body or an exception message in outResult, with
                // no flag telling the two apart.
                outResult = ex.Message;
            }
        }
    }
}
