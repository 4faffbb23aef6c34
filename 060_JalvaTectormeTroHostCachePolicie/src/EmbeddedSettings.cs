/*
 * Builds the JSON settings document a device loads, keyed by its serial number or by a serialized
 * printer description. It gathers general formatting values from policy parameters, the
 * authentication methods and login domains, quota state, per-paper-size page costs from the
 * device's group or the default group, contingency authentications and the scan-to-flow flag, and
 * it may register the printer along the way. The serial number has to be pulled out of any printer
 * description before the device lookup, since that lookup uses it. Any exception not handled
 * locally makes the method return a serialized error with id 1100000 instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tormeTro.Common;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class EmbeddedSettings
    {
        private const string DEFAULT_SYSTEM_DOMAIN_NAME = "tormeTro";
        private IDomainConnectionSettingsService _domainConnectionSettingsService;

        /// <summary>
        /// deviceSerialNumber may be a plain serial or JSON for a PrinterModel; in the second case
        /// it is replaced by the model's serial number further down.
        /// </summary>
        public string GetSettings(string deviceSerialNumber)
        {
            try
            {
                var settings = new AccessSettings();
                IRepositorioPolicyParameter repCache = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyParameter>();
                Dictionary<string, string> dictParameters = new Dictionary<string, string>();

                // When a parameter name repeats, the first value read is kept and later ones are
                // ignored.
                foreach (JalvaTec.tormeTro.Host.Cache.Business.PolicyParameter policy in repCache.RetrieveAll())
                {
                    if (dictParameters.ContainsKey(policy.PolicyParameterName) == false)
                    {
                        dictParameters.Add(policy.PolicyParameterName, policy.PolicyParameterValue);
                    }
                }

                // Values stay strings; missing entries default to "2" decimal places and a "$"
                // symbol.
                if (dictParameters.ContainsKey("DecimalPlaces"))
                {
                    settings.generalSettings.decimalPlaces = dictParameters["DecimalPlaces"];
                }
                else
                {
                    settings.generalSettings.decimalPlaces = "2";
                }

                if (dictParameters.ContainsKey("CurrencySymbol"))
                {
                    settings.generalSettings.currencySymbol = dictParameters["CurrencySymbol"];
                }
                else
                {
                    settings.generalSettings.currencySymbol = "$";
                }

                // The authentication object swallows its own errors, so on a settings failure its
                // properties read "None" and false rather than throwing here.
                EmbeddedAuthenticationMethod objAuthentication = new EmbeddedAuthenticationMethod();
                settings.authenticationSettings.primaryAuthenticationType = objAuthentication.PrimaryAuthenticationType;
                settings.authenticationSettings.secondaryAuthenticationType = objAuthentication.SecondaryAuthenticationType;
                settings.authenticationSettings.thirdAuthenticationType = objAuthentication.ThirdAuthenticationType;
                settings.authenticationSettings.allowUserAddCard = objAuthentication.AllowUserAddCard;
                
                // A secure proximity card as the first method turns off letting users add cards,
                // whatever the setting says.
                if (settings.authenticationSettings.primaryAuthenticationType.Equals("SecureProximityCard"))
                {
                    settings.authenticationSettings.allowUserAddCard = false;
                }

                // The registry value defaults to "false" when absent; text that Convert.ToBoolean
                // cannot parse throws and ends in the error result.
                string hasAlfaPin = Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "EnabledAlfaPin", "false").ToString();
                settings.authenticationSettings.hasAlfaPin = Convert.ToBoolean(hasAlfaPin);
                if (settings.authenticationSettings.hasAlfaPin)
                {
                    settings.authenticationSettings.allowUserAddCard = false;
                }

                // Domain names are appended from up to two sources without removing duplicates:
                // local domains when system-domain authentication is allowed, then either the
                // legacy domain table or the newer connection settings.
                var authenticationDomains = new List<String>();

                if (JalvaTec.tormeTro.Host.Business.Settings.AllowAuhtFromSystemDomain)
                {
                    var objDomains = CacheRepositoryIoC.GetInstance().Get<IRepositorioDomain>().RetrieveAll();
                    authenticationDomains.AddRange(objDomains.Where(d => d.IsLocal).ToList().Select(d => d.Name));
                }

                if (!JalvaTec.tormeTro.Host.Business.Settings.NewAuthentication)
                {
                    #pragma warning disable 618
                    var repository = new JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO.RepositorioAdoDomain();
                    #pragma warning restore 618
                    var domains = repository.RetrieveAll();
                    // A legacy domain qualifies when LDAP, WinNT or OpenLDAP use is on.
                    authenticationDomains.AddRange(domains.Where(d => (d.UseLDAP || d.UseWinNT || d.UseOpenLDAP)).ToList().Select(d => d.Name));
                }
                else
                {
                    _domainConnectionSettingsService = IoC.GetInstance().Get<IDomainConnectionSettingsService>();
                    var domains = _domainConnectionSettingsService.RetrieveAll();
                    authenticationDomains.AddRange(domains.Where(d => d.IntegratedAuthenticationEnabled == true).ToList().Select(d => d.DomainName));
                }

                settings.authenticationSettings.defaultDomain = JalvaTec.tormeTro.Host.Cache.Business.Settings.DefaultDomain;
                settings.authenticationSettings.domains = authenticationDomains;

                var pagesCost = new Dictionary<string, List<decimal>>();
                #region getprinter
                // If the input is not printer JSON, the deserialize or the serial read throws and
                // the error is ignored. In that case the input is used as the serial number and
                // objModel is left null.
                PrinterModel objModel = null;
                try
                {
                    objModel = JsonHelper.Deserialize<PrinterModel>(deviceSerialNumber);
                    deviceSerialNumber = objModel.SerialNumber;
                }
                catch {}

                JalvaTec.tormeTro.Host.Cache.Business.QuotaInfo objQuotaInfo = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>().Retrieve();
                
                // Quota fields are left at their defaults when no quota info exists.
                if (objQuotaInfo != null)
                {
                    settings.QuotaState = objQuotaInfo.QuotasState;
                    settings.QuotaObjectType = objQuotaInfo.QuotaObjectType;
                }

                // The printer is registered only when the input was a printer description and
                // quotas are tracked per printer. An ArgumentException from AddPrinter is ignored
                // so a rejected printer does not stop the settings reply, while other errors still
                // do.
                if((objModel != null) && (objQuotaInfo != null) && (objQuotaInfo.QuotaObjectType == JalvaTec.tormeTro.Host.Cache.Business.QuotaObjectTypes.Printers))
                {
                    var printer = new Printer
                                        {
                                            PrinterName = objModel.PrinterName,
                                            AddressName = objModel.AddressName,
                                            AddressPort = objModel.AddressPort,
                                            MacAddress = objModel.MacAddress,
                                            SerialNumber = objModel.SerialNumber,
                                            Manufacturer = objModel.Manufacturer,
                                            ModelName = objModel.ModelName,
                                            IsUsb = false
                                        };
                    try
                    {
                        Infra.Framework.IoC.IoC.GetInstance().Get<IPrintersService>().AddPrinter(printer);
                    }
                    catch (ArgumentException){}
                }
                #endregion getprinter
                
                // A device not found by serial number takes its costs from the default group; with
                // no default group either, the cost fields stay at their defaults.
                var printerDevice = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDevice>().RetrieveBySerialNumber(deviceSerialNumber);
                JalvaTec.tormeTro.Host.Cache.Business.PrinterDeviceGroup objPrinterDeviceGroup;
                var printerDeviceGroupRepository = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDeviceGroup>();

                if (printerDevice != null)
                {
                    objPrinterDeviceGroup = printerDevice.PrinterDeviceGroup;
                }
                else
                {
                    objPrinterDeviceGroup = printerDeviceGroupRepository.RetrieveDefault();
                }

                if (objPrinterDeviceGroup != null)
                {
                    List<JalvaTec.tormeTro.Host.Cache.Business.Costs> costs = CacheRepositoryIoC.GetInstance().Get<IRepositorioCosts>().RetrieveByGroupId(objPrinterDeviceGroup.PrinterDeviceGroupID);
                    settings.deviceCosts.faxSendCost = objPrinterDeviceGroup.CostSentFax;
                    settings.deviceCosts.scanCost = objPrinterDeviceGroup.CostScan;
                    foreach(JalvaTec.tormeTro.Host.Cache.Business.Costs objCost in costs)
                    {
                        // A paper size id of -1 is the group's fallback cost and is keyed
                        // "Default". Two costs for the same paper size make Add throw, and the
                        // whole call then returns the error.
                        String sPaperSizeId = (objCost.PaperSizeID == -1) ? "Default" : objCost.PaperSizeID.ToString();
                        // Each entry holds four rates in this order: mono, duplex mono, color,
                        // duplex color. For example, costs 0.10, 0.08, 0.50 and 0.40 for size 1
                        // give "1": [0.10, 0.08, 0.50, 0.40].
                        List<decimal> objValues = new List<decimal>();
                        objValues.Add(objCost.CostMono);
                        objValues.Add(objCost.CostDuplexMono);
                        objValues.Add(objCost.CostColor);
                        objValues.Add(objCost.CostDuplexColor);
                        pagesCost.Add(sPaperSizeId, objValues);
                    }
                }
                // The dictionary is added even when empty, so this call adds exactly one
                // dictionary to pagesCost.
                settings.deviceCosts.pagesCost.Add(pagesCost);

                settings.ContingencySettings = new ContingencySettings();

                AuthenticationContingency contingencySettings = JalvaTec.tormeTro.Host.Business.Settings.AuthenticationContingency;
                settings.ContingencySettings.EnableContingency = contingencySettings.EnableContingency;
                // Contingency methods are listed in a fixed order: user/password, PIN, card.
                if (contingencySettings.UseUserPass)
                    settings.ContingencySettings.Authentications.Add("UserPassword");
                if (contingencySettings.UsePin)
                    settings.ContingencySettings.Authentications.Add("PIN");
                if (contingencySettings.UseCard)
                    settings.ContingencySettings.Authentications.Add("ProximityCard");

                var serverSettingsService = Infra.Framework.IoC.IoC.GetInstance().Get<IServerSettingsService>();
                var serverSettings = serverSettingsService.RetrieveServerSettings();

                // Scan-to-flow is reported as on only when sync is enabled in the environment and
                // the server settings allow it.
                settings.ScanToFlowEnabled = Infra.Framework.EnvironmentSettings.Settings.Is360SyncEnabled && serverSettings.ScanToFlowEnabled;

                return JsonConvert.SerializeObject(settings);
            }
            catch (Exception ex)
            {
                return GetError(ex);
            }
        }

        /// <summary>
        /// The exception message is passed to the device as the error description.
        /// </summary>
        public String GetError(Exception ex)
        {
            return JsonConvert.SerializeObject(new AccessError { errorDescription = ex.Message, errorId = 1100000 });
        }
    }
}
