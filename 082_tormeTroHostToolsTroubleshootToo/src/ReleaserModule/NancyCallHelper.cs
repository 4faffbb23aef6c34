/*
 * Requests a new releaser session from the server as an HTTP GET. The user JSON, terminal, preload
 * flag and releaser id are packed into four URL path segments. The constructor sets the route
 * template, GetNewSession fills it in, and DoNancyCall performs the blocking request. Errors come
 * back as a 0 return with the exception message instead of being thrown.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System;
using System.IO;
using System.Net.Http;

namespace tormeTro.Host.Tools.TroubleshootTool.ReleaserModule
{
    public class NancyCallHelper : CallHelper
    {
        private string UrlServer
        {
            get
            {
                return "http://" + ServerIpAddress + ":" + Port;
            }
        }

        public NancyCallHelper(string serverIpAddress, string port)
        {
            ServerIpAddress = serverIpAddress;
            Port = port;

            this.Initialize();
        }

        private void Initialize()
        {
            const string BASE_ROUTE = @"/JalvaTec/tormeTro/Releaser/TerminalReleaser";
            GET_NEW_SESSION = BASE_ROUTE + @"/GetNewSession/{0}/{1}/{2}/{3}";
        }

        /// <summary>
        /// Uses one HttpClient per call. The body is returned for any status code, so an error page
        /// also produces a return of 1.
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
        
        public override byte GetNewSession(string logon, string domain, out string outResult)
        {
            try
            {
                // PRELOAD_DOCUMENTS.ToString() gives "True" and DEFAULT_RELEASER_ID.ToString()
                // gives "0". Each value is URL-safe encoded so the JSON can sit in a path segment.
                var formatedRoute = string.Format(GET_NEW_SESSION,
                    UrlSafeHelper.SafeEncode(GetUserJson(logon, domain)),
                    UrlSafeHelper.SafeEncode(DEFAULT_TERMINAL),
                    UrlSafeHelper.SafeEncode(PRELOAD_DOCUMENTS.ToString()),
                    UrlSafeHelper.SafeEncode(DEFAULT_RELEASER_ID.ToString()));

                outResult = DoNancyCall(formatedRoute);
                // 1 means a response body arrived, not that the body describes a created session.
                return 1;
            }
            catch (Exception ex)
            {
                outResult = ex.Message;
                return 0;
            }
        }
    }
}
