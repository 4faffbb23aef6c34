/*
 * Builds a SOAP client for the Credentials.asmx service and uses it to fetch account data for an
 * enterprise key. The constructor sets the timeout, optional proxy, endpoint URL and optional
 * Windows credentials once, and every later call on the instance reuses that client. Each fetch
 * installs a certificate check, calls the service, takes the first SOAP attachment as the payload
 * when there is one, and records the time of the last communication. Failures are logged, written
 * to the Windows event log and rethrown as HostCommunicationException with code 1101001. The v520
 * path also parses a pipe-separated status string, and on an error ending in 0016 it resets the
 * stored policy sync state.
 */
using System;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Sync.DC.WSCredentials;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host.Cache.Business;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Messaging;
using System.IO;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using System.Net;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Cache.Sync.DC
{
    public class SyncCredentials
    {
        /// <summary>
        /// SOAP proxy configured once in the constructor; after each call its ResponseSoapContext
        /// holds the reply attachments that both fetch methods read.
        /// </summary>
        private Credentials _wsEvents;
        private Infra.Framework.Logger.Logger logger;

        /// <summary>
        /// Settings are read only here, so later changes to server type, proxy or authentication
        /// affect only instances created afterwards.
        /// </summary>
        public SyncCredentials()
        {
            logger = Infra.Framework.Logger.Logger.GetLogger(LogType.File);

            GlobalizationSettings.InitializeCulture();

            _wsEvents = new Credentials();
            _wsEvents.Timeout = Business.Settings.Timeout;
            if (AdvancedSettings.SendFileSettings.UseProxy)
                _wsEvents.Proxy = GetProxy();

            string strURL = string.Empty;

            switch (Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    strURL = ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";

                    // In Cloud mode the host is the fixed datacenter address when that flag is
                    // set, and the custom cloud address otherwise.
                    if (ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud) strURL += ServerSettings.URlsDatacenterJalvaTec.Control_JalvaTec_Server + "/nCWS_5/Credentials.asmx";
                    else strURL += ServerSettings.CloudTormetro.OtherAddressCloud + "/nCWS_5/Credentials.asmx";
                    
                    break;
                case ServerSettings.ServerType.Hybrid:
                    strURL = ServerSettings.HybridTormetro.IsUseHTTPS360 ? "https://" : "http://";
                    strURL += ServerSettings.HybridTormetro.OtherAddress360 + "/nCWS_5/Credentials.asmx";
                    break;
                case ServerSettings.ServerType.Local:                    
                    strURL = ServerSettings.LocalTormetro.UseHTTPS ? "https://" : "http://";
                    strURL += ServerSettings.LocalTormetro.ServerAddress + "/nCWS_5/Credentials.asmx";
                    break;
            }

            _wsEvents.Url = strURL;
            logger.InfoFormat("chamada Credential WS", _wsEvents.Url);

            // Windows credentials are set only when enabled; otherwise this code assigns no
            // credentials to the client.
            if (AdvancedSettings.WindowsAuthentication.IsUseWindowsAuthentication)
                _wsEvents.Credentials = AdvancedSettings.WindowsAuthentication.NetworkCredentials;
        }

        /// <summary>
        /// Returns the first SOAP attachment's stream when the reply has at least one attachment,
        /// and otherwise the service method's own return value.
        /// </summary>
        public Object GetAccountsData(string enterpriseKey)
        {
            Object result = null;
            try
            {
                // The callback is a process-wide static, so it governs every HTTPS request in the
                // process from now on. It accepts a server certificate only when there are no SSL
                // policy errors.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(OnValidationCallback);

                 logger.DebugFormat("chamada GetAccountsData on WS",_wsEvents.Url);                 
                result = _wsEvents.GetAccountsData(enterpriseKey);

                if (_wsEvents.ResponseSoapContext.Attachments.Count >= 1)
                    result = _wsEvents.ResponseSoapContext.Attachments[0].Stream;

                // Saving the last communication time is best effort: a failure is only logged, and
                // the fetched result is still returned.
                try
                {
                    Settings.LastCommunication360 = DateTime.Now;
                }
                catch (Exception ex)
                {
                    Common.Log.Logger.Debug("Erro ao salvar data da última comunicação", ex.Message);
                }
            }
            catch (Exception ex)
            {
                // Every failure in the try block, including the service call itself, ends here and
                // reaches callers only as HostCommunicationException code 1101001 carrying the
                // original message.
                logger.DebugFormat("chamada GetAccountsData Error", ex.Message);
                EventLog.WriteEntry("JalvaTec tormeTro Host", $"{JalvaTec.Core.Globalization.ResourceHelper.GetString("GetAccountsError")}: {ex.Message}", EventLogEntryType.Error);
                throw new HostCommunicationException(ex.Message, 1101001);
            }

            logger.DebugFormat("chamada GetAccountsData Final");
            return result;
        }

        /// <summary>
        /// Unlike GetAccountsData, here the service's string reply is a status that ParseResponse
        /// turns into response. The result stays null unless the reply carries an attachment.
        /// </summary>
        public object GetAccountsDatav520(string enterpriseKey, int controlCredentialId, out string response)
        {
            Object result = null;

            response = "";
            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(OnValidationCallback);

                logger.DebugFormat("chamada GetAccountsDatav520 no WS", _wsEvents.Url);
                string responseGet = _wsEvents.GetAccountsData_v520(enterpriseKey, controlCredentialId);
                // ParseResponse runs before the attachment is read. A failure status therefore
                // throws here, and the catch below rewraps that exception as
                // HostCommunicationException.
                response = ParseResponse(responseGet);
                if (_wsEvents.ResponseSoapContext.Attachments.Count >= 1)
                    result = _wsEvents.ResponseSoapContext.Attachments[0].Stream;

                try
                {
                    Settings.LastCommunication360 = DateTime.Now;
                }
                catch (Exception ex)
                {
                    Common.Log.Logger.Debug("Erro ao salvar data da última comunicação", ex.Message);
                }
            }
            catch (Exception ex)
            {
                logger.InfoFormat("chamada GetAccountsDatav520 Error", ex.Message);
                EventLog.WriteEntry("JalvaTec tormeTro Host", $"{JalvaTec.Core.Globalization.ResourceHelper.GetString("GetAccountsError")}: {controlCredentialId.ToString()} {ex.Message}", EventLogEntryType.Error);
                throw new HostCommunicationException(ex.Message, 1101001);
            }
            logger.DebugFormat("chamada GetAccountsDatav520 Final");
            return result;
        }

        /// <summary>
        /// Stores lastId as the integer control value for cacheName, inserting a row when none
        /// exists and updating the existing one otherwise. A non-numeric lastId makes
        /// Convert.ToInt32 throw before the repository is touched.
        /// </summary>
        private void ResetIdSync(String lastId, String cacheName)
        {
            var controlUpdate = new ControlUpdate
            {
                ControlIdName = cacheName,
                Value = Convert.ToInt32(lastId)
            };

            var repositorio = new RepositorioAdoControlUpdate();

            if (repositorio.RetrieveByControlIdName(cacheName) == null)
                repositorio.Insert(controlUpdate);
            else repositorio.Update(controlUpdate);
        }

        /// <summary>
        /// Expects at least three pipe-separated fields: a boolean status, a second field that is
        /// ignored, and the payload or error message. For example, True|x|abc returns abc, while
        /// False|x|E0016 resets the policy state and throws.
        /// </summary>
        private string ParseResponse(string stringToParse)
        {
            string data;
            string[] parsed = stringToParse.Split('|');

            // Convert.ToBoolean accepts only true or false text, in any letter case. Any other
            // text throws a FormatException, and fewer than three fields throw an index exception,
            // instead of taking the error path.
            if (Convert.ToBoolean(parsed[0].Trim()))
            {
                data = parsed[2];
            }
            else
            {
               string Errormessage = parsed[2];
                // An error ending in 0016 sets the CachePolicies control value to 0 and disables
                // every stored policy before the exception is thrown.
                if (parsed[2].EndsWith("0016"))
                {
                    ResetIdSync("0", "CachePolicies");
                    
                    logger.DebugFormat("Error 0016");

                    RepositorioAdoPolicy repo = new RepositorioAdoPolicy();

                    foreach (Policy policyRetrieved in repo.RetrieveAll())
                    {
                        policyRetrieved.Enabled = false;
                        repo.Update(policyRetrieved);
                    }
                    logger.DebugFormat("Policies false");
                }
                Errormessage = parsed[2];

                EventLog.WriteEntry("JalvaTec tormeTro Cache Syc Business", Errormessage, EventLogEntryType.Error);
                logger.DebugFormat("JalvaTec tormeTro Cache Syc Business: " + Errormessage);
                // Thrown for every failure status, not only for 0016.
                throw new InvalidEnterpriseKeyException(Errormessage);
            }

            return data;
        }

        /// <summary>
        /// Builds a proxy that is bypassed for local addresses, and adds network credentials only
        /// when proxy credentials are enabled.
        /// </summary>
        private System.Net.WebProxy GetProxy()
        {
            var proxy = new WebProxy(AdvancedSettings.SendFileSettings.ProxyServer, true);
            if (AdvancedSettings.SendFileSettings.UseCredentials)
                proxy.Credentials = new NetworkCredential(AdvancedSettings.SendFileSettings.ProxyUser, AdvancedSettings.SendFileSettings.ProxyPassword, AdvancedSettings.SendFileSettings.ProxyDomain);

            return proxy;
        }

        private Boolean OnValidationCallback(Object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }
    }
}
