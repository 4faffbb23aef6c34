/*
 * Wraps a generated SOAP client for the quota web service, pointing it at an endpoint built from
 * the server settings, with an optional proxy and Windows credentials applied in the constructor.
 * Each public method installs a certificate validation callback and calls one web method; on
 * success it records the current time as the last communication. A failure to save that time is
 * logged and ignored, while any other exception goes to the Windows event log and is rethrown as
 * HostCommunicationException with a fixed code. SendDebits and GetBalances first read the stored
 * quota info; when quotas are per printer, they hand the work to services resolved from the IoC
 * container instead.
 */
using System;
using System.Text;
using System.Net;
using Microsoft.Web.Services2.Dime;
using JalvaTec.tormeTro.Host.Business;
using System.IO;
using Microsoft.Web.Services2.Messaging;

using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio;
using System.Xml.Serialization;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;

using ndd_Common_Metadata_General = JalvaTec.tormeTro.Common.Metadata.General;
using Logger = JalvaTec.tormeTro.Host.Infra.Framework.Logger.Logger;
using CacheLogger = JalvaTec.tormeTro.Host.Cache.Common.Log.Logger;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;
using CacheSettings = JalvaTec.tormeTro.Host.Cache.Business.Settings;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Cache.Sync.DC
{
    /// <summary>
    /// One instance holds one configured client, so the same URL, proxy and credentials are reused
    /// by every call made through it.
    /// </summary>
    public class SyncQuotas
    {
        #region Private objects
        /// <summary>
        /// Created and fully configured in the constructor; every server call in the class goes
        /// through this client except the per-printer branches.
        /// </summary>
        wsQuotas.Quotas _wsEvents;
        /// <summary>
        /// Data-sync logger, used to trace each web call and its errors.
        /// </summary>
        private Logger logger;
        #endregion

        #region .::Construtor::.
        public SyncQuotas()
        {
            // Culture is initialised before anything else reads settings or builds messages.
            GlobalizationSettings.InitializeCulture();

            logger = Logger.GetLogger(LogType.DataSync);

            _wsEvents = new wsQuotas.Quotas();
            // The timeout comes from the cache settings and applies to every web method called
            // through this client.
            _wsEvents.Timeout = CacheSettings.Timeout;

            // A proxy is attached only when the advanced send-file settings enable it; otherwise
            // the client's default is left as is.
            if (AdvancedSettings.SendFileSettings.UseProxy)
                _wsEvents.Proxy = GetProxy();

            // Stays empty if the server type matches none of the three cases, so the client is
            // left with an empty URL.
            string url = string.Empty;
            switch (Settings.ServerType)
            {                
                case ServerSettings.ServerType.Cloud:
                    url = ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";
                    // In cloud mode, the host is either the vendor datacenter's control server or
                    // a custom cloud address.
                    if (ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
                        url += ServerSettings.URlsDatacenterJalvaTec.Control_JalvaTec_Server + "/nCWS_5/Quotas.asmx";
                    else
                        url += ServerSettings.CloudTormetro.OtherAddressCloud + "/nCWS_5/Quotas.asmx"; 
                    break;

                case ServerSettings.ServerType.Hybrid:
                    url = ServerSettings.HybridTormetro.IsUseHTTPS360 ? "https://" : "http://";
                    url += ServerSettings.HybridTormetro.OtherAddress360 + "/nCWS_5/Quotas.asmx"; 
                    break;

                case ServerSettings.ServerType.Local:
                    url = ServerSettings.LocalTormetro.UseHTTPS ? "https://" : "http://";
                    url += ServerSettings.LocalTormetro.ServerAddress + "/nCWS_5/Quotas.asmx"; 
                    break;
            }

            _wsEvents.Url = url;

            // Windows credentials are sent only when that option is on; otherwise the client keeps
            // its default credentials.
            if (AdvancedSettings.WindowsAuthentication.IsUseWindowsAuthentication)
                _wsEvents.Credentials = AdvancedSettings.WindowsAuthentication.NetworkCredentials;
        }
        #endregion
      
        #region .::Server Communications::.
        /// <summary>
        /// Returns whatever the web method returns, with no conversion.
        /// </summary>
        public object GetHostID(string enterpriseKey, string strongName)
        {
            object result = null;

            try
            {
                // ServicePointManager.ServerCertificateValidationCallback is process-wide, so this
                // assignment affects every HTTPS connection in the application domain, not only
                // this client.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.OnValidationCallback);
                logger.InfoFormat("chamada GetHostID no WS", _wsEvents.Url);

                result = _wsEvents.GetHostID(enterpriseKey, strongName);
                // A nested try makes sure a failure to persist the timestamp cannot turn a
                // successful call into an error.
                try
                {
                    Settings.LastCommunication360 = DateTime.Now;
                }
                catch (Exception ex)
                {
                    CacheLogger.Debug("Erro ao salvar data da última comunicação", ex.Message);
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host GetHostID", ResourceHelper.GetString("GetHostIdError") + " " + ex.Message, EventLogEntryType.Error);
                logger.InfoFormat("JalvaTec tormeTro Host GetHostID", ex.Message);
                // The original exception type and stack are not kept; only its message is passed
                // on, with the fixed code.
                throw new HostCommunicationException(ex.Message, 1101001);
            }

            return result;
        }

        /// <summary>
        /// In per-printer mode it returns null, because the services do the upload and nothing is
        /// returned. Otherwise it returns either the SendDebits return value or, if the response
        /// carries a DIME attachment, that attachment's stream.
        /// </summary>
        public object SendDebits(string enterpriseKey, string jsonAttachment)
        {
            object result = null;
            try
            {
                // The quota configuration is read from the local cache database on every call, so
                // a change of quota mode takes effect on the next call.
                QuotaInfo quotasInfo = new RepositorioAdoQuotaInfo().Retrieve();
                if (quotasInfo.QuotaObjectType == QuotaObjectTypes.Printers)
                {
                    CacheLogger.Debug("Cotas por impressoras ativada.");

                    // The unregistered printers are uploaded before the debits, so that the server
                    // knows every printer a pending debit refers to.
                    var iQuotasSyncService = IoC.GetInstance().Get<IQuotasSyncService>();
                    CacheLogger.Debug("Enviando impressoras não registradas no portal 360 com debitos pendentes.");
                    iQuotasSyncService.UploadUnregisteredPrinters();
                    CacheLogger.Debug("Enviando débitos pendentes de cotas por impressoras.");
                    // An unknown QuotasType makes GetQuotaBalanceUnitType throw here, and the
                    // outer catch reports it as a communication error.
                    iQuotasSyncService.SendDebits(GetQuotaBalanceUnitType(quotasInfo.QuotasType));
                    CacheLogger.Debug("Processo de envio de débitos de contas por impressora concluido com sucesso.");
                }
                else
                {
                    System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.OnValidationCallback);                    

                    // The JSON payload is packed with GZip compression and no encryption into a
                    // string that becomes the attachment body.
                    string jsonDataCompactToSend = ndd_Common_Metadata_General.Manager.SetDataFile(jsonAttachment, ndd_Common_Metadata_General.CompressionMethod.cmpGZipStream, ndd_Common_Metadata_General.CryptographyMethod.crtNone);

                    // The packed string is turned back into bytes with a single-byte code page,
                    // one byte per character, and wrapped in a memory stream for the attachment.
                    Stream memStream = new MemoryStream(Encoding.GetEncoding(28591).GetBytes(jsonDataCompactToSend));
                    // The debit data travels as a text/plain DIME attachment on the request
                    // context instead of as a method argument; only the enterprise key is passed
                    // to the call itself.
                    DimeAttachment attachment = new DimeAttachment("text/plain", Microsoft.Web.Services2.Dime.TypeFormat.MediaType, memStream);
                    _wsEvents.RequestSoapContext.Attachments.Add(attachment);

                    logger.InfoFormat("chamada SendDebit para o server ws call", _wsEvents.Url);                    

                    // The return value is kept only when the response has no attachment.
                    result = _wsEvents.SendDebits(enterpriseKey);

                    // When the server answers with at least one attachment, the first attachment's
                    // stream replaces the return value, and the caller must read it from that
                    // stream.
                    if (_wsEvents.ResponseSoapContext.Attachments.Count >= 1)
                    {
                        result = _wsEvents.ResponseSoapContext.Attachments[0].Stream;
                    }
                }

                // Reached after either branch, so the per-printer path also updates the last
                // communication time.
                try
                {
                    Settings.LastCommunication360 = DateTime.Now;
                }
                catch (Exception ex)
                {
                    CacheLogger.Debug("Erro ao salvar data da última comunicação", ex.Message);
                }                
            }
            catch (Exception ex)
            {
                logger.InfoFormat("chamada SendDebit Eror", ex.Message);
                EventLog.WriteEntry("JalvaTec tormeTro Host", ResourceHelper.GetString("SendDebitsError") + ": " + ex.Message, EventLogEntryType.Error);
                throw new HostCommunicationException(ex.Message, 1101001);
            }
            // Logged only on success, since every failure path above rethrows.
            logger.InfoFormat("chamda SendDebit Final", _wsEvents.Url);
            return result;
        }

        /// <summary>
        /// Maps the stored numeric quota type to the balance unit: 1 gives TotalPages, 2 Color, 3
        /// Currency.
        /// </summary>
        private QuotaBalanceUnitType GetQuotaBalanceUnitType(int quotasType)
        {
            switch (quotasType)
            {
                case 1:
                    return QuotaBalanceUnitType.TotalPages;
                case 2:
                    return QuotaBalanceUnitType.Color;
                case 3:
                    return QuotaBalanceUnitType.Currency;
                // Any other value, for example 0 or 4, throws ArgumentException.
                default:
                    throw new ArgumentException("Invalid argument QuotasType!");
            }
        }

        /// <summary>
        /// Like SendDebits, it returns null in per-printer mode; otherwise it returns the
        /// GetBalances result or the first response attachment's stream.
        /// </summary>
        public object GetBalances(string enterpriseKey)
        {
            object result = null;

            try
            {
                QuotaInfo quotasInfo = new RepositorioAdoQuotaInfo().Retrieve();
                // In per-printer mode, balances are not fetched through the SOAP client; the
                // printer and quota services download them instead.
                if (quotasInfo.QuotaObjectType == QuotaObjectTypes.Printers)
                {                    
                    CacheLogger.Debug("Printer cotas ativada");

                    var printerSyncService = IoC.GetInstance().Get<IPrintersSyncService>();
                    var quotaSyncService = IoC.GetInstance().Get<IQuotasSyncService>();                    
                    var unit = GetQuotaBalanceUnitType(quotasInfo.QuotasType);

                    CacheLogger.Debug("Realizando download de impressoras do portal 360");
                    // Printers are downloaded before quotas, so that the quotas being synchronised
                    // can be matched to printers already stored locally.
                    printerSyncService.DownloadPrinters();

                    CacheLogger.Debug("Realizando download de quotas do portal 360");
                    // The unit from the stored quota type decides which balance is synchronised.
                    quotaSyncService.SynchronizeQuotas(unit);

                    CacheLogger.Debug("Fim do download de impressoaras e quotas do portal360");

                }
                else
                {
                    System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.OnValidationCallback);
                    logger.InfoFormat("chamada GetBalances no WS", _wsEvents.Url);
                    result = _wsEvents.GetBalances(enterpriseKey);

                    // Same rule as in SendDebits: a response attachment takes precedence over the
                    // return value.
                    if (_wsEvents.ResponseSoapContext.Attachments.Count >= 1)
                    {
                        result = _wsEvents.ResponseSoapContext.Attachments[0].Stream;
                    }
                }

                try
                {
                    Settings.LastCommunication360 = DateTime.Now;
                }
                catch (Exception ex)
                {
                    CacheLogger.Debug("Erro ao salvar data da última comunicação", ex.Message);
                }                
            }
            catch (Exception ex)
            {
                logger.InfoFormat("GetBalances Error", ex.Message);
                EventLog.WriteEntry("JalvaTec tormeTro Host", ResourceHelper.GetString("GetBalancesError") + ": " + ex.Message, EventLogEntryType.Error);
                throw new HostCommunicationException(ex.Message, 1101001);
            }
            logger.InfoFormat("chamada GetBalances Final");
            return result;
        }

        /// <summary>
        /// Always uses the SOAP client, whatever the quota mode, and returns the first response
        /// attachment's stream when there is one.
        /// </summary>
        public object GetInformation(string enterpriseKey)
        {
            object result = null;
            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.OnValidationCallback);
                logger.InfoFormat("chamada GetInformation no WS", _wsEvents.Url);

                result = _wsEvents.GetInformation(enterpriseKey);
                if (_wsEvents.ResponseSoapContext.Attachments.Count >= 1)
                {
                    result = _wsEvents.ResponseSoapContext.Attachments[0].Stream;
                }

                try
                {
                    Settings.LastCommunication360 = DateTime.Now;
                }
                catch (Exception ex)
                {
                    CacheLogger.Debug("Erro ao salvar data da última comunicação", ex.Message);
                }                
            }
            catch (Exception ex)
            {
                logger.InfoFormat("chamada GetInformation Error", ex.Message);
                // The event log text combines the exception message with the
                // ErrorMountingUnSyncDebits resource string.
                EventLog.WriteEntry("JalvaTec tormeTro Host", ex.Message + " " + ResourceHelper.GetString("ErrorMountingUnSyncDebits"), EventLogEntryType.Error);
                throw new HostCommunicationException(ex.Message, 1101001);
            }
            logger.InfoFormat("chamada GetInformation Final");
            return result;
        }

        /// <summary>
        /// Passes the card data and user credential to the InsertCredit_v510 web method and returns
        /// its result unchanged; there is no attachment handling.
        /// </summary>
        public object InsertCredit(string enterpriseKey, string cardData, string userCredential)
        {
            object result = null;

            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.OnValidationCallback);
                result = _wsEvents.InsertCredit_v510(enterpriseKey, cardData, userCredential);
                try
                {
                    Settings.LastCommunication360 = DateTime.Now;
                }
                catch (Exception ex)
                {
                    CacheLogger.Debug("Erro ao salvar data da última comunicação", ex.Message);
                }                
            }
            catch (Exception ex)
            {                
                EventLog.WriteEntry("JalvaTec tormeTro Host", ResourceHelper.GetString("InsertCreditError") + ": " + ex.Message, EventLogEntryType.Error);
                throw new HostCommunicationException(ex.Message, 1101001);
            }
            return result;
        }

        /// <summary>
        /// Sends a replacement debit value, as a string, for the debit identified by
        /// quotaDebitHostID and the given quota type, and returns the raw result.
        /// </summary>
        public object ChangeDebitValue(string enterpriseKey, int quotaType, long quotaDebitHostID, string newDebitValue)
        {
            object result = null;

            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.OnValidationCallback);
                logger.InfoFormat("chamada ChangeDebitValue no WS", _wsEvents.Url);
                result = _wsEvents.ChangeDebitValue(enterpriseKey, quotaType, quotaDebitHostID, newDebitValue);
                try
                {
                    Settings.LastCommunication360 = DateTime.Now;
                }
                catch (Exception ex)
                {
                    CacheLogger.Debug("Erro ao salvar data da última comunicação", ex.Message);
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", ResourceHelper.GetString("ChangeDebitValueError") + ": " + ex.Message, EventLogEntryType.Error);
                logger.InfoFormat("JalvaTec tormeTro Host ChangeDebitValue", ex.Message);
                throw new HostCommunicationException(ex.Message, 1101001);
            }
            return result;
        }

        /// <summary>
        /// Builds the proxy from the send-file settings; the constructor calls it only when
        /// UseProxy is set.
        /// </summary>
        protected WebProxy GetProxy()
        {
            // The second argument makes requests to local addresses bypass the proxy.
            WebProxy proxy = new WebProxy(AdvancedSettings.SendFileSettings.ProxyServer, true);
            // Proxy credentials are attached only when UseCredentials is set; otherwise the proxy
            // is used without credentials.
            if (AdvancedSettings.SendFileSettings.UseCredentials)
            {
                proxy.Credentials = new NetworkCredential(
                                                    AdvancedSettings.SendFileSettings.ProxyUser,
                                                    AdvancedSettings.SendFileSettings.ProxyPassword,
                                                    AdvancedSettings.SendFileSettings.ProxyDomain);
            }

            return proxy;
        }

        private bool OnValidationCallback(object sender, X509Certificate cert, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            // A server certificate is accepted only when there are no SSL policy errors; a name
            // mismatch, an untrusted chain or a missing certificate each make the connection fail.
            return errors == System.Net.Security.SslPolicyErrors.None;
        }
        #endregion        
    }
}
