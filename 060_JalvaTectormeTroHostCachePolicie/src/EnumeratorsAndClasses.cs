/*
 * Defines the JSON objects exchanged for access authentication, authorizations, card data, errors,
 * job lists and per-job authorization results, plus a lookup from a document title to a print
 * application id. Most constructors fill in fixed objectName, version and result values, create
 * every nested object and set strings to empty, so a freshly built object has no null members
 * except those without defaults. The session result also reads static server settings to pick its
 * enterpriseName. AppManager loads the print application list once when constructed, and
 * GetApplicationId then scans it in order and returns the first application whose rule matches.
 */
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    /// <summary>
    /// Authentication result stored for the session; the constructor below sets its header,
    /// defaults and enterprise name.
    /// </summary>
    public class AccessAuthenticateResultToSession
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public bool encryptSerialization { get; set; }

        [JsonProperty("userInfo")]
        public UserInfo userInfo { get; set; }
        public bool showMFDCosts { get; set; }
        public bool showMFDDenyAlerts { get; set; }
        public bool showMFDQuota { get; set; }
        public bool billingPrivateEnable { get; set; }
        public bool billingAccountEnable { get; set; }
        public bool allowedEmptyAccount { get; set; }
        /// <summary>
        /// Starts as an empty list, not null.
        /// </summary>
        public List<int> allowedAccounts { get; set; }
        public bool allowAddPrepaidCard { get; set; }
        public bool isCorporativePrepaidCard { get; set; }
        public int lastAccountSyncId { get; set; }
        public string enterpriseName { get; set; }

        [JsonProperty("releaseStorageQuota")]
        public ReleaseStorageQuota releaseStorageQuota { get; set; }
        public bool hasPrintPolicies { get; set; }
        public bool hasMFDPolicies { get; set; }
        public int decimalPlaces { get; set; }
        public string billingTargetDisplay { get; set; }
        public string accountDisplay { get; set; }
        public string corporateDisplay { get; set; }
        public int timeOut { get; set; }

        [JsonProperty("corporateActualQuota")]
        public NewBalance corporateActualQuota { get; set; }

        [JsonProperty("privateActualQuota")]
        public NewBalance privateActualQuota { get; set; }

        /// <summary>
        /// Both balances are created with the "page" unit. The three display strings start empty,
        /// and enterpriseName depends on Settings.ServerType.
        /// </summary>
        public AccessAuthenticateResultToSession()
        {
            objectName = "Access_AuthenticateResultToSession";
            version = "1.0.0";
            result = "success";
            encryptSerialization = false;
            userInfo = new UserInfo();
            releaseStorageQuota = new ReleaseStorageQuota();
            corporateActualQuota = new NewBalance("page");
            privateActualQuota = new NewBalance("page");
            allowedAccounts = new List<int>();
            billingTargetDisplay = "";
            accountDisplay = "";
            corporateDisplay = "";

            // Local leaves the name empty. Cloud uses the cloud enterprise name. Hybrid uses the
            // 360 name only when IsUseEnterpriseKeyFor360 is true, otherwise empty. There is no
            // default case, so any other ServerType value leaves enterpriseName null.
            switch (Settings.ServerType)
            {
                case ServerSettings.ServerType.Local:
                    enterpriseName = string.Empty;
                    break;

                case ServerSettings.ServerType.Cloud:
                    enterpriseName = ServerSettings.CloudTormetro.EnterpriseNameCloud;
                    break;

                case ServerSettings.ServerType.Hybrid:
                    enterpriseName = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseName360 : string.Empty;
                    break;
            }
        }
    }

    /// <summary>
    /// No constructor, so enabled is false and allowedTotalBytes is 0 unless set.
    /// </summary>
    public class ReleaseStorageQuota
    {
        public bool enabled { get; set; }
        public long allowedTotalBytes { get; set; }
    }

    /// <summary>
    /// Every member is initialized, so a new instance serializes with empty strings and an empty
    /// properties object rather than nulls.
    /// </summary>
    public class UserInfo
    {
        [JsonProperty("properties")]
        public UserProperties properties { get; set; }
        public string logon { get; set; }
        public string domain { get; set; }
        public string authenticateToken { get; set; }

        public UserInfo()
        {
            properties = new UserProperties();
            logon = "";
            domain = "";
            authenticateToken = "";
        }
    }

    public class UserProperties
    {
        public string fullName { get; set; }
        public string email { get; set; }
        public string ownEmail { get; set; }
        /// <summary>
        /// Declared with a capital letter, unlike its siblings, and the JSON key follows the
        /// declared casing unless the serializer settings change it.
        /// </summary>
        public string ScanDirectory { get; set; }

        public UserProperties()
        {
            fullName = "";
            email = "";
            ownEmail = "";
            ScanDirectory = "";
        }
    }

    /// <summary>
    /// Fax and scanner start as allowed; copy rules and quotas start as empty defaults.
    /// </summary>
    public class AccessAuthorizations
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public bool allowFaxSend { get; set; }
        public bool allowScanner { get; set; }

        [JsonProperty("copyAuthorizations")]
        public CopyAuthorizations copyAuthorizations { get; set; }

        [JsonProperty("quotas")]
        public Quotas quotas { get; set; }
        public AccessAuthorizations()
        {
            objectName = "Access_Authorizations";
            version = "1.0.0";
            result = "success";
            copyAuthorizations = new CopyAuthorizations();
            quotas = new Quotas();
            allowFaxSend = true;
            allowScanner = true;
        }
    }

    /// <summary>
    /// Wrapper that holds a single CopyAuthorization under the "copyAuthorization" key.
    /// </summary>
    public class CopyAuthorizations
    {
        [JsonProperty("copyAuthorization")]
        public CopyAuthorization copyAuthorization { get; set; }

        public CopyAuthorizations()
        {
            copyAuthorization = new CopyAuthorization();
        }
    }

    public class CopyAuthorization
    {
        [JsonProperty("allowed")]
        public CopyAuthorizationData allowed { get; set; }

        [JsonProperty("duplexLimit")]
        public CopyAuthorizationData duplexLimit { get; set; }

        [JsonProperty("colorLimit")]
        public CopyAuthorizationData colorLimit { get; set; }

        [JsonProperty("monoLimit")]
        public CopyAuthorizationData monoLimit { get; set; }

        /// <summary>
        /// Each of the four limits gets its own instance, so changing one never affects another.
        /// </summary>
        public CopyAuthorization()
        {
            allowed = new CopyAuthorizationData();
            duplexLimit = new CopyAuthorizationData();
            colorLimit = new CopyAuthorizationData();
            monoLimit = new CopyAuthorizationData();
        }
    }

    /// <summary>
    /// Both value and message are strings and default to empty, including numeric limits.
    /// </summary>
    public class CopyAuthorizationData
    {
        public string value { get; set; }
        public string message { get; set; }

        public CopyAuthorizationData()
        {
            value = "";
            message = "";
        }
    }

    public class Quotas
    {
        [JsonProperty("corporateActualQuota")]
        public NewBalance corporateActualQuota { get; set; }
        [JsonProperty("privateActualQuota")]
        public NewBalance privateActualQuota { get; set; }
        /// <summary>
        /// Both balances start with the "page" unit, like the other quota holders in this file.
        /// </summary>
        public Quotas()
        {
            corporateActualQuota = new NewBalance("page");
            privateActualQuota = new NewBalance("page");
        }
    }

    /// <summary>
    /// No constructor: strings stay null and sizes stay 0 until assigned.
    /// </summary>
    public class AccessCardInformation
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string vendorID { get; set; }
        public string productID { get; set; }
        public int proxDataSize { get; set; }
        public int bitLength { get; set; }
        public string proxData { get; set; }
    }

    public class AccessError
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public int errorId { get; set; }
        public string errorDescription { get; set; }

        /// <summary>
        /// errorId is not set here and stays 0 unless assigned.
        /// </summary>
        public AccessError()
        {
            objectName = "Access_Error";
            version = "1.0.0";
            errorDescription = "";
        }
    }

    public class AccessJobInfo
    {
        public string objectName { get; set; }
        public string version { get; set; }

        /// <summary>
        /// No default value, so jobs is null unless assigned or deserialized.
        /// </summary>
        [JsonProperty("jobs")]
        public IEnumerable<Job> jobs { get; set; }
    }

    public class Job
    {
        public bool ignoreConvertMono { get; set; }
        public bool ignoreConvertDuplex { get; set; }
        public int jobId { get; set; }
        public int colorPages { get; set; }
        public int monoPages { get; set; }
        public int copies { get; set; }
        public bool duplex { get; set; }
        public int quality { get; set; }
        public int paperSize { get; set; }
        public string jobType { get; set; }
        public bool lastPageColor { get; set; }
        public string spoolFormat { get; set; }
        public string billingTarget { get; set; }
        public int accountId { get; set; }
        public string docTitle { get; set; }
        public int jobSize { get; set; }

        /// <summary>
        /// Excluded from JSON in both directions, so it only holds what code assigns.
        /// </summary>
        [JsonIgnore]
        public int appId { get; set; }

        /// <summary>
        /// Also excluded from JSON; defaults to 0.
        /// </summary>
        [JsonIgnore]
        public decimal jobCost { get; set; }

        public enum TargetBillingType
        {
            CORPORATE_BILLING = 0, PRIVATE_BILLING = 1
        }

        /// <summary>
        /// Computed on every read and has no setter. billingTarget is compared with "private"
        /// ignoring case under the current culture. For example, "Private" gives PRIVATE_BILLING,
        /// while "corporate", "" or any other text gives CORPORATE_BILLING. billingTarget must be
        /// non-null, because Equals is called on it.
        /// </summary>
        public TargetBillingType targetBillingType
        {
            get
            {
                if (billingTarget.Equals("private", StringComparison.CurrentCultureIgnoreCase))
                {
                    return TargetBillingType.PRIVATE_BILLING;
                }
                else
                {
                    return TargetBillingType.CORPORATE_BILLING;
                }
            }
        }
    }

    /// <summary>
    /// Batch authorization reply; the list starts empty, and jobs are added to it one per
    /// JobAuthorization.
    /// </summary>
    public class AccessJobsAuthorizations
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public bool notifyPolicies { get; set; }
        public bool warningQuotasExceeded { get; set; }

        [JsonProperty("corporateActualQuota")]
        public NewBalance corporateActualQuota { get; set; }

        [JsonProperty("privateActualQuota")]
        public NewBalance privateActualQuota { get; set; }
        public string jobAuthorizationStatus { get; set; }

        [JsonProperty("jobAuthorizationList")]
        public List<JobAuthorization> jobAuthorizationList { get; set; }

        /// <summary>
        /// The toner-saving rule starts disabled, with a percentage of 0.
        /// </summary>
        public bool saveTonerRuleEnabled { get; set; }
        public Int32 savingPercentage { get; set; }

        public AccessJobsAuthorizations()
        {
            objectName = "Access_JobsAuthorizations";
            version = "1.0.0";
            result = "success";
            corporateActualQuota = new NewBalance("page");
            privateActualQuota = new NewBalance("page");
            jobAuthorizationList = new List<JobAuthorization>();
            saveTonerRuleEnabled = false;
            savingPercentage = 0;
        }
    }

    /// <summary>
    /// Per-job result; policyActions starts empty and is filled through AddPolicyAction.
    /// </summary>
    public class JobAuthorization
    {
        public int jobId { get; set; }
        public decimal jobCost { get; set; }
        public decimal duplexDiscount { get; set; }
        public decimal monoDiscount { get; set; }
        public long transactionId { get; set; }
        public decimal duplexMonoDiscount { get; set; }
        public string policyAllowance { get; set; }
        public string policyMessage { get; set; }
        public int policyDeniedId { get; set; }

        [JsonProperty("policyActions")]
        public List<PolicyAction> policyActions { get; set; }

        public JobAuthorization()
        {
            policyActions = new List<PolicyAction>();
            policyAllowance = "";
            policyMessage = "";
        }

        /// <summary>
        /// Behavior codes -1 and 0 add nothing. Code 1 becomes "required", and any other value,
        /// such as 2 or -5, becomes "suggest". notify is copied unchanged. Nothing checks for
        /// duplicates, so each call with the same arguments appends another entry.
        /// </summary>
        public void AddPolicyAction(string actionType, int policyBehavior, int notify)
        {
            if (policyBehavior != -1 && policyBehavior != 0)
            {
                policyActions.Add(new PolicyAction() { action = new ActionData() { actionType = actionType, behavior = (policyBehavior == 1 ? "required" : "suggest"), notify = notify } });
            }
        }
    }

    public class PolicyAction
    {
        [JsonProperty("action")]
        public ActionData action { get; set; }

        public PolicyAction()
        {
            action = new ActionData();
        }
    }

    public class ActionData
    {
        public string actionType { get; set; }
        public string behavior { get; set; }
        public int notify { get; set; }

        public ActionData()
        {
            actionType = "";
            behavior = "";
            notify = 0;
        }
    }

    /// <summary>
    /// Maps document titles to print application ids using rules held in the cache repository.
    /// </summary>
    public class AppManager
    {
        IEnumerable<PrintApplication> printAppList;

        public AppManager()
        {
            // The repository is resolved and queried once, here; every later GetApplicationId call
            // reuses printAppList.
            var printApp = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrintApplication>();
            printAppList = printApp.RetrieveAll();
        }

        /// <summary>
        /// Walks applications in list order, and each application's properties in order, and
        /// returns the PrintApplicationID of the first property that matches. List order therefore
        /// decides the winner when several rules match. docTitle must be non-null once any property
        /// is checked, because StartsWith, EndsWith and IsMatch are all called on it.
        /// </summary>
        public int GetApplicationId(string docTitle)
        {
            foreach (var app in printAppList)
            {
                foreach (var prop in app.Properties)
                {
                    var foundMatch = false;

                    // RuleType 1 is a plain prefix or suffix test that ignores case. For example,
                    // FindString "Report" with BeginNameFind true matches "report_q1.pdf", while
                    // with BeginNameFind false it matches "MonthlyReport".
                    if (prop.RuleType == 1)
                    {
                        if (prop.BeginNameFind)
                        {
                            foundMatch = docTitle.StartsWith(prop.FindString, StringComparison.CurrentCultureIgnoreCase);
                        }
                        else
                        {
                            foundMatch = docTitle.EndsWith(prop.FindString, StringComparison.CurrentCultureIgnoreCase);
                        }
                    }
                    else
                    {
                        // Any other RuleType is treated as a wildcard pattern matched against the
                        // whole title, ignoring case. The pattern is escaped, then escaped "*"
                        // becomes ".*" and escaped "?" becomes ".". For example, "*.xls?" becomes
                        // ^.*\.xls.$, which matches "Budget.XLSX" but not "Budget.xls". Singleline
                        // lets "*" match across newlines. A new Regex is built for each property
                        // on every call.
                        var regex = new Regex
                            (
                                "^"
                                + Regex.Escape(prop.FindString).
                                            Replace("\\*", ".*").
                                            Replace("\\?", ".")
                                + "$",
                                RegexOptions.IgnoreCase
                                | RegexOptions.Singleline
                            );
                        foundMatch = regex.IsMatch(docTitle);
                    }

                    if (foundMatch)
                    {
                        {
                            return app.PrintApplicationID;
                        }
                    }
                }
            }

            // 0 is returned when no rule of any application matches.
            return 0;
        }
    }
}
