/*
 * Implements ISynchrony as a SOAP client for the Policies.asmx service, fetching policy changes,
 * policy data and cache accounts for an enterprise key. The constructor sets the timeout, optional
 * proxy, endpoint URL and optional Windows credentials once, and every fetch reuses that client.
 * Each fetch installs a certificate check, calls the service, usually takes the first SOAP
 * attachment stream as its result, and records the last communication time, where a failure to
 * save that time is not fatal. Errors are rethrown as HostCommunicationException code 1101001.
 * Only GetCacheAccounts parses the service's pipe-separated status string.
 */
using System;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Sync.DC.wsPolicies;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host.Cache.Business;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Messaging;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using System.Net;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using System.IO;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Cache.Sync.DC
{
    public class SyncPolicies : ISynchrony
    {
        /// <summary>
        /// SOAP proxy shared by all fetch methods; each method reads the attachments of its own
        /// call from its ResponseSoapContext.
        /// </summary>
        private Policies _wsEvents;
        private Infra.Framework.Logger.Logger logger;

        /// <summary>
        /// Configuration is read only at construction, so later settings changes need a new
        /// instance.
        /// </summary>
        public SyncPolicies()
        {
            GlobalizationSettings.InitializeCulture();          
            logger = Infra.Framework.Logger.Logger.GetLogger(LogType.File);

            _wsEvents = new Policies();
            _wsEvents.Timeout = Business.Settings.Timeout;

            if (AdvancedSettings.SendFileSettings.UseProxy)
                _wsEvents.Proxy = GetProxy();

            string strURL = string.Empty;

            switch (Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    strURL = ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";

                    if (ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud) strURL += ServerSettings.URlsDatacenterJalvaTec.Control_JalvaTec_Server + "/nCWS_5/Policies.asmx";
                    else strURL += ServerSettings.CloudTormetro.OtherAddressCloud + "/nCWS_5/Policies.asmx";
                    
                    break;
                case ServerSettings.ServerType.Hybrid:
                    strURL = ServerSettings.HybridTormetro.IsUseHTTPS360 ? "https://" : "http://";                    
                    strURL += ServerSettings.HybridTormetro.OtherAddress360 + "/nCWS_5/Policies.asmx";
                    break;
                case ServerSettings.ServerType.Local:                    
                    strURL = ServerSettings.LocalTormetro.UseHTTPS ? "https://" : "http://";                   
                    strURL += ServerSettings.LocalTormetro.ServerAddress + "/nCWS_5/Policies.asmx";
                    break;
            }

            // Windows credentials are applied next, and only when that setting is enabled.
            _wsEvents.Url = strURL;

            if (AdvancedSettings.WindowsAuthentication.IsUseWindowsAuthentication)
                _wsEvents.Credentials = AdvancedSettings.WindowsAuthentication.NetworkCredentials;
        }

        /// <summary>
        /// Returns the service method's return value directly, without reading attachments and
        /// without writing to the event log on failure.
        /// </summary>
        public Object GetChanges(string enterpriseKey, string listaDeIDs)
        {
            Object result = null;
            try
            {
                // Replaces the process-wide certificate callback, which affects every HTTPS
                // request in the process; certificates pass only with no SSL policy errors.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(OnValidationCallback);
                
                result = _wsEvents.GetChanges(enterpriseKey, listaDeIDs);
                // Best effort: a failure to store the communication time is logged and does not
                // fail the fetch.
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
                logger.InfoFormat("chamada GetChanges Error", ex.Message);
                // Any failure reaches the caller only as HostCommunicationException code 1101001
                // with the original message.
                throw new HostCommunicationException(ex.Message, 1101001);
            }

            return result;
        }

        /// <summary>
        /// Calls the service's GetData_v530 method. The raw reply string goes to response unparsed,
        /// and the result is the first attachment's stream, or null when there is none.
        /// </summary>
        public Object GetData(string enterpriseKey, int objectId, out string response)
        {
            Object result = null;
            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(OnValidationCallback);

                logger.InfoFormat("chamada GetData no WS", _wsEvents.Url);
                response = _wsEvents.GetData_v530(enterpriseKey, objectId);
                // Only the first attachment is used, even when the reply carries more.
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
                logger.InfoFormat("chamada GetData error", _wsEvents.Url);
                // The event log entry keeps the exception message, and the rethrow keeps the same
                // error code as the other fetch methods.
                EventLog.WriteEntry("JalvaTec tormeTro Host", $"{JalvaTec.Core.Globalization.ResourceHelper.GetString("GetDataError")}: {ex.Message}", EventLogEntryType.Error);
                throw new HostCommunicationException(ex.Message, 1101001);
            }

            logger.InfoFormat("chamada GetData Final");
            return result;
        }

        /// <summary>
        /// Identical to GetData except that it calls the service's GetData_v520 method and logs
        /// nothing on success.
        /// </summary>
        public Object GetData_v520(string enterpriseKey, int objectId, out string response)
        {
            Object result = null;
            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(OnValidationCallback);

                logger.InfoFormat("chamada GetData_v520 no WS", _wsEvents.Url);
                // response is assigned only on this path; on failure the method throws, so callers
                // never see it unset.
                response = _wsEvents.GetData_v520(enterpriseKey, objectId);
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
                EventLog.WriteEntry("JalvaTec tormeTro Host", $"{JalvaTec.Core.Globalization.ResourceHelper.GetString("GetDataError")}: {ex.Message}", EventLogEntryType.Error);
                logger.InfoFormat("JalvaTec tormeTro Host GetData_v520", ex.Message);
                throw new HostCommunicationException(ex.Message, 1101001);
            }

            return result;
        }

        /// <summary>
        /// Unlike the data methods, the reply here is a status string checked by ParseResponse
        /// before any attachment is read.
        /// </summary>
        public Object GetCacheAccounts(string enterpriseKey, int policyControlAccountId, out string response)
        {
            Object result = null;
            // response starts empty so it has a value even though the parse below may throw.
            response = "";

            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(OnValidationCallback);

                logger.InfoFormat("Chamada GetCacheAccounts no Ws", _wsEvents.Url);
                string responseGet = _wsEvents.GetCacheAccounts(enterpriseKey, policyControlAccountId);

                    // A failure status throws InvalidEnterpriseKeyException here, and the catch
                    // below rewraps it as HostCommunicationException.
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
                // This catch writes only to the event log before rethrowing.
                EventLog.WriteEntry("JalvaTec tormeTro Host", $"{JalvaTec.Core.Globalization.ResourceHelper.GetString("GetCacheAccountsError")}: {ex.Message}", EventLogEntryType.Error);
                throw new HostCommunicationException(ex.Message, 1101001);
            }

            return result;
        }

        /// <summary>
        /// Accepts a server certificate only when the SSL handshake reports no policy errors at
        /// all.
        /// </summary>
        private Boolean OnValidationCallback(Object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Reads three pipe-separated fields: a boolean status, an ignored second field, and the
        /// payload or error message. True|x|abc returns abc, and False|x|msg throws with msg.
        /// Unlike the credentials parser, no error code triggers any stored-state reset.
        /// </summary>
        private string ParseResponse(string stringToParse)
        {
            string data;
            string[] parsed = stringToParse.Split('|');

            // Status text other than true or false, in any letter case, throws a FormatException,
            // and fewer than three fields throw an index exception.
            if (Convert.ToBoolean(parsed[0].Trim()))
            {
                data =  parsed[2];
            }
            else
            {
                string Errormessage = parsed[2];

                EventLog.WriteEntry("JalvaTec tormeTro Cache Syc Business", Errormessage, EventLogEntryType.Error);
                // Thrown for every failure status, whatever the error text.
                throw new InvalidEnterpriseKeyException(Errormessage);
            }

            return data;
        }

        /// <summary>
        /// Creates a proxy that is bypassed for local addresses. Network credentials are attached
        /// only when proxy credentials are enabled.
        /// </summary>
        protected System.Net.WebProxy GetProxy()
        {
            var proxy = new WebProxy(AdvancedSettings.SendFileSettings.ProxyServer, true);
            if (AdvancedSettings.SendFileSettings.UseCredentials)
                proxy.Credentials = new NetworkCredential(AdvancedSettings.SendFileSettings.ProxyUser, AdvancedSettings.SendFileSettings.ProxyPassword, AdvancedSettings.SendFileSettings.ProxyDomain);

            return proxy;
        }
    }
}
