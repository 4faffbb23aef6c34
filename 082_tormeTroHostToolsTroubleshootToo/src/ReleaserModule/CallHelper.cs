/*
 * Base for the releaser helpers. GetCallHelper picks the DCS or Nancy subclass. That subclass's
 * constructor stores the address and sets GET_NEW_SESSION to a service name or route template
 * before GetNewSession can run. Shared constants give the terminal description, preload flag and
 * releaser id sent with every session request.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System.Net.Http;
using System.Text;

namespace tormeTro.Host.Tools.TroubleshootTool.ReleaserModule
{
    public abstract class CallHelper
    {
        protected const string DEFAULT_TERMINAL = "{\"OS\":\"Android\",\"ClassType\":3}";
        protected const bool PRELOAD_DOCUMENTS = true;
        protected const int DEFAULT_RELEASER_ID = 0;
        protected string ServerIpAddress { get; set; }
        protected string Port { get; set; }

        /// <summary>
        /// Any value other than DCS, including undefined ones, yields the Nancy helper.
        /// </summary>
        public static CallHelper GetCallHelper(CallProviderType provider, string serverIpAddress, string port)
        {
            switch (provider)
            {
                case CallProviderType.DCS:
                    return new DCSCallHelper(serverIpAddress, port);
                case CallProviderType.Nancy:
                default:
                    return new NancyCallHelper(serverIpAddress, port);
            }
        }

        protected string GET_NEW_SESSION { get; set; }

        public abstract byte GetNewSession(string logon, string domain, out string outResult);

        /// <summary>
        /// For logon "usr" and domain "DOM" this yields
        /// {"Logon":"usr","Domain":"DOM","FullName":"","Email":""}; both values are inserted
        /// exactly as given.
        /// </summary>
        protected string GetUserJson(string logon, string domain)
        {
            StringBuilder userStr = new StringBuilder();
            userStr.Append("{\"Logon\":\"").Append(logon);
            userStr.Append("\",\"Domain\":\"").Append(domain);
            userStr.Append("\",\"FullName\":\"\",\"Email\":\"\"}");

            return userStr.ToString();
        }
    }
}
