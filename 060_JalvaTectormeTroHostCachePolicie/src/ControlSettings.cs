/*
 * Builds the agent control settings reply as JSON. It carries the sync marker, job-accounting and
 * session options read from the cached policy parameters, USB inventory and model lists from host
 * parameters, custom tool parameters, the quota mode and the ports to ignore; a separate cost
 * table covers printers and printer groups. GetSettings52 and GetSettings differ in how
 * AccessControlSettings is constructed, in which stamp logon fields LoadControlSettings fills, and
 * in error handling: GetSettings reports exceptions as an AccessError with id 1100000, while
 * GetSettings52 runs the database check first and lets exceptions escape. GetCosts compares the
 * caller's two sync ids with the stored control records and returns an empty reply when nothing
 * changed.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using PrinterDevice = JalvaTec.tormeTro.Host.Cache.Business.PrinterDevice;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class ControlSettings
    {
        /// <summary>
        /// QuotasState value that turns quotas off and maps them to QuotaType.None.
        /// </summary>
        private const int QUOTA_BEHAVIOR_DISABLED = 0;

        /// <summary>
        /// Uses the value of the "CachePoliciesParameters" control record as lastAccountSyncId, or
        /// 0 when the record is absent. It then asks LoadControlSettings for the 5.2 stamp layout,
        /// which casts stampLogon to StampLogon52; that cast only holds if the
        /// AccessControlSettings(1) constructor creates that type. No catch surrounds the body, so
        /// repository or conversion errors reach the caller as exceptions.
        /// </summary>
        public string GetSettings52(string machineStrongName, string machineName, string machineAddress, string macAddress)
        {

            var testService = new DatabaseTestService();
            var validationResult = testService.IsWorking();
            if (validationResult.IsFailure)
            {
                return validationResult.Failure;
            }
            
            ControlUpdate cu = CacheRepositoryIoC.GetInstance().Get<IRepositorioControlUpdate>().RetrieveByControlIdName("CachePoliciesParameters");
            int lastAccountSyncId = 0;
            if (cu != null)
            {
                lastAccountSyncId = cu.Value;
            }

            AccessControlSettings ret = new AccessControlSettings(1) { lastAccountSyncId = lastAccountSyncId };

            IRepositorioPolicyParameter repoPolicy = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyParameter>();
            Dictionary<string, string> policyList = new Dictionary<string, string>();
            foreach (PolicyParameter policyParameter in repoPolicy.RetrieveAll())
            {
                if (!policyList.ContainsKey(policyParameter.PolicyParameterName))
                    policyList.Add(policyParameter.PolicyParameterName, policyParameter.PolicyParameterValue);
            }


            ret = LoadControlSettings(ret, true);


            return JsonConvert.SerializeObject(ret);
        }

        /// <summary>
        /// Fills objAccessControlSettings in place and returns the same object. An option whose key
        /// is missing from the policy parameters keeps whatever the object already holds. Flag
        /// options are true only for the exact string "1", and numeric ones go through
        /// Convert.ToInt32, which throws FormatException on non-numeric text.
        /// </summary>
        private AccessControlSettings LoadControlSettings(AccessControlSettings objAccessControlSettings, bool isStamp52)
        {
            IRepositorioPolicyParameter repoPolicy = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyParameter>();
            Dictionary<string, string> policyList = new Dictionary<string, string>();
            // When parameter names repeat, the first value returned by the repository is kept;
            // later ones are skipped rather than making Add throw.
            foreach (PolicyParameter policyParameter in repoPolicy.RetrieveAll())
            {
                if (!policyList.ContainsKey(policyParameter.PolicyParameterName))
                    policyList.Add(policyParameter.PolicyParameterName, policyParameter.PolicyParameterValue);
            }

            // OfflineBehavior is the only policy option here with an explicit default, "print",
            // used when its key is missing.
            objAccessControlSettings.OfflineBehavior = policyList.ContainsKey("OfflineBehavior") ? policyList["OfflineBehavior"] : "print";
            if (policyList.ContainsKey("PrintersDataSNMPv3Enabled"))
                objAccessControlSettings.printersDataSNMPv3Enabled = policyList["PrintersDataSNMPv3Enabled"].Equals("1");

            if (policyList.ContainsKey("AcLPDPort"))
                objAccessControlSettings.jobAccounting.AcLPDPort = policyList["AcLPDPort"].Equals("1");
            if (policyList.ContainsKey("AcRemotePort"))
                objAccessControlSettings.jobAccounting.AcRemotePort = policyList["AcRemotePort"].Equals("1");
            if (policyList.ContainsKey("ERPDomain"))
                objAccessControlSettings.jobAccounting.ERPDomain = policyList["ERPDomain"];
            if (policyList.ContainsKey("ERPNameHability"))
                objAccessControlSettings.jobAccounting.ERPNameHability = policyList["ERPNameHability"].Equals("1");
            if (policyList.ContainsKey("ERPTagUser"))
                objAccessControlSettings.jobAccounting.ERPTagUser = policyList["ERPTagUser"];
            if (policyList.ContainsKey("ForceDomain"))
                objAccessControlSettings.jobAccounting.ForceDomain = policyList["ForceDomain"];
            // An empty stored value for any numeric option throws FormatException, just as other
            // non-numeric text does, and LoadControlSettings does not catch it.
            if (policyList.ContainsKey("MaxJobsTimeOuts"))
                objAccessControlSettings.jobAccounting.MaxJobsTimeOuts = Convert.ToInt32(policyList["MaxJobsTimeOuts"]);
            if (policyList.ContainsKey("MaxJobsWarning"))
                objAccessControlSettings.jobAccounting.MaxJobsWarning = Convert.ToInt32(policyList["MaxJobsWarning"]);
            if (policyList.ContainsKey("MinimumJobSize"))
                objAccessControlSettings.jobAccounting.MinimumJobSize = Convert.ToInt32(policyList["MinimumJobSize"]);
            if (policyList.ContainsKey("PJLUserAnalyze"))
                objAccessControlSettings.jobAccounting.PJLUserAnalyze = policyList["PJLUserAnalyze"];
            if (policyList.ContainsKey("SNMPCommunity"))
                objAccessControlSettings.jobAccounting.SNMPCommunity = policyList["SNMPCommunity"];
            if (policyList.ContainsKey("Timeout"))
                objAccessControlSettings.jobAccounting.Timeout = Convert.ToInt32(policyList["Timeout"]);
            if (policyList.ContainsKey("TimeUpdate"))
                objAccessControlSettings.jobAccounting.TimeUpdate = Convert.ToInt32(policyList["TimeUpdate"]);
            if (policyList.ContainsKey("UseNovell"))
                objAccessControlSettings.jobAccounting.UseNovell = policyList["UseNovell"].Equals("1");
            if (policyList.ContainsKey("UserDelimiter"))
                objAccessControlSettings.jobAccounting.UserDelimiter = policyList["UserDelimiter"];
            if (policyList.ContainsKey("Warning"))
                objAccessControlSettings.jobAccounting.Warning = Convert.ToInt32(policyList["Warning"]);

            // USB inventory settings come from host parameters, not policy parameters. Blank
            // values leave the defaults, and Convert.ToBoolean accepts only "True" or "False" in
            // any letter case, throwing on anything else.
            string enableUsbCounter = Host.Business.Parameters.Get("UsbEnableCounter");
            string usbSendTimeInterval = Host.Business.Parameters.Get("UsbSendTimeInterval");

            if (!String.IsNullOrWhiteSpace(enableUsbCounter))
            {
                objAccessControlSettings.localInventory.Enable = Convert.ToBoolean(enableUsbCounter);
            }
            if (!String.IsNullOrWhiteSpace(usbSendTimeInterval))
            {
                objAccessControlSettings.localInventory.InventoryTimeUpdate = Convert.ToInt32(usbSendTimeInterval);
            }

            if (policyList.ContainsKey("ForceAuthenticationEnabled"))
                objAccessControlSettings.forceAuthentication.Enable = policyList["ForceAuthenticationEnabled"].Equals("1");
            if (policyList.ContainsKey("DisabledDomainsAuthentication"))
                objAccessControlSettings.forceAuthentication.DisabledDomains = policyList["DisabledDomainsAuthentication"]; 

            if (policyList.ContainsKey("AuditJobContentEnabled"))
                objAccessControlSettings.auditJobContent.Enable = policyList["AuditJobContentEnabled"].Equals("1");
            if (policyList.ContainsKey("AuditJobServer"))
                objAccessControlSettings.auditJobContent.AuditJobServer = policyList["AuditJobServer"];
            if (policyList.ContainsKey("AuditIntervalToSend"))
                objAccessControlSettings.auditJobContent.AuditIntervalToSend = Convert.ToInt32(policyList["AuditIntervalToSend"]);

            // The 5.2 branch writes FontSize, StampLogonType and StampLogonText through a
            // StampLogon52 cast. The other branch writes date, time, domain and extra info through
            // a StampLogon cast. Either cast throws InvalidCastException if stampLogon is not of
            // that type.
            if (isStamp52)
            {
                if (policyList.ContainsKey("StampLogonEnabled"))
                    objAccessControlSettings.stampLogon.Enable = policyList["StampLogonEnabled"].Equals("1");
                if (policyList.ContainsKey("Border"))
                    objAccessControlSettings.stampLogon.Border = policyList["Border"];
                if (policyList.ContainsKey("FontSize"))
                    ((StampLogon52)objAccessControlSettings.stampLogon).FontSize = Convert.ToInt32(policyList["FontSize"]);
                if (policyList.ContainsKey("StampLogonType"))
                    ((StampLogon52)objAccessControlSettings.stampLogon).StampLogonType = Convert.ToInt32(policyList["StampLogonType"]);
                // The text is copied only when the stamp type equals 0, whether read just above or
                // already set, so for any other type StampLogonText stays unchanged even if the
                // parameter exists.
                if (((StampLogon52)objAccessControlSettings.stampLogon).StampLogonType == 0 && policyList.ContainsKey("StampLogonText"))
                    ((StampLogon52)objAccessControlSettings.stampLogon).StampLogonText = policyList["StampLogonText"];
            }
            else
            { 
                if (policyList.ContainsKey("StampLogonEnabled"))
                    objAccessControlSettings.stampLogon.Enable = policyList["StampLogonEnabled"].Equals("1");
                if (policyList.ContainsKey("Border"))
                    objAccessControlSettings.stampLogon.Border = policyList["Border"];
                if (policyList.ContainsKey("FontSize"))
                    objAccessControlSettings.stampLogon.FontSize = Convert.ToInt32(policyList["FontSize"]);
                if (policyList.ContainsKey("ShowDateInfo"))
                    ((StampLogon)objAccessControlSettings.stampLogon).ShowDateInfo = policyList["ShowDateInfo"].Equals("1");
                if (policyList.ContainsKey("ShowTimeInfo"))
                    ((StampLogon)objAccessControlSettings.stampLogon).ShowTimeInfo = policyList["ShowTimeInfo"].Equals("1");
                if (policyList.ContainsKey("ShowDomainInfo"))
                    ((StampLogon)objAccessControlSettings.stampLogon).ShowDomainInfo = policyList["ShowDomainInfo"].Equals("1");
                if (policyList.ContainsKey("ShowExtraInfo"))
                    ((StampLogon)objAccessControlSettings.stampLogon).ShowExtraInfo = policyList["ShowExtraInfo"];
            }

            if (policyList.ContainsKey("SessionMemoryEnabled"))
                objAccessControlSettings.sessionMemory.Enable = policyList["SessionMemoryEnabled"].Equals("1");
            if (policyList.ContainsKey("TimerApp"))
                objAccessControlSettings.sessionMemory.TimerApp = Convert.ToInt32(policyList["TimerApp"]);
            // FilterAppList holds a leading True or False flag followed by application names, all
            // separated by semicolons. For "True;notepad.exe;calc.exe" the rule becomes "exclude"
            // and the list becomes "notepad.exe;calc.exe"; a first item other than "True" in any
            // case gives "include". The removal is case-sensitive and strips every "True;" or
            // "False;" in the text, not only the first.
            if (policyList.ContainsKey("FilterAppList"))
            {
                var filterApps = policyList["FilterAppList"];
                var filterAppsList = filterApps.Split(';');
                // String.Split returns at least one element, so this test holds even for an empty
                // value.
                if (filterAppsList.Count() > 0)
                    objAccessControlSettings.sessionMemory.FilterAppRule = filterAppsList[0].Equals("True", StringComparison.CurrentCultureIgnoreCase) == true ? "exclude" : "include";

                objAccessControlSettings.sessionMemory.FilterAppList = filterApps.Replace("True;", "").Replace("False;", "");
            }

            List<AgentCustomParameter> parameterList = AgentCustomSettings.RetrieveAll();
            // toolParameters is replaced with a new list, so anything set before this call is
            // discarded. Each agent custom parameter becomes a Name and Value pair.
            objAccessControlSettings.toolParameters = new List<Cache.Business.Parameters>();

            foreach (var parameter in parameterList)
            {
                objAccessControlSettings.toolParameters.Add(new Cache.Business.Parameters()
                { Name = parameter.Name, Value = parameter.Value });
            }


            var usbMonitorModelList = Host.Business.Parameters.Get("UsbMonitorModelList");
            var usbAllModels = Host.Business.Parameters.Get("UsbMonitorAllModels");

            // Both host parameters must be non-blank for model lists to be sent. With
            // UsbMonitorAllModels true, the configured models go to DisabledModelList and
            // EnabledModelList is empty; with false the roles swap. In either case both names are
            // added as a pair.
            if (!String.IsNullOrWhiteSpace(usbMonitorModelList) && !String.IsNullOrWhiteSpace(usbAllModels))
            {
                if (Convert.ToBoolean(usbAllModels))
                {
                    objAccessControlSettings.toolParameters.Add(new Cache.Business.Parameters()
                    { Name = "DisabledModelList", Value = usbMonitorModelList });
                    objAccessControlSettings.toolParameters.Add(new Cache.Business.Parameters()
                    { Name = "EnabledModelList", Value = String.Empty });

                }
                else
                {
                    objAccessControlSettings.toolParameters.Add(new Cache.Business.Parameters()
                    { Name = "EnabledModelList", Value = usbMonitorModelList });
                    objAccessControlSettings.toolParameters.Add(new Cache.Business.Parameters()
                    { Name = "DisabledModelList", Value = String.Empty });
                }

            }

            ///PRINT QUOTA 
            QuotaInfo quotaInfo = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>().Retrieve();
            // A QuotaInfo record must exist; a null result throws NullReferenceException here.
            if (quotaInfo.QuotasState == QUOTA_BEHAVIOR_DISABLED)
            {
                objAccessControlSettings.quotaType = QuotaType.None;
            }
            else
            {
                switch (quotaInfo.QuotaObjectType)
                {
                    case QuotaObjectTypes.Shared:
                        {
                            objAccessControlSettings.quotaType = QuotaType.Shared;
                            break;
                        }
                    case QuotaObjectTypes.Printers:
                        {
                            objAccessControlSettings.quotaType = QuotaType.Printer;
                            break;
                        }
                    // Users and any unrecognized object type both map to QuotaType.User.
                    case QuotaObjectTypes.Users:
                    default:
                        {
                            objAccessControlSettings.quotaType = QuotaType.User;
                            break;
                        }
                }
            }

            ///IGNORED PORTS
            foreach (var port in CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDeviceBillingRule>().RetrieveAll())
            {
                // Each billing rule becomes a two-element entry of the rule text and its type id
                // as a string; for example, a rule with type id 2 gives the rule text followed by
                // "2".
                var ignoredPort = new List<string>();
                ignoredPort.Add(port.BillingRule);
                ignoredPort.Add(port.BillingRuleTypeID.ToString());
                objAccessControlSettings.ignoredPorts.data.Add(ignoredPort);
            }
            return objAccessControlSettings;
        }

        /// <summary>
        /// Follows the same flow as GetSettings52 but without the database check. It uses the
        /// default AccessControlSettings constructor and the non-5.2 stamp fields, and any
        /// exception becomes an AccessError with id 1100000.
        /// </summary>
        public string GetSettings(string machineStrongName, string machineName, string machineAddress, string macAddress)
        {
            try
            {
                ControlUpdate cu = CacheRepositoryIoC.GetInstance().Get<IRepositorioControlUpdate>().RetrieveByControlIdName("CachePoliciesParameters");
                int lastAccountSyncId = 0;
                if (cu != null)
                {
                    lastAccountSyncId = cu.Value;
                }

                AccessControlSettings ret = new AccessControlSettings { lastAccountSyncId = lastAccountSyncId };

                ret = LoadControlSettings(ret, false);

                return JsonConvert.SerializeObject(ret);
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError { errorDescription = ex.Message, errorId = 1100000 });
            }
        }

        /// <summary>
        /// Returns printers and printer-group costs only when the stored sync ids differ from those
        /// the caller passes. A missing control record counts as -1 while comparing and is reported
        /// as 0.
        /// </summary>
        public string GetCosts(int lastUpdateId, int lastPrinterUpdateId)
        {
            try
            {
                IRepositorioControlUpdate rc = CacheRepositoryIoC.GetInstance().Get<IRepositorioControlUpdate>();

                ControlUpdate cuGroup = rc.RetrieveByControlIdName("CachePrintersDevicesGroups");
                ControlUpdate cuPrinter = rc.RetrieveByControlIdName("CachePrintersDevices");

                int updateIdCosts = -1;
                if (cuGroup != null)
                {
                    updateIdCosts = cuGroup.Value;
                }

                int updateIdPrinters = -1;
                if (cuPrinter != null)
                {
                    updateIdPrinters = cuPrinter.Value;

                }

                // Example: stored ids 5 and 9 with the caller passing 5 and 9 give an empty
                // AccessCosts, meaning nothing changed, while a change in either id sends the full
                // table. A caller passing -1 and -1 while both records are absent also gets the
                // empty reply.
                if (updateIdCosts == lastUpdateId && updateIdPrinters == lastPrinterUpdateId)
                {
                    return JsonConvert.SerializeObject(new AccessCosts());

                }

                AccessCosts ret = new AccessCosts();
                ret.lastCostsSyncId = updateIdCosts == -1 ? 0 : updateIdCosts;
                ret.lastPrinterUpdateId = updateIdPrinters == -1 ? 0 : updateIdPrinters;

                List<PrinterDevice> list = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDevice>().RetrieveAll();

                // Every device is listed; a device without a group keeps the default
                // printerDeviceGroupID of PrinterDevicesCost.
                foreach (var device in list)
                {
                    PrinterDevicesCost printerDev = new PrinterDevicesCost();

                    printerDev.address = device.AddressName;
                    printerDev.macAddress = device.MacAddress;
                    printerDev.serialNumber = device.SerialNumber;
                    if (device.PrinterDeviceGroup != null)
                    {
                        printerDev.printerDeviceGroupID = device.PrinterDeviceGroup.PrinterDeviceGroupID;
                    }

                    ret.printerDevices.Add(printerDev);
                }

                IRepositorioPrinterDeviceGroup rdg = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDeviceGroup>();
                IRepositorioCosts rc1 = CacheRepositoryIoC.GetInstance().Get<IRepositorioCosts>();

                // Each group carries its scan and fax costs plus one PaperSizeCost for each of
                // that group's cost rows, holding mono, color and duplex prices by paper size.
                foreach (var device in rdg.RetrieveAll())
                {
                    PrinterDeviceGroupsCost printerGroupCost = new PrinterDeviceGroupsCost();

                    printerGroupCost.printerDeviceGroupID = device.PrinterDeviceGroupID;
                    printerGroupCost.isDefault = device.IsDefault;
                    printerGroupCost.costScan = device.CostScan;
                    printerGroupCost.costSentFax = device.CostSentFax;

                    foreach (var costs in rc1.RetrieveByGroupId(device.PrinterDeviceGroupID))
                    {
                        PaperSizeCost psc = new PaperSizeCost();

                        psc.costColor = costs.CostColor;
                        psc.costDuplexColor = costs.CostDuplexColor;
                        psc.costDuplexMono = costs.CostDuplexMono;
                        psc.costMono = costs.CostMono;
                        psc.paperSizeID = costs.PaperSizeID;

                        printerGroupCost.paperSizeList.Add(psc);
                    }
                    ret.printerDeviceGroups.Add(printerGroupCost);
                }

                return JsonConvert.SerializeObject(ret);
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError { errorDescription = ex.Message, errorId = 1100000 });
            }
        }
    }
}
