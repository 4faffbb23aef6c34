/*
 * Handles three JSON-in, JSON-out requests from a print device: authorizing a batch of print jobs
 * and debiting quotas, reporting copy, fax and scan permissions with current balances, and
 * reversing the debit of a cancelled job. The two authorization methods share the same preamble.
 * They deserialize the credential and decrypt logon and domain when flagged, then trim the logon
 * and map the domain through the domain rules service. They also try to read the device argument
 * as a PrinterModel JSON before falling back to a plain serial number. Policies are then loaded
 * for that serial and user, and balances are read through a QuotasManager built from the same
 * credential. Failures are caught and returned as a serialized AccessError rather than thrown;
 * CancelJob returns an empty string on success.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.SaveToner;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.SharedQuotaUtils;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ChanceDebitsUtils;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using PrinterDevice = JalvaTec.tormeTro.Host.Cache.Business.PrinterDevice;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class Authorization
    {
        /// <summary>
        /// Produces a serialized AccessJobsAuthorizations with one entry per job, an overall
        /// status, save-toner settings and balances. Status comes from the policy processor,
        /// adjusted by the notify and review rules below. Quotas are only debited when no policy
        /// denied or warned.
        /// </summary>
        public string GetJobsAuthorizations(string deviceSerialNumber, string userCredential, string jobs, int reviewedPolicies)
        {
            try
            {
                AccessUserCredential auc = JsonConvert.DeserializeObject<AccessUserCredential>(userCredential);

                // Decryption must come before the trim and domain mapping, which would otherwise
                // act on the encrypted text.
                if(auc.encryptSerialization)
                {
                    auc.logon = CryptoRijndaelManagedHelper.Decrypt(auc.logon);
                    auc.domainName = CryptoRijndaelManagedHelper.Decrypt(auc.domainName);
                }
                
                auc.logon = auc.logon.Trim();
                var userDomainRulesService = IoC.GetInstance().Get<IUserDomainRulesService>();
                // Later policy and quota lookups use this rule-mapped domain rather than the one
                // the client sent.
                auc.domainName = userDomainRulesService.GetRuleDomainName(auc.domainName);

                AccessJobInfo aji = JsonConvert.DeserializeObject<AccessJobInfo>(jobs);
                AccessJobsAuthorizations ajs = new AccessJobsAuthorizations();
                // The manager keeps this normalized credential; its Printer is set only when the
                // device argument parses as printer JSON.
                QuotasManager qm = new QuotasManager(auc);
                PrinterModel printerData = null;

                // The device argument may be a bare serial or a PrinterModel JSON; if
                // deserialization throws, it is treated as a bare serial and no printer is
                // resolved.
                try
                {
                    printerData = JsonHelper.Deserialize<PrinterModel>(deviceSerialNumber);
                }
                catch
                {
                    printerData = null;
                }

                if (printerData != null)
                {
                    // From here on the argument holds only the serial, so policy loading, the
                    // processor and the device lookup all get a serial either way.
                    deviceSerialNumber = printerData.SerialNumber;

                    var IPrintersService = IoC.GetInstance().Get<IPrintersService>();
                    var printer = IPrintersService.GetPrinter(printerData.SerialNumber, printerData.MacAddress, printerData.AddressName);

                    qm.Printer = printer;

                    var odata = new SaveTonerManager(IoC.GetInstance().Get<ISaveTonerService>(), IoC.GetInstance().Get<IServerSettingsService>(), IPrintersService);

                    // The save-toner fields are left at their defaults unless the feature is
                    // enabled.
                    if (odata.IsSaveTonerEnabled())
                    {
                        ajs.saveTonerRuleEnabled = true;
                        ajs.savingPercentage = odata.GetPrinterSavingPercentage(printer);
                    }

                }

                PoliciesManager pm = new PoliciesManager();
                pm.LoadPolicyList(deviceSerialNumber, auc);

                // Loops over a copy because removing from PolicyList inside a foreach over the
                // same list would throw; policies whose first behavior parameter has
                // PolicyBehaviorID 3 are dropped before processing.
                foreach (PoliciesManager.PolicyData item in new List<PoliciesManager.PolicyData>(pm.PolicyList))
                {
                    if (item.ObjPolicy.PolicyBehaviorParameter[0] != null && item.ObjPolicy.PolicyBehaviorParameter[0].PolicyBehaviorID == 3)
                    {
                        pm.PolicyList.Remove(item);
                    }
                }

                PoliciesProcessor pp = new PoliciesProcessor(deviceSerialNumber);
                // Process returns the per-job list and also sets JobAuthorizationStatus,
                // PolicyDeny and PolicyWarning on the processor, which the following steps read.
                ajs.jobAuthorizationList = pp.Process(aji.jobs, pm.PolicyList, auc);
                ajs.jobAuthorizationStatus = pp.JobAuthorizationStatus;

                // A notify with no actions is turned into a plain allow with an empty message. The
                // status becomes success only if every job is now allowed or is such a notify.
                // Example: one empty notify and one denied job gives a flipped first job, but All
                // fails on the denied one and the status is kept.
                foreach (JobAuthorization ja in ajs.jobAuthorizationList)
                {
                    if (ja.policyAllowance == "notify" && ja.policyActions.Count == 0)
                    {
                        ja.policyAllowance = "allowed";
                        ja.policyMessage = "";
                        if (ajs.jobAuthorizationList.All(job => job.policyAllowance == "allowed" || (job.policyAllowance == "notify" && job.policyActions.Count == 0)))
                            ajs.jobAuthorizationStatus = "success";
                    }
                }

                // When the caller passes 1, every non-denied job is allowed and PolicyWarning is
                // cleared so the debit below can run. The status is success unless any job is
                // denied, in which case it stays policyIssues even if later entries are allowed.
                if (reviewedPolicies == 1)
                {
                    pp.PolicyWarning = false;
                    ajs.jobAuthorizationStatus = "success";
                    foreach (JobAuthorization ja in ajs.jobAuthorizationList)
                    {
                        if (ja.policyAllowance != "denied")
                        {
                            ja.policyAllowance = "allowed";
                        }
                        else
                        {
                            ajs.jobAuthorizationStatus = "policyIssues";
                        }
                    }
                }

                // PolicyDeny is not cleared by the review step, so a denied policy still skips the
                // debit; a DebitJob result of -1 overrides any earlier status with quotasExceeded.
                if (pp.PolicyDeny == false && pp.PolicyWarning == false)
                {
                    PrinterDevice printerOrigin = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDevice>().RetrieveBySerialNumber(deviceSerialNumber);
                    if (qm.DebitJob(aji, printerOrigin, ajs.jobAuthorizationList) == -1)
                    {
                        ajs.jobAuthorizationStatus = "quotasExceeded";
                    }
                }

                // Balances are returned whether or not a debit happened.
                ajs.corporateActualQuota = qm.GetCorporativeBalance();

                // The private balance is only read when the BillingPrivateEnabled parameter equals
                // "1"; otherwise a page-unit balance marked disabled is sent.
                if (IsBillingPrivateEnabled())
                {
                    ajs.privateActualQuota = qm.GetPrivateBalance();
                }
                else
                {
                    ajs.privateActualQuota = new NewBalance("page") { enabled = false };
                }

                return JsonConvert.SerializeObject(ajs);
            }
            catch (HostCommunicationException hce)
            {
                // Host communication errors keep their own description and id.
                AccessError ae = new AccessError() { errorDescription = hce.ErrorDescription, errorId = hce.Erroid };
                return JsonConvert.SerializeObject(ae);
            }
            catch (Exception e)
            {
                // Any other exception is reported with its message and the fixed id 1100000.
                AccessError ae = new AccessError() { errorDescription = e.Message, errorId = 1100000 };
                return JsonConvert.SerializeObject(ae);
            }
        }

        /// <summary>
        /// Produces a serialized AccessAuthorizations holding fax and scanner permissions, four
        /// copy limits and the corporate and private balances, using the same credential and device
        /// preamble as the job path.
        /// </summary>
        public string GetAuthorizations(string deviceSerialNumber, string userCredential, string targetBilling, int accountID)
        {
            try
            {
                AccessUserCredential auc = JsonConvert.DeserializeObject<AccessUserCredential>(userCredential);
                AccessAuthorizations aat = new AccessAuthorizations();

                if(auc.encryptSerialization)
                {
                    auc.logon = CryptoRijndaelManagedHelper.Decrypt(auc.logon);
                    auc.domainName = CryptoRijndaelManagedHelper.Decrypt(auc.domainName);
                }
                
                auc.logon = auc.logon.Trim();
                var userDomainRulesService = IoC.GetInstance().Get<IUserDomainRulesService>();
                auc.domainName = userDomainRulesService.GetRuleDomainName(auc.domainName);

                QuotasManager qm = new QuotasManager(auc);
                PrinterModel printerData = null;

                try
                {
                    printerData = JsonHelper.Deserialize<PrinterModel>(deviceSerialNumber);
                }
                catch
                {
                    printerData = null;
                }

                if (printerData != null)
                {
                    deviceSerialNumber = printerData.SerialNumber;

                    var IPrintersService = IoC.GetInstance().Get<IPrintersService>();
                    var printer = IPrintersService.GetPrinter(printerData.SerialNumber, printerData.MacAddress, printerData.AddressName);

                    qm.Printer = printer;
                }

                PoliciesManager pm = new PoliciesManager();
                pm.LoadPolicyList(deviceSerialNumber, auc);

                // Validate must run before the getters below, which read what it computed from the
                // policies for this billing target.
                JobValidator jv = new JobValidator(targetBilling, pm.PolicyList, 2, 1);
                jv.Validate();

                // The single message variable is passed by ref to all four checks. A check that
                // hits has its message run through ProcessMessage with the credential; the flags
                // stay false (copy stays true) when nothing hits.
                string message = "";
                bool copyAllowed = true;
                bool duplexLimit = false;
                bool colorLimit = false;
                bool monoLimit = false;

                MessageProcessor mp = new MessageProcessor();

                aat.allowFaxSend = jv.GetAllowFaxSend();
                aat.allowScanner = jv.GetAllowScanner();

                if (jv.GetDuplexLimit(ref message))
                {
                    duplexLimit = true;
                    aat.copyAuthorizations.copyAuthorization.duplexLimit.message = mp.ProcessMessage(message, auc);
                }
                if (jv.GetColorLimit(ref message))
                {
                    colorLimit = true;
                    aat.copyAuthorizations.copyAuthorization.colorLimit.message = mp.ProcessMessage(message, auc);
                }
                if (jv.GetMonoLimit(ref message))
                {
                    monoLimit = true;
                    aat.copyAuthorizations.copyAuthorization.monoLimit.message = mp.ProcessMessage(message, auc);
                }
                if (jv.GetAllowedCopy(ref message) == false)
                {
                    copyAllowed = false;
                    aat.copyAuthorizations.copyAuthorization.allowed.message = mp.ProcessMessage(message, auc);
                }

                // The values are sent as bool.ToString(), so the strings are "True" or "False".
                aat.copyAuthorizations.copyAuthorization.allowed.value = copyAllowed.ToString();
                aat.copyAuthorizations.copyAuthorization.duplexLimit.value = duplexLimit.ToString();
                aat.copyAuthorizations.copyAuthorization.colorLimit.value = colorLimit.ToString();
                aat.copyAuthorizations.copyAuthorization.monoLimit.value = monoLimit.ToString();

                // With shared quotas, the corporate balance is computed per account by
                // SharedQuotaHelper and forced enabled, and the private balance is a blocked page
                // balance.
                if (CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>().Retrieve().SharedQuotas)
                {
                    var sqh = new SharedQuotaHelper();
                    var qi = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>().Retrieve();

                    aat.quotas.corporateActualQuota = sqh.GetAccoutQuota(auc.logon, auc.domainName, accountID, qi);
                    aat.quotas.corporateActualQuota.enabled = true;
                    aat.quotas.privateActualQuota = new NewBalance("page") { block = true };
                }
                else
                {
                    // Without shared quotas, the balances follow the same rule as the job path,
                    // including the BillingPrivateEnabled check.
                    aat.quotas.corporateActualQuota = qm.GetCorporativeBalance();

                    if (IsBillingPrivateEnabled())
                    {

                        aat.quotas.privateActualQuota = qm.GetPrivateBalance();

                    }
                    else
                    {
                        aat.quotas.privateActualQuota = new NewBalance("page") { enabled = false };
                    }
                }

                return JsonConvert.SerializeObject(aat);
            }
            catch (HostCommunicationException hce)
            {
                AccessError ae = new AccessError() { errorDescription = hce.ErrorDescription, errorId = hce.Erroid };
                return JsonConvert.SerializeObject(ae);
            }
            catch (Exception e)
            {
                AccessError ae = new AccessError() { errorDescription = e.Message, errorId = 1100000 };
                return JsonConvert.SerializeObject(ae);
            }
        }

        /// <summary>
        /// Reverses the quota debit of a cancelled job, using only the first job in the list and
        /// the numeric transaction id. Which route applies depends on the quota object type,
        /// whether a local debit record exists and whether quotas are shared.
        /// </summary>
        public string CancelJob(string deviceSerialNumber, string quotaTransaction, string jobs)
        {
            try
            {
                AccessJobInfo aji = JsonConvert.DeserializeObject<AccessJobInfo>(jobs);
                Job j = aji.jobs.ElementAt(0);
                // Convert.ToInt64 throws on a non-numeric id, which is returned as an AccessError.
                long qtID = Convert.ToInt64(quotaTransaction);

                RepositorioAdoQuotaDebits rqd = new RepositorioAdoQuotaDebits();

                QuotaDebits qd = rqd.Retrieve(qtID);

                var qInfo = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>().Retrieve();

                // Without quota info the type stays 0, which matches none of the cases below.
                int quotaType = 0;

                if (qInfo != null)
                {
                    quotaType = qInfo.QuotasType;
                }

                // Printer quotas hand the whole job's pages and cost to the transaction service; a
                // type outside 1 to 3 throws InvalidEnumArgumentException, caught below and
                // returned as an error.
                if (qInfo != null && qInfo.QuotaObjectType == QuotaObjectTypes.Printers)
                {
                    var srv = IoC.GetInstance().Get<IQuotaTransactionService>();
                    var debit = new DebitJob()
                    {
                        ColorPages = j.colorPages,
                        MonoPages = j.monoPages,
                        CurrencyValue = j.jobCost
                    };

                    QuotaBalanceUnitType quotasType;

                    switch (quotaType)
                    {
                        case 1 /* total pages */:
                            {
                                quotasType = QuotaBalanceUnitType.TotalPages;
                                break;
                            }
                        case 2 /* mono and color pages */:
                            {
                                quotasType = QuotaBalanceUnitType.Color;
                                break;
                            }
                        case 3 /* currency */:
                            {
                                quotasType = QuotaBalanceUnitType.Currency;
                                break;
                            }
                        default:
                            {
                                throw new System.ComponentModel.InvalidEnumArgumentException("QuotaBalanceUnitType", quotaType, typeof(QuotaBalanceUnitType));
                            }
                    }

                    srv.CancelDebit(qtID, debit, quotasType);

                    return "";
                }
                else if (qd == null)
                {
                    if (qInfo != null && qInfo.SharedQuotas)
                    {
                        var sqh = new SharedQuotaHelper();
                        var pages = j.monoPages + j.colorPages;
                        JobCostCalculator calc = new JobCostCalculator();
                        var jobCost = calc.Calculate(j, deviceSerialNumber);
                        sqh.UpdateDebit(qtID, pages, j.colorPages, j.monoPages, jobCost);
                    }
                    else
                    {
                        string enterpriseKey = "";

                        // The enterprise key depends on the server type; a hybrid server sends it
                        // only when its 360 flag is set, and a local server sends an empty key.
                        switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
                        {
                            case ServerSettings.ServerType.Cloud:
                                enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                                break;
                            case ServerSettings.ServerType.Hybrid:
                                enterpriseKey = (JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360) ? JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                                break;
                            case ServerSettings.ServerType.Local:
                                enterpriseKey = string.Empty;
                                break;
                        }

                        // The zero debit has one field for type 1 or 3 and two zero fields joined
                        // by '¬' for type 2; any other type keeps "0".
                        string debitValues = "0";

                        switch (quotaType)
                        {
                            case 1 /* total pages */:
                                debitValues = "0";
                                break;
                            case 2 /* mono and color pages */:
                                debitValues = "0¬0";
                                break;
                            case 3 /* currency */:
                                debitValues = "0";
                                break;
                        }

                        var data = new SyncQuotas().ChangeDebitValue(enterpriseKey, quotaType, qtID, debitValues);

                        ChangeDebitValueJsonHelper cdvjh = new ChangeDebitValueJsonHelper();

                        // The reply is parsed into per-user balances, and each existing synced
                        // balance row (corporate or not) is overwritten with the returned values;
                        // rows that are not found are skipped.
                        BalancesValues bVal = (BalancesValues)cdvjh.Parse((string)data, quotaType);

                        foreach (BalancesList bl in bVal.BalancesList)
                        {
                            RepositorioAdoSyncBalancesValues rsbv = new RepositorioAdoSyncBalancesValues();
                            SyncBalancesValues sbv = rsbv.RetrieveByUser(bVal.UserID, bl.IsCorporative);

                            if (sbv != null)
                            {
                                switch (quotaType)
                                {
                                    case 1 /* total pages */:
                                        sbv.PagesMono = bl.PagesMono;
                                        break;
                                    case 2 /* mono and color pages */:
                                        sbv.PagesMono = bl.PagesMono;
                                        sbv.PagesColor = bl.PagesColor;
                                        break;
                                    case 3 /* currency */:
                                        // The currency balance is parsed with the invariant
                                        // culture so a dot decimal separator is read the same on
                                        // every host.
                                        sbv.Value = Convert.ToDecimal(bl.BalanceValue, System.Globalization.CultureInfo.InvariantCulture);
                                        break;
                                }

                                rsbv.Update(sbv);
                            }

                        }

                    }

                    return "";
                }

                // These keep the originally debited amounts before the job's page counts are
                // overwritten below.
                int tempMonoPages = qd.PagesMono;
                int tempColorPages = qd.PagesColor;
                decimal tempValue = qd.Value;

                // The job now holds debited minus reported pages. Example: a debit of 10 mono with
                // a job reporting 4 mono gives 6.
                int rollbackPagesMono = qd.PagesMono - j.monoPages;
                int rollbackPagesColor = qd.PagesColor - j.colorPages;
                j.monoPages = rollbackPagesMono;
                j.colorPages = rollbackPagesColor;

                // For currency with pages left over, the refund is the cost of that difference on
                // the original device; otherwise the full stored value is refunded. Page modes
                // always refund the full original counts. Example: type 1 with 10 mono and 2 color
                // adds 12 to PagesMono.
                if (quotaType == 3 /* currency */ && (j.monoPages + j.colorPages) > 0)
                {
                    PrinterDevice printerOrigin = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDevice>().Retrieve(qd.PrintDeviceId);
                    JobCostCalculator calc = new JobCostCalculator();
                    tempValue = calc.Calculate(j, printerOrigin);
                }

                // The debit record says whether the balance lives in the synced or unsynced table,
                // keyed by ObjectID; a missing row skips the refund, but the record is still
                // removed.
                if (qd.IsSyncQuotaDebit)
                {
                    RepositorioAdoSyncBalancesValues rsbv = new RepositorioAdoSyncBalancesValues();
                    SyncBalancesValues sbv = rsbv.Retrieve(qd.ObjectID);

                    if (sbv != null)
                    {
                        switch (quotaType)
                        {
                            case 1 /* total pages */: sbv.PagesMono += tempMonoPages + tempColorPages;
                                break;
                            case 2 /* mono and color pages */:
                                sbv.PagesMono += tempMonoPages;
                                sbv.PagesColor += tempColorPages;
                                break;
                            case 3 /* currency */: sbv.Value += tempValue;
                                break;
                        }

                        rsbv.Update(sbv);
                    }
                }
                else
                {
                    RepositorioAdoUnsyncBalancesValues rubv = new RepositorioAdoUnsyncBalancesValues();
                    UnsyncBalancesValues ubv = rubv.Retrieve(qd.ObjectID);

                    if (ubv != null)
                    {
                        switch (quotaType)
                        {
                            case 1 /* total pages */: ubv.PagesMono += tempMonoPages + tempColorPages;
                                break;
                            case 2 /* mono and color pages */:
                                ubv.PagesMono += tempMonoPages;
                                ubv.PagesColor += tempColorPages;
                                break;
                            case 3 /* currency */: ubv.Value += tempValue;
                                break;
                        }

                        rubv.Update(ubv);
                    }
                }

                // Once removed, a later cancel with the same id finds no record and takes the qd
                // == null route instead.
                rqd.RemoveID(qd);

                return "";
            }
            catch (Exception e)
            {
                AccessError ae = new AccessError() { errorDescription = e.Message, errorId = 1100000 };
                return JsonConvert.SerializeObject(ae);
            }
        }

        /// <summary>
        /// True only when the stored BillingPrivateEnabled value is exactly the string "1".
        /// </summary>
        private bool IsBillingPrivateEnabled()
        {
            return (CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyParameter>().RetrieveByName("BillingPrivateEnabled").PolicyParameterValue.Equals("1"));
        }
    }
}
