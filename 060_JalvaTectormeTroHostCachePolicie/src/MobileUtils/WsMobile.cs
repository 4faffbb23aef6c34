/*
 * Wraps the Mobile web service proxy from the WSMobile namespace. The constructor applies the
 * optional proxy and picks the base address by server type, as HostSettings.GetServerAddres does,
 * except that the cloud datacenter host is the Mobile one. It then appends the service path and
 * applies Windows credentials. GetInfo and GetQuotaHistory install the process-wide certificate
 * callback, call the service, and record LastCommunication360 on success. Any call failure is
 * rethrown as HostCommunicationException with id 1101001.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Web.Services.Protocols;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.WSMobile;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.MobileUtils
{
    public class WsMobile
    {
        /// <summary>
        /// The service proxy and all its settings are fixed at construction, so later settings
        /// changes do not reach an existing instance.
        /// </summary>
        private JalvaTec.tormeTro.Host.Cache.Policies.Business.WSMobile.Mobile _wsEvents;
        public WsMobile()
        {
            _wsEvents = new JalvaTec.tormeTro.Host.Cache.Policies.Business.WSMobile.Mobile();

            if (Host.Business.AdvancedSettings.SendFileSettings.UseProxy)
            {
                _wsEvents.Proxy = GetProxy(); // setando proxy ao objeto da ws.
            }

            string address = string.Empty;

            // A server type outside the three cases leaves the address empty, so Url becomes only
            // the relative path.
            switch (Host.Business.Settings.ServerType)
            {
                case Host.Business.ServerSettings.ServerType.Cloud:
                    address = Host.Business.ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";
                    if (Host.Business.ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
                    {
                        address += Host.Business.ServerSettings.URlsDatacenterJalvaTec.Mobile_JalvaTec_Server;
                    }
                    else
                    {
                        address += Host.Business.ServerSettings.CloudTormetro.OtherAddressCloud;
                    }
                    break;
                case Host.Business.ServerSettings.ServerType.Hybrid:
                    address = Host.Business.ServerSettings.HybridTormetro.IsUseHTTPS360 ? "https://" : "http://";
                    address += Host.Business.ServerSettings.HybridTormetro.OtherAddress360;
                    break;
                case Host.Business.ServerSettings.ServerType.Local:
                    address = Host.Business.ServerSettings.LocalTormetro.UseHTTPS ? "https://" : "http://";
                    address += Host.Business.ServerSettings.LocalTormetro.ServerAddress;
                    break;
            }
            _wsEvents.Url = address + "/nMWS_5/Mobile.asmx";

            if (Host.Business.AdvancedSettings.WindowsAuthentication.IsUseWindowsAuthentication)
            {
                _wsEvents.Credentials = Host.Business.AdvancedSettings.WindowsAuthentication.NetworkCredentials;
            }
        }
        public object GetInfo(string enterpriseKey, string pathdomainLogon, string serialMobileDevice)
        {
            object objRet = null;

            // The target URL is logged at debug level before every attempt.
            Logger.Debug("Chamada Mobile GetInfo -" + _wsEvents.Url.ToString());
            try
            {
                // This assignment is process-wide and replaces whatever callback was set before,
                // including the one CustomWebClient installs.
                ServicePointManager.ServerCertificateValidationCallback =
                new RemoteCertificateValidationCallback(OnValidationCallback);

                objRet = _wsEvents.GetInfo(enterpriseKey, pathdomainLogon, serialMobileDevice);
                // A failure to save the timestamp is only logged, so a successful service result
                // is still returned.
                try
                {
                    Host.Business.Settings.LastCommunication360 = DateTime.Now;
                }
                catch (Exception e)
                {
                    Logger.Debug("Chamada Mobile GetInfo - Erro ao salvar data da última comunicação", e.ToString());
                }
            }
            catch (Exception e)
            {
                Logger.Debug("Chamada Mobile GetInfo - Erro de comunicação", e.ToString());

                // Mobile.GetInfo catches this type and turns it into error JSON.
                throw new HostCommunicationException(e.Message, 1101001);
            }
            return objRet;
        }

        public object GetQuotaHistory(string enterpriseKey, string pathdomainLogon, DateTime initialTime, bool isCorporative)
        {
            object objRet = null;
            try
            {
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(OnValidationCallback);
                // Follows the same flow as GetInfo, but the URL and call failures are not logged
                // before rethrowing.
                objRet = _wsEvents.GetQuotasHistory(enterpriseKey, pathdomainLogon, initialTime, isCorporative);
                try
                {
                    Host.Business.Settings.LastCommunication360 = DateTime.Now;
                }
                catch (Exception e)
                {
                    Logger.Debug("Chamada Mobile GetQuotasHistory - Erro ao salvar data da última comunicação", e.Message);
                }
            }
            catch (Exception e)
            {
                throw new HostCommunicationException(e.Message, 1101001);
            }
            return objRet;
        }

        private bool OnValidationCallback(object sender, X509Certificate cert,
           X509Chain chain, SslPolicyErrors errors)
        {
            // A certificate is accepted only when no SSL policy errors are reported.
            return errors == SslPolicyErrors.None;
        }
        /// <summary>
        /// Configura proxy para webservice (objeto criado faz uso do configure, por isso não é possível o método estar em HostSettings).
        /// </summary>
        /// <returns> Retorna objeto proxy.</returns>
        protected WebProxy GetProxy()
        {
            // True sends local addresses directly, bypassing the proxy.
            WebProxy myProxy = new WebProxy(Host.Business.AdvancedSettings.SendFileSettings.ProxyServer, true);
            if (Host.Business.AdvancedSettings.SendFileSettings.UseCredentials)
            {

                myProxy.Credentials = new NetworkCredential(Host.Business.AdvancedSettings.SendFileSettings.ProxyUser,
                    Host.Business.AdvancedSettings.SendFileSettings.ProxyPassword, Host.Business.AdvancedSettings.SendFileSettings.ProxyDomain);
            }
            return myProxy;
        }
    }
}
