/*
 * Builds the per-session settings for a user at a device and keeps them in the properties of
 * SessionManager, with Process as the only entry point that fills them. Process works in a fixed
 * order: it reads the account sync id, fills identity from a JSON user list or from a User object,
 * and sets the storage quota and policy flags. It then collects the allowed account ids, reads the
 * prepaid-card quota info, and maps the policy parameters onto the display strings and flags.
 * HasDefaultEmail, GetDefaultEmail and VerifyDeviceCosts are helpers called from Process. Process
 * only appends to AllowedAccounts and only raises the policy flags, so values from an earlier call
 * on the same instance remain.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    /// <summary>
    /// Settings holder filled by Process; each flag or number not set by a record or parameter
    /// keeps its default of false or 0, and the display strings keep the empty string from the
    /// constructor.
    /// </summary>
    public class SessionManager
    {
        /// <summary>
        /// Identity filled by Process, either from the matching entry of the JSON user list or from
        /// the User passed in.
        /// </summary>
        public UserInfo UserInfo { get; set; }
        /// <summary>
        /// Show the Costs in MFD.
        /// </summary>
        public bool ShowMFDCosts { get; set; }
        /// <summary>
        /// Show the Denied Jobs message in MFD.
        /// </summary>
        public bool ShowMFDDenyAlerts { get; set; }
        /// <summary>
        /// Show the Quota in MFD.
        /// </summary>
        public bool ShowMFDQuota { get; set; }
        /// <summary>
        /// Show the Billing Private Account
        /// </summary>
        public bool BillingPrivateEnable { get; set; }
        /// <summary>
        /// Show the "None" Account as one possibility
        /// </summary>
        public bool IsCostAccountsSelectable { get; set; }
        /// <summary>
        /// Enable an "unselected" account. 
        /// The user can select no one Account.
        /// </summary>
        public bool AllowedEmptyAccount { get; set; }
        /// <summary>
        /// List of all allowed Accounts for User.
        /// </summary>
        public List<int> AllowedAccounts { get; set; }
        /// <summary>
        /// Enable the add of Prepaid Corporate card.
        /// </summary>
        public bool AllowAddPrepaidCard { get; set; }
        /// <summary>
        /// Identify if the quota is a prepaid Corporate quota.
        /// </summary>
        public bool IsCorporativePrepaidCard { get; set; }
        /// <summary>
        /// Id de controle se a ultima alteração das contas.
        /// </summary>
        public int LastAccountSyncId { get; set; }
        /// <summary>
        /// Carries enabled and allowedTotalBytes; Process forces allowedTotalBytes to 0 whenever
        /// enabled is false.
        /// </summary>
        public ReleaseStorageQuota ReleaseStorageQuota { get; set; }
        /// <summary>
        /// Raised to true when any enabled policy examined by Process has JobTypeID 1; never reset
        /// to false by this class.
        /// </summary>
        public bool HasPrintPolicies { get; set; }
        /// <summary>
        /// Raised to true when any enabled policy examined by Process has JobTypeID 2, 3, 4 or 5.
        /// </summary>
        public bool HasMFDPolicies { get; set; }
        /// <summary>
        /// Read from the "DecimalPlaces" parameter with Convert.ToInt32, which throws
        /// FormatException on a non-numeric value.
        /// </summary>
        public int DecimalPlaces { get; set; }
        /// <summary>
        /// These three strings are replaced only when the matching parameter exists, otherwise they
        /// stay empty.
        /// </summary>
        public string BillingTargetDisplay { get; set; }
        public string AccountDisplay { get; set; }
        public string CorporateDisplay { get; set; }
        /// <summary>
        /// Read from the "PrinterSessionTimeout" parameter; stays 0 when that parameter is absent.
        /// </summary>
        public int TimeOut { get; set; }

        /// <summary>
        /// Gives Process non-null objects to write into, so it can add account ids and set quota
        /// fields without creating them first.
        /// </summary>
        public SessionManager()
        {
            UserInfo = new UserInfo();
            AllowedAccounts = new List<int>();
            ReleaseStorageQuota = new ReleaseStorageQuota();
            BillingTargetDisplay = "";
            AccountDisplay = "";
            CorporateDisplay = "";
        }

        /// <summary>
        /// Reads the "HasDefaultEmail" parameter; a missing record gives false, and
        /// Convert.ToBoolean on a string accepts only "True" or "False" in any case, so a value
        /// such as "1" throws FormatException.
        /// </summary>
        protected bool HasDefaultEmail()
        {
            var objRepositorio = new RepositorioAdoParameters();
            var objParameter = objRepositorio.Retrieve("HasDefaultEmail");

            if (objParameter == null)
            {
                return false;
            }
            else
            {
                return Convert.ToBoolean(objParameter.Value);
            }
        }
        /// <summary>
        /// Returns the "DefaultEmail" parameter value, or an empty string when no record exists.
        /// </summary>
        protected string GetDefaultEmail()
        {
            var objRepositorio = new RepositorioAdoParameters();
            var objParameter = objRepositorio.Retrieve("DefaultEmail");

            if (objParameter == null)
            {
                return string.Empty;
            }
            else
            {
                return objParameter.Value;
            }
        }


        /// <summary>
        /// Runs the whole session load; objUser may be null, in which case identity comes from the
        /// credential and the user list, and userId and domainId stay 0 for the account lookups
        /// further down.
        /// </summary>
        public void Process(string requestDomainName, 
                            AccessUserCredential objAccessUserCredential,
                            PrinterDevice objPrinterDevice,
                            User objUser)
        {
            // The "CacheCostAccounts" control value becomes LastAccountSyncId, or 0 when that
            // control record is missing.
            var controlUpdateRepo = CacheRepositoryIoC.GetInstance().Get<IRepositorioControlUpdate>();
            var objControlUpdate = controlUpdateRepo.RetrieveByControlIdName("CacheCostAccounts");
            int id = 0;

            if (objControlUpdate != null)
            {
                id = objControlUpdate.Value;
            }
            LastAccountSyncId = id;

            UsersManager objUsers = new UsersManager();
            var userId = 0;
            var domainId = 0;
            // Returns JSON text or null; null skips the user-list enrichment and leaves the
            // UserInfo properties untouched.
            string str = objUsers.GetUsers(requestDomainName + ";", objAccessUserCredential.logon);

            if (str != null)
            {
                AccessUsers objUsersInf = JsonConvert.DeserializeObject<AccessUsers>(str);
                // Only the first entry whose logon matches case-insensitively is used, because the
                // loop breaks after copying it.
                foreach (RootUser u in objUsersInf.userList)
                {
                    if (string.Equals(u.logon, objAccessUserCredential.logon, StringComparison.InvariantCultureIgnoreCase))
                    {
                        UserInfo.properties.fullName = u.fullName;
                        // A null ScanDirectory is stored as an empty string.
                        UserInfo.properties.ScanDirectory = u.ScanDirectory == null ? string.Empty : u.ScanDirectory;
                        // With a default email configured, email holds the default address while
                        // ownEmail keeps the user's own address; without it, both get the user's
                        // address.
                        if (HasDefaultEmail())
                        {
                            UserInfo.properties.email = GetDefaultEmail();
                            UserInfo.properties.ownEmail = u.email;
                        }
                        else
                        {
                            UserInfo.properties.email = u.email;
                            UserInfo.properties.ownEmail = u.email;
                        }
                        break;
                    }
                }
            }

            //Storage Quota
            if (objUser == null)
            {
                // With no User record, domain and logon come straight from the credential and
                // overwrite nothing else in UserInfo.
                UserInfo.domain = objAccessUserCredential.domainName;
                UserInfo.logon = objAccessUserCredential.logon;
                var releaseStorageRepo = CacheRepositoryIoC.GetInstance().Get<IRepositorioReleaseStorageQuota>();
                // The record stored under user id -1 serves as the shared quota, the same one used
                // below when a User has no quota of its own.
                var storageQuota = releaseStorageRepo.RetrieveByUserId(-1);
                if (storageQuota != null)
                {
                    ReleaseStorageQuota.enabled = storageQuota.Enable;
                    // Example: Enable false and QuotaAllowed 500 give allowedTotalBytes 0; Enable
                    // true gives 500.
                    ReleaseStorageQuota.allowedTotalBytes = ReleaseStorageQuota.enabled ? storageQuota.QuotaAllowed : 0;
                }

                PoliciesManager objPoliciesMgmt = new PoliciesManager();
                string serialNumber = "";
                // With a device, only the policies PoliciesManager loads for its serial number and
                // the credential are examined; without one, every policy in the repository is.
                if (objPrinterDevice != null)
                {
                    serialNumber = objPrinterDevice.SerialNumber;
                    objPoliciesMgmt.LoadPolicyList(serialNumber, objAccessUserCredential);

                    foreach (PoliciesManager.PolicyData objPolicyData in objPoliciesMgmt.PolicyList)
                    {
                        if (objPolicyData.ObjPolicy.Enabled)
                        {
                            switch (objPolicyData.ObjPolicy.JobTypeID)
                            {
                                case 1:
                                    HasPrintPolicies = true;
                                    // continue leaves the switch and moves on to the next policy;
                                    // any other JobTypeID also falls through to the next policy
                                    // without touching either flag.
                                    continue;
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                    HasMFDPolicies = true;
                                    continue;
                            }
                        }
                    }
                }
                else
                {
                    // In this branch all policies are scanned without checking the repository's
                    // PoliciesEnabled setting, unlike the User branch below.
                    foreach (var p in CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicy>().RetrieveAll())
                    {
                        if (p.Enabled)
                        {
                            switch (p.JobTypeID)
                            {
                                case 1:
                                    HasPrintPolicies = true;
                                    continue;
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                    HasMFDPolicies = true;
                                    continue;
                            }
                        }
                    }
                }
            }
            else
            {
                // These ids feed the user-specific and domain account lookups after both branches.
                userId = objUser.UserID;
                domainId = objUser.Domain.DomainID;

                // The user's own quota takes precedence, and the -1 record is only consulted when
                // the user has none.
                if (objUser.ReleaseStorageQuota != null)
                {
                    ReleaseStorageQuota.enabled = objUser.ReleaseStorageQuota.Enable;
                    ReleaseStorageQuota.allowedTotalBytes = ReleaseStorageQuota.enabled ? objUser.ReleaseStorageQuota.QuotaAllowed : 0;
                }
                else
                {
                    var releaseStorageRepo = CacheRepositoryIoC.GetInstance().Get<IRepositorioReleaseStorageQuota>();
                    var storageQuota = releaseStorageRepo.RetrieveByUserId(-1);
                    if (storageQuota != null)
                    {
                        ReleaseStorageQuota.enabled = storageQuota.Enable;
                        ReleaseStorageQuota.allowedTotalBytes = ReleaseStorageQuota.enabled ? storageQuota.QuotaAllowed : 0;
                    }
                }

                // The token is cleared, and domain, logon and full name are taken from the User
                // record.
                UserInfo.authenticateToken = "";
                UserInfo.domain = objUser.Domain.Name;
                UserInfo.logon = objUser.LogonName;
                UserInfo.properties.email = objUser.Email;
                UserInfo.properties.fullName = objUser.FullName;
                if (HasDefaultEmail())
                {
                    UserInfo.properties.email = GetDefaultEmail();
                    UserInfo.properties.ownEmail = objUser.Email;
                }
                else
                {
                    UserInfo.properties.email = objUser.Email;
                    UserInfo.properties.ownEmail = objUser.Email;
                }

                PoliciesManager objPoliciesMgmt = new PoliciesManager();
                string serialNumber = "";
                if (objPrinterDevice != null)
                {
                    serialNumber = objPrinterDevice.SerialNumber;
                    objPoliciesMgmt.LoadPolicyList(serialNumber, objAccessUserCredential);

                    foreach (PoliciesManager.PolicyData objPolicyData in objPoliciesMgmt.PolicyList)
                    {
                        if (objPolicyData.ObjPolicy.Enabled)
                        {
                            switch (objPolicyData.ObjPolicy.JobTypeID)
                            {
                                case 1:
                                    HasPrintPolicies = true;
                                    continue;
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                    HasMFDPolicies = true;
                                    continue;
                            }
                        }
                    }
                }
                else
                {
                    IRepositorioPolicy policyRepo = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicy>();
                    // When PoliciesEnabled is false, no policy is scanned and both policy flags
                    // keep their current values.
                    if (policyRepo.PoliciesEnabled)
                    {
                        foreach (var p in policyRepo.RetrieveAll())
                        {
                            if (p.Enabled)
                            {
                                switch (p.JobTypeID)
                                {
                                    case 1:
                                        HasPrintPolicies = true;
                                        continue;
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                        HasMFDPolicies = true;
                                        continue;
                                }
                            }
                        }
                    }
                }
            }

            IRepositorioUsersPermissionAccounts repositorioUserPermAcc = CacheRepositoryIoC.GetInstance().Get<IRepositorioUsersPermissionAccounts>();
            // Ids from the user, all-users and domain permission lists are merged without removing
            // duplicates and then sorted ascending; e.g. user [5,2], all [2], domain [9] give
            // [2,2,5,9].
            List<UserPermissionAccount> objUserAccAllowed = repositorioUserPermAcc.RetrieveByUserIdAndDomaindId(userId, domainId);
            List<UserPermissionAccount> objAllUsersAccountsAllowed = repositorioUserPermAcc.RetrieveAllowedToAll();
            List<UserPermissionAccount> objDomainUsersAccountsAllowed = repositorioUserPermAcc.RetrieveAllowedToDomain(domainId);

            objUserAccAllowed.ForEach(m => AllowedAccounts.Add(m.AccountID));
            objAllUsersAccountsAllowed.ForEach(m => AllowedAccounts.Add(m.AccountID));
            objDomainUsersAccountsAllowed.ForEach(m => AllowedAccounts.Add(m.AccountID));
            AllowedAccounts.Sort();

            IRepositorioQuotaInfo objRepositorioQuotaInfo = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>();
            // A null result leaves both prepaid-card flags false.
            QuotaInfo quotaInfo = objRepositorioQuotaInfo.Retrieve();
            if (quotaInfo != null)
            {
                AllowAddPrepaidCard = quotaInfo.AllowAddPrepaidCard;
                IsCorporativePrepaidCard = quotaInfo.IsCorporativePrepaidCard;
            }

            IRepositorioPolicyParameter objRepositorioPolicyParameter = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyParameter>();
            var parametersMap = new Dictionary<string, string>();
            // Where runs lazily while the loop adds entries, so ContainsKey sees names already
            // added; the first value for a name wins and later duplicates are skipped instead of
            // making Add throw. E.g. ("DisplayName","A") then ("DisplayName","B") keeps "A".
            foreach (PolicyParameter item in objRepositorioPolicyParameter.RetrieveAll().Where(m => !parametersMap.ContainsKey(m.PolicyParameterName)))
            {
                parametersMap.Add(item.PolicyParameterName, item.PolicyParameterValue);
            }
            if (parametersMap.ContainsKey("BillingCorporativeDisplayName"))
            {
                CorporateDisplay = parametersMap["BillingCorporativeDisplayName"];
            }
            if (parametersMap.ContainsKey("BillingTargetDisplayName"))
            {
                BillingTargetDisplay = parametersMap["BillingTargetDisplayName"];
            }
            if (parametersMap.ContainsKey("DisplayName"))
            {
                AccountDisplay = parametersMap["DisplayName"];
            }
            
            if (parametersMap.ContainsKey("ShowCosts"))
            {
                // Each boolean parameter counts as true only when it equals "1" exactly, so "true"
                // or " 1" yields false.
                ShowMFDCosts = parametersMap["ShowCosts"].Equals("1");
                if (ShowMFDCosts)
                {
                    // Costs are shown only if the parameter allows it and VerifyDeviceCosts finds
                    // cost records for the device's group or the default group.
                    ShowMFDCosts = VerifyDeviceCosts(objPrinterDevice);
                }
            }
            if (parametersMap.ContainsKey("ShowMFDDenyAlerts"))
            {
                ShowMFDDenyAlerts = parametersMap["ShowMFDDenyAlerts"].Equals("1");
            }
            if (parametersMap.ContainsKey("ShowMFDQuotas"))
            {
                ShowMFDQuota = parametersMap["ShowMFDQuotas"].Equals("1");
            }
            if (parametersMap.ContainsKey("BillingPrivateEnabled"))
            {
                BillingPrivateEnable = parametersMap["BillingPrivateEnabled"].Equals("1");
            }
            if (parametersMap.ContainsKey("IsCostAccountsSelectable"))
            {
                IsCostAccountsSelectable = parametersMap["IsCostAccountsSelectable"].Equals("1");
            }
            if (parametersMap.ContainsKey("AllowedEmpty"))
            {
                AllowedEmptyAccount = parametersMap["AllowedEmpty"].Equals("1");
            }
            if (parametersMap.ContainsKey("DecimalPlaces"))
            {
                // Convert.ToInt32 returns 0 for a null string and throws FormatException or
                // OverflowException for text that is not a valid Int32.
                DecimalPlaces = Convert.ToInt32(parametersMap["DecimalPlaces"]);
            }
            if (parametersMap.ContainsKey("PrinterSessionTimeout"))
            {
                TimeOut = Convert.ToInt32(parametersMap["PrinterSessionTimeout"]);
            }

        }

        /// <summary>
        /// Returns true when cost records exist for the device's group, otherwise it checks the
        /// default group; a null device or a device without a group goes straight to the
        /// default-group check.
        /// </summary>
        private bool VerifyDeviceCosts(PrinterDevice objPrinterDevice)
        {
            IRepositorioCosts repositorioCosts = CacheRepositoryIoC.GetInstance().Get<IRepositorioCosts>();
            //Printer shows Device Costs
            if (objPrinterDevice != null && objPrinterDevice.PrinterDeviceGroup != null && repositorioCosts.RetrieveByGroupId(objPrinterDevice.PrinterDeviceGroup.PrinterDeviceGroupID).Count > 0)
            {
                return true;
            }

            // Reached when the device, its group, or that group's cost list gives no costs, and
            // false results if there is no default group.
            IRepositorioPrinterDeviceGroup repositorioPrinterDeviceGroup = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDeviceGroup>();
            PrinterDeviceGroup printerDefaultGroup = repositorioPrinterDeviceGroup.RetrieveDefault();
            //Printer doesn't show Device Costs, Default devices shows costs
            return printerDefaultGroup != null && repositorioCosts.RetrieveByGroupId(printerDefaultGroup.PrinterDeviceGroupID).Count > 0;
        }
    }
}
