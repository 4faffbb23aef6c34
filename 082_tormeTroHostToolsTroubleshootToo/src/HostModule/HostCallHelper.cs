/*
 * Base for the host authentication helpers. GetCallHelper picks the DCS or Nancy subclass from a
 * CallProviderType. Each subclass implements AuthenticateUserToSession by serializing the command
 * that BuildAuthCommand assembles. The subclass constructor stores the server address and port
 * once, and every call reads them. Both transports share the serial and service-name constants.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using tormeTro.Host.Tools.TroubleshootTool.HostModule.Models;

namespace tormeTro.Host.Tools.TroubleshootTool.HostModule
{
    public abstract class HostCallHelper
    {
        protected const string DEFAULT_SERIAL = "00";
        protected const string AUTHENTICATE_USER_TO_SESSION_NAMESPACE = "NET:JalvaTec.tormeTro.Host.Cache.ProxyDCS.Authentication.AuthenticateUserToSession";
        
        protected string ServerIpAddress { get; set; }
        protected string Port { get; set; }

        public static HostCallHelper GetCallHelper(CallProviderType provider, string serverIpAddress, string port)
        {
            switch (provider)
            {
                case CallProviderType.DCS:
                    return new HostDCSCallHelper(serverIpAddress, port);
                case CallProviderType.Nancy:
                // Nancy is also the fallback for any value outside the enum, e.g.
                // (CallProviderType)5.
                default:
                    return new HostNancyCallHelper(serverIpAddress, port);
            }
        }
        
        public abstract void AuthenticateUserToSession(string[] authenticationData, AuthenticationType authType, out string outResult);

        /// <summary>
        /// For UserPassword, param must hold at least two entries: the user name first and the
        /// password second.
        /// </summary>
        protected AccessUserAuthentication BuildAuthCommand(string[] param, AuthenticationType authType)
        {
            AccessUserAuthentication authenticate = new AccessUserAuthentication();
            authenticate.objectName = "Access_UserAuthentication";
            authenticate.version = "1.0.0";
            authenticate.authenticationType = authType.ToString();

            switch (authType)
            {
                case AuthenticationType.UserPassword:
                    authenticate.authenticationData.AddRange(param[0].Split('\\'));
                    authenticate.authenticationData.Add(param[1]);
                    break;
                default:
                    // Every other type passes all entries through unchanged and in order.
                    authenticate.authenticationData.AddRange(param);
                    break;
            }
            return authenticate;
        }
    }
}
