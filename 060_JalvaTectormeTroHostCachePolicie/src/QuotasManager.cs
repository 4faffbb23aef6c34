/*
 * Checks a user's print jobs against quota balances, debits them and reports the remaining
 * balance. The constructor loads everything it needs in a fixed order: host ID, default quotas,
 * user, synchronized balances, then unsynchronized balances. It must run in that order because
 * later steps read the user names and defaults set by earlier ones. DebitJob takes one of three
 * routes. Printer quotas go through the debit service and a unit of work. Shared quotas go through
 * SharedQuotaHelper and its JSON reply. Otherwise the local balances are debited through
 * ProcessJob and saved after the job loop. The balance getters and AddCredits read and change the
 * same cached balance fields.
 */
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.SharedQuotaUtils;
using JalvaTec.tormeTro.Host.Cache.Sync.Business;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    /// <summary>
    /// An instance belongs to one credential. Its balances are loaded once in the constructor and
    /// then changed in memory by DebitJob and AddCredits. A denied job reloads them from storage.
    /// </summary>
    public class QuotasManager
    {
        /// <summary>
        /// Supplies the logon and domain when no user record is found, and is passed to
        /// MessageProcessor when building warning texts.
        /// </summary>
        private AccessUserCredential objAccessUserCredential;
        /// <summary>
        /// Cached quota configuration, which may be null. GetQuotasType and GetQuotasState turn
        /// null into 0, so quotas act as disabled.
        /// </summary>
        private QuotaInfo _defaultQuotaInfo;
        /// <summary>
        /// Default corporate and private starting balances parsed from _defaultQuotaInfo. They seed
        /// unsynchronized balance objects that have no stored row yet.
        /// </summary>
        private QuotasData _defaultCorpQuotasValues;
        private QuotasData _defaultPrivQuotasValues;
        /// <summary>
        /// Loaded only when a user record exists. When one is null, debits and credits for that
        /// billing type fall through to the unsynchronized balance.
        /// </summary>
        private SyncBalancesValues _objSyncBalancesValuesCorporative;
        private SyncBalancesValues _objSyncBalancesValuesPrivate;
        /// <summary>
        /// Set by LoadUnsyncBalance to either a stored row or a new default object, so
        /// DebitInUnsyncBalance and the balance getters read them without a null check.
        /// </summary>
        private UnsyncBalancesValues _objUnsyncBalancesValuesCorporative;
        private UnsyncBalancesValues _objUnsyncBalancesValuesPrivate;
        private User objUser;

        /// <summary>
        /// Filled by LoadUser, from the user record or else from the credential. They key the
        /// unsynchronized balance lookups and the printer and shared debits.
        /// </summary>
        private string domainName;
        private string logonName;
        /// <summary>
        /// Kept as a string but converted back with Convert.ToInt32 when building debit and
        /// transaction IDs.
        /// </summary>
        private string hostId;
        /// <summary>
        /// In local and shared modes it is set per job by GetDebitID. In printer mode it is read
        /// from the debit service after each commit. Each job's authorization receives a copy.
        /// </summary>
        private long _transactionId;
        /// <summary>
        /// When true, ProcessJob reports SUCCESS even when a balance goes below zero. It is also
        /// passed on to the debit service in printer mode.
        /// </summary>
        private bool forceDebit;
        /// <summary>
        /// Must be set by the caller before DebitJob when the quota object type is Printers, or
        /// DebitJob throws ArgumentException.
        /// </summary>
        private JalvaTec.tormeTro.Host._360.Domain.PrintersModule.Printer _printer;

        /// <summary>
        /// Resolved from the IoC container at the end of the constructor. None of the load steps
        /// that run before it use them.
        /// </summary>
        private readonly IQuotasService _quotasService;
        private readonly IDebitService _debitService;
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        public QuotaInfo QuotaInfo { get { return _defaultQuotaInfo; } }
        public long TransactionId => _transactionId;
        public JalvaTec.tormeTro.Host._360.Domain.PrintersModule.Printer Printer { get => _printer; set => _printer = value; }
        
        /// <summary>
        /// The call order matters. GetDefaultQuotasValues must precede LoadUnsyncBalance, which
        /// seeds new balances from the defaults. LoadUser must precede both balance loads, which
        /// key on the user ID or the logon and domain names.
        /// </summary>
        public QuotasManager(AccessUserCredential _objAccessUserCredential, bool _forceDebit = false)
        {
            forceDebit = _forceDebit;
            objAccessUserCredential = _objAccessUserCredential;
            GetHostId();
            GetDefaultQuotasValues();
            LoadUser();
            LoadSyncBalance();
            LoadUnsyncBalance();
            _quotasService = IoC.GetInstance().Get<IQuotasService>();
            _debitService = IoC.GetInstance().Get<IDebitService>();
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        
        /// <summary>
        /// Casts the stored numeric state and type straight to the model enums, so their numeric
        /// values must line up with the stored integers.
        /// </summary>
        public static QuotaSettingsModel GetQuotaSettings()
        {
            var quotaSettings = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>().Retrieve();
            var quotaSettingsModel = new QuotaSettingsModel();
            quotaSettingsModel.QuotaBehavior = (QuotaBehaviorModel)quotaSettings.QuotasState;
            quotaSettingsModel.QuotaType = quotaSettings.QuotaObjectType;
            quotaSettingsModel.QuotaUnitType = (QuotaUnitTypeModel)quotaSettings.QuotasType;

            return quotaSettingsModel;
        }

        /// <summary>
        /// When no user record matches, objUser stays null. Then no synchronized balance is loaded
        /// and the unlimited-quota checks are skipped.
        /// </summary>
        private void LoadUser()
        {
            UserManager objUserManager = new UserManager();
            objUser = objUserManager.GetUserByUserCredential(objAccessUserCredential);
            if(objUser != null)
            {
                logonName = objUser.LogonName;
                domainName = objUser.Domain.Name;
            } else
            {
                logonName = objAccessUserCredential.logon;
                domainName = objAccessUserCredential.domainName;
            }
        }
        /// <summary>
        /// Two lookups by UserID: the true argument fetches the corporate row and false fetches the
        /// private one.
        /// </summary>
        private void LoadSyncBalance()
        {
            if(objUser == null)
            {
                return;
            }
            RepositorioAdoSyncBalancesValues objRepositorioSyncBalances = new RepositorioAdoSyncBalancesValues();
            _objSyncBalancesValuesCorporative = objRepositorioSyncBalances.RetrieveByUser(objUser.UserID, true);
            _objSyncBalancesValuesPrivate = objRepositorioSyncBalances.RetrieveByUser(objUser.UserID, false);
        }
        /// <summary>
        /// Each call returns a stored row or a new unsaved object, so both fields are non-null
        /// afterwards.
        /// </summary>
        private void LoadUnsyncBalance()
        {
            _objUnsyncBalancesValuesCorporative = GetUnsyncBalancesValues(true);
            _objUnsyncBalancesValuesPrivate = GetUnsyncBalancesValues(false);
        }
        private void GetHostId()
        {
            SyncHostId syncHostId = new SyncHostId();
            // Converted to string here and parsed back to int when IDs are built, so it must be a
            // whole number.
            hostId = syncHostId.GetHostId().ToString();
        }

        /// <summary>
        /// A return of 0 matches no case in the switches on quota type, so ProcessJob deducts
        /// nothing and GetQuotasTypeName returns an empty string.
        /// </summary>
        private int GetQuotasType()
        {
            if (_defaultQuotaInfo == null) { return 0; }
            return _defaultQuotaInfo.QuotasType;
        }
        /// <summary>
        /// A return of 0 makes DebitJob succeed at once and makes CreateBalance report quotas as
        /// not enabled.
        /// </summary>
        private int GetQuotasState()
        {
            if (_defaultQuotaInfo == null) { return 0; }
            return _defaultQuotaInfo.QuotasState;
        }
        /// <summary>
        /// Parses the default quota strings by quota type, using the mapping in
        /// GetQuotaBalanceUnitType. Type 1 reads a single page count, so "300" gives 300 mono
        /// pages. Type 2 expects mono and color separated by '¬', so "500¬100" gives 500 mono and
        /// 100 color. Type 3 parses a decimal with the invariant culture, so "12.50" is 12.5 in any
        /// locale. The personal default is parsed only inside this branch. It therefore stays zero
        /// whenever the corporate default is empty.
        /// </summary>
        private void GetDefaultQuotasValues()
        {
            IRepositorioQuotaInfo objRepositorioQuotaInfo = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>();
            _defaultQuotaInfo = objRepositorioQuotaInfo.Retrieve();
            _defaultCorpQuotasValues = new QuotasData();
            _defaultPrivQuotasValues = new QuotasData();
            if (_defaultQuotaInfo != null && !string.IsNullOrEmpty(_defaultQuotaInfo.DefaultCorporativeQuota))
            {
                switch (GetQuotasType())
                {
                    case 1:
                        _defaultCorpQuotasValues.pagesMonoBalance = Convert.ToInt32(_defaultQuotaInfo.DefaultCorporativeQuota);
                        _defaultPrivQuotasValues.pagesMonoBalance = Convert.ToInt32(_defaultQuotaInfo.DefaultPersonalQuota);
                        break;
                    case 2:
                        // Type 2 requires both strings to contain a '¬' separator; without one,
                        // index 1 throws IndexOutOfRangeException.
                        string[] defaultCorporativeQuota = _defaultQuotaInfo.DefaultCorporativeQuota.Split('¬');
                        _defaultCorpQuotasValues.pagesMonoBalance = Convert.ToInt32(defaultCorporativeQuota[0]);
                        _defaultCorpQuotasValues.pagesColorBalance = Convert.ToInt32(defaultCorporativeQuota[1]);
                        string[] defaultPersonalQuota = _defaultQuotaInfo.DefaultPersonalQuota.Split('¬');
                        _defaultPrivQuotasValues.pagesMonoBalance = Convert.ToInt32(defaultPersonalQuota[0]);
                        _defaultPrivQuotasValues.pagesColorBalance = Convert.ToInt32(defaultPersonalQuota[1]);
                        break;
                    case 3:
                        _defaultCorpQuotasValues.costBalance = Convert.ToDecimal(_defaultQuotaInfo.DefaultCorporativeQuota, CultureInfo.InvariantCulture);
                        _defaultPrivQuotasValues.costBalance = Convert.ToDecimal(_defaultQuotaInfo.DefaultPersonalQuota, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns 1 when every job fits, 0 when at least one job was allowed past an out-of-quota
        /// warning, and -1 when a job is denied. It succeeds at once for a user with unlimited
        /// quota, for quotas state 0, and for a printer quota marked unlimited. Job costs, page
        /// counts and authorization messages are written back onto the passed objects.
        /// </summary>
        public int DebitJob(AccessJobInfo objAccessJobInfo, PrinterDevice objPrinterDevice, List<JobAuthorization> jobAuthorizationList)
        {
            const int SUCCESS = 1;
            const int SUCCESS_AND_WARNING = 0;
            const int NOT_ENOUGH_QUOTA = -1;
            int returnValue = SUCCESS;

            try
            {
                if (objUser != null && objUser.UnlimitedQuota)
                {
                    return SUCCESS;
                }
                if (GetQuotasState() == 0)
                {
                    return SUCCESS;
                }
                JobCostCalculator jobCostCalculator = new JobCostCalculator();
                List<QuotaDebits> quotaDebitsSyncCorpList = new List<QuotaDebits>();
                List<QuotaDebits> quotaDebitsUnsyncCorpList = new List<QuotaDebits>();
                List<QuotaDebits> quotaDebitsUnsyncPrivList = new List<QuotaDebits>();
                MessageProcessor messageProcessor = new MessageProcessor();
                // Read again on each call, not taken from _defaultQuotaInfo. It decides the
                // branch, while _defaultQuotaInfo still supplies messages and ProcessJob
                // thresholds.
                QuotaInfo quotaInfo = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>().Retrieve();
                // Shared across loop iterations. After the loop, the checks on it see the result
                // of the last job processed.
                var quotasResult = QuotasResult.SUCCESS;
                // Printer-mode debits are collected here and written only after every job has
                // passed, so a denial leaves nothing stored.
                var debitJobAuthList = new List<DebitJobAuthorization>();
                QuotasSettings quotasSettings = null;
                PrinterQuota printerQuota = null;

                if(quotaInfo != null && quotaInfo.QuotaObjectType == QuotaObjectTypes.Printers)
                {
                    if (_printer == null)
                        throw new ArgumentException("Printers quotas is enabled and printer property not set. Please verify the compatibility with printer quotas feature.");

                    // Throws ArgumentException when the stored quota type or state is not one of
                    // the mapped values.
                    quotasSettings = GetPrinterQuotasSettings(quotaInfo);
                    // A printer with no stored quota gets a default built from the settings. That
                    // default is saved with the final SavePrinterQuota call.
                    printerQuota = _quotasService.GetPrinterQuota(_printer);
                    if (printerQuota == null)
                        printerQuota = _quotasService.GetDefaultPrinterQuota(_printer, quotasSettings);

                    if (printerQuota.Unlimited)
                        return SUCCESS;
                }

                foreach (Job objJob in objAccessJobInfo.jobs)
                {
                    // Jobs without a matching authorization skip policy actions and forced color
                    // and get a freshly calculated cost.
                    var jobAuthorization = GetJob(objJob.jobId, jobAuthorizationList);
                    if (jobAuthorization != null)
                    {
                        // Required actions apply in list order, and each recalculates the cost.
                        // For example, convertToMono on a job with 3 color and 2 mono pages leaves
                        // 0 color and 5 mono, clears lastPageColor and prices the job as mono.
                        if (jobAuthorization.policyActions.Count > 0)
                        {
                            JobCostCalculator newJobCostCalculator = new JobCostCalculator();
                            foreach (var action in jobAuthorization.policyActions.Where(quotaDebitse => quotaDebitse.action.behavior == "required"))
                            {
                                switch (action.action.actionType)
                                {
                                    case "convertToMono":
                                        int pages = objJob.colorPages + objJob.monoPages;
                                        objJob.lastPageColor = false;
                                        objJob.colorPages = 0;
                                        objJob.monoPages = pages;
                                        objJob.jobCost = newJobCostCalculator.Calculate(objJob, objPrinterDevice);
                                        break;
                                    case "convertToDuplex":
                                        objJob.duplex = true;
                                        objJob.jobCost = newJobCostCalculator.Calculate(objJob, objPrinterDevice);
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // With no policy actions, the cost already computed on the
                            // authorization is used as is.
                            objJob.jobCost = jobAuthorization.jobCost;
                        }
                        //Force Color
                        if (objPrinterDevice != null && objPrinterDevice.ForceColor == 1) //1=Mono
                        {
                            int pages = objJob.colorPages + objJob.monoPages;
                            objJob.lastPageColor = false;
                            objJob.colorPages = 0;
                            objJob.monoPages = pages;
                            objJob.jobCost = new JobCostCalculator().Calculate(objJob, objPrinterDevice);
                        }
                        else if (objPrinterDevice != null && objPrinterDevice.ForceColor == 2)//2=Color
                        {
                            int pages = objJob.colorPages + objJob.monoPages;
                            objJob.lastPageColor = false;
                            objJob.colorPages = pages;
                            objJob.monoPages = 0;
                            objJob.jobCost = new JobCostCalculator().Calculate(objJob, objPrinterDevice);
                        }
                    }
                    else
                    {
                        // Uses the calculator shared across the loop. Unlike the authorization
                        // branch, ForceColor is not applied here.
                        objJob.jobCost = jobCostCalculator.Calculate(objJob, objPrinterDevice);
                    }

                    // Filled by ProcessJob through its ref parameter and then placed in the
                    // synchronized or unsynchronized list.
                    QuotaDebits objQuotaDebits = new QuotaDebits();


                    // A fresh debit ID per job. In printer mode the ID comes from the debit
                    // service after the commit instead.
                    if(quotaInfo == null || quotaInfo.QuotaObjectType != QuotaObjectTypes.Printers)
                        _transactionId = GetDebitID();

                    if (quotaInfo.QuotaObjectType == QuotaObjectTypes.Printers)
                    {
                        // Page counts are multiplied by copies, so 2 color and 3 mono pages at 4
                        // copies debit 8 color and 12 mono. CurrencyValue takes jobCost unchanged.
                        var debitJob = new DebitJob { ColorPages = (objJob.colorPages * objJob.copies), MonoPages = (objJob.monoPages * objJob.copies), CurrencyValue = objJob.jobCost };
                        var debitResult = _debitService.DebitJob(logonName, domainName, debitJob, printerQuota, quotasSettings, forceDebit);

                        // The returned quota replaces the local one, so the next job is checked
                        // against the balance already reduced by this one.
                        printerQuota = debitResult.Quota as PrinterQuota;
                        debitJobAuthList.Add(new DebitJobAuthorization(debitResult.Debit, jobAuthorization));

                        // Any status not listed leaves quotasResult as it was.
                        switch (debitResult.Status)
                        {
                            case DebitStatus.Success:
                                quotasResult = QuotasResult.SUCCESS;
                                break;
                            case DebitStatus.SuccessAndOutOfQuotaAlert:
                                quotasResult = QuotasResult.SUCCESS_AND_WARNING;
                                break;
                            case DebitStatus.SuccessAndLowQuotaWarning:
                                quotasResult = QuotasResult.SUCCESS_AND_NOTIFY;
                                break;
                            case DebitStatus.QuotaExceeded:
                                quotasResult = QuotasResult.DENY;

                                break;
                        }
                    }
                    else if (quotaInfo.SharedQuotas)
                    {
                        SharedQuotaHelper sharedQuotaHelper = new SharedQuotaHelper();
                        // The job's own counts are multiplied in place, so anything reading objJob
                        // later, including MessageProcessor, sees the totals with copies included.
                        objJob.monoPages = objJob.monoPages * objJob.copies;
                        objJob.colorPages = objJob.colorPages * objJob.copies;
                        try
                        {
                            // The reply is JSON. A Success value that parses as "true"
                            // (case-insensitive) allows the job, and any other text denies it.
                            // When Success is absent, the job is denied at once with -1. The
                            // reply's Message is copied to the authorization only if a
                            // BlockMessage is configured.
                            string jsonMsgBody = sharedQuotaHelper.DebitJob(logonName, domainName, objUser, objJob,
                                objPrinterDevice, _defaultQuotaInfo, _transactionId);
                            var message =
                                JsonHelper.Deserialize<SharedQuotaResultMessageModel>(jsonMsgBody);
                           



                            if (message.Success != null)                            
                            {
                                bool successParsed;
                                if (bool.TryParse(message.Success, out successParsed))
                                {
                                    if (successParsed == true)
                                    {
                                        quotasResult = QuotasResult.SUCCESS;
                                    }
                                    else
                                    {
                                        quotasResult = QuotasResult.DENY;
                                    }
                                }
                                else
                                {
                                    quotasResult = QuotasResult.DENY;
                                }                                
                            }
                            else
                            {
                                quotasResult = QuotasResult.DENY;
                                if (_defaultQuotaInfo != null && !string.IsNullOrEmpty(_defaultQuotaInfo.BlockMessage))
                                {
                                    if (jobAuthorization != null)
                                    {
                                        jobAuthorization.policyMessage = message.Message;
                                        jobAuthorization.policyAllowance = "denied";
                                    }
                                }
                                return NOT_ENOUGH_QUOTA;
                            }
                        }

                        catch(Exception x)
                        {
                            // The match ignores case, so any exception whose message contains that
                            // text becomes a denial with the configured BlockMessage. Other
                            // exceptions are thrown again.
                            if (x.Message.ToLower().Contains("insufficientcredit"))
                            {
                                quotasResult = QuotasResult.DENY;
                                if (_defaultQuotaInfo != null && !string.IsNullOrEmpty(_defaultQuotaInfo.BlockMessage))
                                {
                                    if (jobAuthorization != null)
                                    {
                                        jobAuthorization.policyMessage = _defaultQuotaInfo.BlockMessage;
                                        jobAuthorization.policyAllowance = "denied";
                                    }
                                }
                                return NOT_ENOUGH_QUOTA;
                            }
                            else
                            {
                                throw x;
                            }

                        }
                    }
                    else if (DebitInSyncBalance(objJob, objPrinterDevice, ref objQuotaDebits, ref quotasResult))
                    {
                        quotaDebitsSyncCorpList.Add(objQuotaDebits);
                    }
                    else
                    {
                        DebitInUnsyncBalance(objJob, objPrinterDevice, ref objQuotaDebits, ref quotasResult);
                        // A targetBillingType of 0 marks a corporate job, matching the balance
                        // chosen in DebitInUnsyncBalance.
                        if (objJob.targetBillingType == 0)
                        {
                            quotaDebitsUnsyncCorpList.Add(objQuotaDebits);
                        }
                        else
                        {
                            quotaDebitsUnsyncPrivList.Add(objQuotaDebits);
                        }
                    }

                    // Only jobs with an authorization get messages and can stop the loop early.
                    // For others, the loop goes on and the checks after it read quotasResult.
                    if(jobAuthorization != null)
                    {
                        switch (quotasResult)
                        {
                            // A low-balance notice sets a message only when warnings are enabled
                            // and a WarningMessage exists. MessageProcessor fills in details from
                            // the credential and the job. The return value stays 1.
                            case QuotasResult.SUCCESS_AND_NOTIFY:
                                if (_defaultQuotaInfo != null)
                                {
                                    if (_defaultQuotaInfo.WarningEnabled && !string.IsNullOrEmpty(_defaultQuotaInfo.WarningMessage))
                                    {
                                        jobAuthorization.policyMessage = messageProcessor.ProcessMessage(_defaultQuotaInfo.WarningMessage, objAccessUserCredential, objJob);
                                        jobAuthorization.policyAllowance = "warning";
                                    }
                                }
                                break;
                            case QuotasResult.SUCCESS_AND_WARNING:
                                if (_defaultQuotaInfo != null && !string.IsNullOrEmpty(_defaultQuotaInfo.WarnMessage))
                                {
                                    jobAuthorization.policyMessage = messageProcessor.ProcessMessage(_defaultQuotaInfo.WarnMessage, objAccessUserCredential, objJob);
                                    jobAuthorization.policyAllowance = "warning";
                                }
                                // Once set to 0, later jobs in the same call never raise it back
                                // to 1.
                                returnValue = SUCCESS_AND_WARNING;
                                break;
                            case QuotasResult.DENY:
                                if (_defaultQuotaInfo != null && !string.IsNullOrEmpty(_defaultQuotaInfo.BlockMessage))
                                {
                                    jobAuthorization.policyMessage = _defaultQuotaInfo.BlockMessage;
                                    jobAuthorization.policyAllowance = "denied";
                                }
                                // Reloading from storage drops the in-memory deductions made
                                // earlier in this call. Local and printer debits are written only
                                // after the loop, so nothing from this call has been saved.
                                LoadSyncBalance();
                                LoadUnsyncBalance();
                                return NOT_ENOUGH_QUOTA;
                            case QuotasResult.SUCCESS:
                                break;
                        }

                        // In printer mode this still holds the previous value. It is replaced at
                        // the final commit below.
                        jobAuthorization.transactionId = this._transactionId;
                    }

                }

                if (quotaInfo.QuotaObjectType == QuotaObjectTypes.Printers)
                {
                    if (quotasResult == QuotasResult.DENY)
                    {
                        LoadSyncBalance();
                        LoadUnsyncBalance();
                        return NOT_ENOUGH_QUOTA;
                    }
                    else
                    {
                        foreach(var debitJobAuth in debitJobAuthList)
                        {
                            // Each debit gets its own unit of work so it is committed before the
                            // service looks up its transaction ID, which is then copied to the
                            // job's authorization.
                            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
                            {
                                unitOfWork.Debits.Add(debitJobAuth.Debit);
                                unitOfWork.Commit();
                            }
                            this._transactionId = _debitService.GetDebitTransactionID(debitJobAuth.Debit, Convert.ToInt32(hostId));
                            if (debitJobAuth.JobAuthorization != null)
                                debitJobAuth.JobAuthorization.transactionId = _transactionId;
                        }

                        // One save for the whole call, since printerQuota already holds every
                        // job's deduction.
                        _quotasService.SavePrinterQuota(printerQuota);

                        return returnValue;
                    }
                }
                // SharedQuotaHelper has already recorded the debits, so nothing is stored locally.
                if (quotaInfo.SharedQuotas)
                {
                    return returnValue;
                }
                
                // Synchronized balance rows are updated and their debits inserted first. The
                // unsynchronized updates follow only when the final result is not DENY.
                var repositorioSyncBalancesValues = new RepositorioAdoSyncBalancesValues();
                var repositorioQuotaDebits = new RepositorioAdoQuotaDebits();
                if (_objSyncBalancesValuesCorporative != null)
                    repositorioSyncBalancesValues.Update(_objSyncBalancesValuesCorporative);
                if (_objSyncBalancesValuesPrivate != null)
                    repositorioSyncBalancesValues.Update(_objSyncBalancesValuesPrivate);

                foreach (var quotaDebitsSyncCorp in quotaDebitsSyncCorpList)
                {
                    repositorioQuotaDebits.Insert(quotaDebitsSyncCorp);
                }
                if (quotasResult != QuotasResult.DENY)
                {
                    UpdateUnsyncBalance(quotaDebitsUnsyncCorpList, _objUnsyncBalancesValuesCorporative, true);
                    UpdateUnsyncBalance(quotaDebitsUnsyncPrivList, _objUnsyncBalancesValuesPrivate, false);
                }
                return returnValue;
            }
            catch (Exception e)
            {
                // Rethrown as a plain Exception with the same message and the original as the
                // inner exception.
                throw new Exception(e.Message, e);
            }
        }

        /// <summary>
        /// Linear search that returns the first authorization with a matching jobId, or null when
        /// the list is null or has no match.
        /// </summary>
        private JobAuthorization GetJob(int jobId, List<JobAuthorization> jobAuthorizationList)
        {
            if (jobAuthorizationList == null)
                return null;

            foreach(var jobAuth in jobAuthorizationList)
            {
                if (jobAuth.jobId == jobId)                    
                    return jobAuth;
            }

            return null;
        }

        

        /// <summary>
        /// Works on a copy of the balances in a QuotasData struct and writes it back only when the
        /// job is not denied, so a denial leaves the cached balance untouched. For example, with
        /// type 1 and 10 mono pages left, a 3-page job at 2 copies leaves 4. Returns false only
        /// when no synchronized balance exists for the billing type.
        /// </summary>
        private bool DebitInSyncBalance(Job objJob, PrinterDevice objPrinterDevice, ref QuotaDebits objQuotaDebits, ref QuotasResult quotasResult)
        {
            var objSyncBalancesValues = objJob.targetBillingType == 0 ? _objSyncBalancesValuesCorporative : _objSyncBalancesValuesPrivate;
            if (objSyncBalancesValues == null)
            {
                return false;
            }
            QuotasData objQuotasData = new QuotasData
            {
                costBalance = objSyncBalancesValues.Value,
                pagesColorBalance = objSyncBalancesValues.PagesColor,
                pagesMonoBalance = objSyncBalancesValues.PagesMono
            };
            // Marks the debit as synchronized and links it to the balance row through its ID.
            quotasResult = ProcessJob(objJob, objPrinterDevice, ref objQuotasData, ref objQuotaDebits, true, objSyncBalancesValues.SyncBalancesValuesID);
            if (quotasResult == QuotasResult.DENY)
            {
                return true;
            }

            objSyncBalancesValues.PagesMono = objQuotasData.pagesMonoBalance;
            objSyncBalancesValues.PagesColor = objQuotasData.pagesColorBalance;
            objSyncBalancesValues.Value = objQuotasData.costBalance;

            return true;
        }

        private bool DebitInUnsyncBalance(
            Job objJob, 
            PrinterDevice objPrinterDevice, 
            ref QuotaDebits objQuotaDebits, 
            ref QuotasResult quotasResult)
        {
            // No null check here, since LoadUnsyncBalance always fills both fields. The debit's
            // ObjectID stays 0 until UpdateUnsyncBalance sets it.
            var objUnsyncBalancesValues = objJob.targetBillingType == 0 ? _objUnsyncBalancesValuesCorporative : _objUnsyncBalancesValuesPrivate;
            QuotasData objQuotasData = new QuotasData
            {
                costBalance = objUnsyncBalancesValues.Value,
                pagesColorBalance = objUnsyncBalancesValues.PagesColor,
                pagesMonoBalance = objUnsyncBalancesValues.PagesMono
            };
            quotasResult = ProcessJob(objJob, objPrinterDevice, ref objQuotasData, ref objQuotaDebits);
            if (quotasResult == QuotasResult.DENY)
            {
                return true;//Insufficient quota
            }

            objUnsyncBalancesValues.PagesMono = objQuotasData.pagesMonoBalance;
            objUnsyncBalancesValues.PagesColor = objQuotasData.pagesColorBalance;
            objUnsyncBalancesValues.Value = objQuotasData.costBalance;

            return true;
        }

        /// <summary>
        /// Returns the type names also used for NewBalance, and an empty string when quota type is
        /// 0 or unknown.
        /// </summary>
        public string GetQuotasTypeName()
        {
            switch (GetQuotasType())
            {
                case 1:
                    return "page";
                case 2:
                    return "pagesMonoColor";
                case 3:
                    return "cost";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Does nothing for an empty list. A balance with ID 0 has never been stored, so it is
        /// inserted and then read back by logon and domain to get the stored ID. Every debit is
        /// then linked to that ID before being inserted.
        /// </summary>
        private void UpdateUnsyncBalance(List<QuotaDebits> quotaDebitsList, UnsyncBalancesValues objUnsyncBalancesValues, bool isCorporative)
        {
            var repositorioUnsyncBalancesValues = new RepositorioAdoUnsyncBalancesValues();
            var repositorioQuotaDebits = new RepositorioAdoQuotaDebits();
            if (quotaDebitsList.Count > 0)
            {
                if (objUnsyncBalancesValues.UnsyncBalancesValuesID == 0)
                {
                    repositorioUnsyncBalancesValues.Insert(objUnsyncBalancesValues);
                    objUnsyncBalancesValues = repositorioUnsyncBalancesValues.RetrieveByLogonName(logonName, domainName, isCorporative);
                }
                else
                {
                    repositorioUnsyncBalancesValues.Update(objUnsyncBalancesValues);
                }
                foreach (var quotaDebitsUnsyncCorp in quotaDebitsList)
                {
                    quotaDebitsUnsyncCorp.ObjectID = objUnsyncBalancesValues.UnsyncBalancesValuesID;
                    repositorioQuotaDebits.Insert(quotaDebitsUnsyncCorp);
                }
            }
        }

        /// <summary>
        /// The warning check looks at the balance before this job's deduction. Insufficiency is
        /// checked after it. Copies of zero or less count as one. Type 1 counts color pages as
        /// mono. Type 3 deducts jobCost without multiplying by copies. With type 2, mono 20, color
        /// 5 and both thresholds at 10, the color count gives a warning. A job of 4 mono and 1
        /// color at 2 copies then leaves 12 mono and 3 color.
        /// </summary>
        private QuotasResult ProcessJob(Job objJob,
                                        PrinterDevice objPrinterDevice,
                                        ref QuotasData objQuotasData,
                                        ref QuotaDebits objQuotaDebits,
                                        bool isSyncQuotaDebit = false,
                                        int objectId = 0)
        {
            bool isInsufficient = false;
            bool isWarning = false;
            int copies = objJob.copies > 0 ? objJob.copies : 1;

            switch (GetQuotasType())
            {
                case 1:
                    if (objQuotasData.pagesMonoBalance < _defaultQuotaInfo.WarningValue)
                    {
                        isWarning = true;
                    }
                    objQuotasData.pagesMonoBalance -= (objJob.monoPages + objJob.colorPages) * copies;
                    objQuotaDebits.PagesMono = (objJob.monoPages + objJob.colorPages) * copies;
                    if (objQuotasData.pagesMonoBalance < 0)
                    {
                        isInsufficient = true;
                    }
                    break;


                case 2:
                    if (objQuotasData.pagesMonoBalance < _defaultQuotaInfo.WarningValue || objQuotasData.pagesColorBalance < _defaultQuotaInfo.ColorWarningValue)
                    {
                        isWarning = true;
                    }
                    objQuotasData.pagesMonoBalance -= objJob.monoPages * copies;
                    objQuotasData.pagesColorBalance -= objJob.colorPages * copies;
                    objQuotaDebits.PagesMono = objJob.monoPages * copies;
                    objQuotaDebits.PagesColor = objJob.colorPages * copies;
                    if (objQuotasData.pagesMonoBalance < 0 || objQuotasData.pagesColorBalance < 0)
                    {
                        isInsufficient = true;
                    }
                    break;

                case 3:
                    if (objQuotasData.costBalance < _defaultQuotaInfo.WarningValue)
                    {
                        isWarning = true;
                    }
                    objQuotasData.costBalance -= objJob.jobCost;
                    objQuotaDebits.Value = objJob.jobCost;
                    // For example, a cost balance of 2.00 and a job cost of 2.50 leave -0.50,
                    // which marks the balance as insufficient.
                    if (objQuotasData.costBalance < decimal.Zero)
                    {
                        isInsufficient = true;
                    }
                    break;
            }

            // Uses the ID DebitJob assigned from GetDebitID before calling here.
            objQuotaDebits.DebitID = _transactionId;
            if (objPrinterDevice != null)
            {
                objQuotaDebits.PrintDeviceId = objPrinterDevice.PrinterDeviceID;
            }

            objQuotaDebits.DebitDate = DateTime.Now;
            objQuotaDebits.QuotaType = GetQuotasType();
            objQuotaDebits.ObjectID = objectId;
            objQuotaDebits.IsSyncQuotaDebit = isSyncQuotaDebit;

            // Insufficient outranks warning. Quotas state 1 (blocking) denies the job, while any
            // other state lets it through as SUCCESS_AND_WARNING. forceDebit skips both checks.
            if (!forceDebit)
            {
                if (isInsufficient)
                {
                    if (GetQuotasState() == 1)
                    {
                        return QuotasResult.DENY;
                    }
                    return QuotasResult.SUCCESS_AND_WARNING;
                }

                if (isWarning)
                {
                    return QuotasResult.SUCCESS_AND_NOTIFY;
                }
            }

            return QuotasResult.SUCCESS;
        }

        /// <summary>
        /// Inserts a row to draw the next sequence number, then appends the host ID in the last
        /// three digits. Sequence 57 on host 3 gives 57003, so host IDs below 1000 keep IDs from
        /// different hosts apart.
        /// </summary>
        private long GetDebitID()
        {
            var repositorioLastQuotaId = new RepositorioAdoLastQuotaId();
            return repositorioLastQuotaId.Insert(new LastQuotaId()) * 1000L + Convert.ToInt32(hostId);
        }

        /// <summary>
        /// The new object built here is not saved. UpdateUnsyncBalance and
        /// AddCreditsToUnsyncBalance insert it when its ID is 0. Its starting values are the
        /// corporate or private defaults for the current quota type, so type 0 leaves every count
        /// at its default.
        /// </summary>
        private UnsyncBalancesValues GetUnsyncBalancesValues(bool isCorporative)
        {
            IRepositorioUnsyncBalancesValues objRepositorio = new RepositorioAdoUnsyncBalancesValues();
            UnsyncBalancesValues objUnsyncBalancesValues = objRepositorio.RetrieveByLogonName(logonName, domainName, isCorporative);
            if (objUnsyncBalancesValues != null)
            {
                return objUnsyncBalancesValues;
            }
            objUnsyncBalancesValues = new UnsyncBalancesValues
            {
                Domain = domainName,
                IsCorporative = isCorporative,
                LogonName = logonName
            };
            switch (GetQuotasType())
            {
                case 1:
                    objUnsyncBalancesValues.PagesMono = isCorporative ? _defaultCorpQuotasValues.pagesMonoBalance : _defaultPrivQuotasValues.pagesMonoBalance;
                    break;
                case 2:
                    objUnsyncBalancesValues.PagesMono = isCorporative ? _defaultCorpQuotasValues.pagesMonoBalance : _defaultPrivQuotasValues.pagesMonoBalance;
                    objUnsyncBalancesValues.PagesColor = isCorporative ? _defaultCorpQuotasValues.pagesColorBalance : _defaultPrivQuotasValues.pagesColorBalance;
                    break;
                case 3:
                    objUnsyncBalancesValues.Value = isCorporative ? _defaultCorpQuotasValues.costBalance : _defaultPrivQuotasValues.costBalance;
                    break;
            }
            return objUnsyncBalancesValues;
        }

        /// <summary>
        /// In printer mode the balance comes from the printer quota. With no printer set, the
        /// default quota for an empty Printer is used. Otherwise the synchronized corporate balance
        /// is preferred, and the unsynchronized one is the fallback.
        /// </summary>
        public NewBalance GetCorporativeBalance()
        {
            if(_defaultQuotaInfo.QuotaObjectType == QuotaObjectTypes.Printers)
            {
                var quotasSettings = GetPrinterQuotasSettings(_defaultQuotaInfo);
                PrinterQuota printerQuota = null;

                if (_printer == null)
                {                    
                    printerQuota = _quotasService.GetDefaultPrinterQuota(new JalvaTec.tormeTro.Host._360.Domain.PrintersModule.Printer(), quotasSettings);
                }
                else
                {
                    printerQuota = _quotasService.GetPrinterQuota(_printer);
                    if (printerQuota == null)
                        printerQuota = _quotasService.GetDefaultPrinterQuota(_printer, quotasSettings);
                }

                return GetNewBalanceValues(printerQuota, quotasSettings);
            }
            else if (_objSyncBalancesValuesCorporative != null)
            {
                return CreateBalance(_objSyncBalancesValuesCorporative.PagesMono, _objSyncBalancesValuesCorporative.PagesColor, _objSyncBalancesValuesCorporative.Value);
            }
            else
            {
                return CreateBalance(_objUnsyncBalancesValuesCorporative.PagesMono, _objUnsyncBalancesValuesCorporative.PagesColor, _objUnsyncBalancesValuesCorporative.Value);
            }

        }

        /// <summary>
        /// An unlimited quota returns a bare "page" balance with no counts. Otherwise
        /// printerQuota.Balance is cast to the subtype that matches the unit type, so the two must
        /// agree. The enabled flag is false only for Disabled, and the block flag is true only for
        /// Blocking.
        /// </summary>
        private NewBalance GetNewBalanceValues(PrinterQuota printerQuota, QuotasSettings quotasSettings)
        {
            NewBalance newBalance = null;

            if (printerQuota.Unlimited)
                return new NewBalance("page");

            switch(quotasSettings.QuotaBalanceUnitType)
            {
                case JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.TotalPages:
                    newBalance = new NewBalance("page");
                    newBalance.pagesBalance = ((JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.TotalPagesQuotaBalance)printerQuota.Balance).TotalPages;
                    break;
                case JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.Color:
                    newBalance = new NewBalance("pagesMonoColor");
                    newBalance.pagesMonoBalance = ((JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.ColorQuotaBalance)printerQuota.Balance).MonoPages;
                    newBalance.pagesColorBalance = ((JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.ColorQuotaBalance)printerQuota.Balance).ColorPages;
                    break;
                case JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.Currency:
                    newBalance = new NewBalance("cost");
                    newBalance.costBalance = Convert.ToDouble(((JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.CurrencyQuotaBalance)printerQuota.Balance).CurrencyBalance);
                    break;
            }

            newBalance.enabled = quotasSettings.QuotasBehavior == QuotasBehavior.Disabled ? false : true;
            newBalance.block = quotasSettings.QuotasBehavior == QuotasBehavior.Blocking ? (printerQuota.Unlimited ? false : true) :false;

            return newBalance;
        }

        /// <summary>
        /// Has no printer-quota branch; it always reads the private synchronized or unsynchronized
        /// balance.
        /// </summary>
        public NewBalance GetPrivateBalance()
        {
            if (_objSyncBalancesValuesPrivate != null)
            {
                return CreateBalance(_objSyncBalancesValuesPrivate.PagesMono, _objSyncBalancesValuesPrivate.PagesColor, _objSyncBalancesValuesPrivate.Value);
            }
            else
            {
                return CreateBalance(_objUnsyncBalancesValuesPrivate.PagesMono, _objUnsyncBalancesValuesPrivate.PagesColor, _objUnsyncBalancesValuesPrivate.Value);
            }

        }

        

        /// <summary>
        /// A user with unlimited quota gets a bare "page" balance. Otherwise pagesBalance mirrors
        /// the mono count, because type 1 keeps its total in the mono field. The block flag follows
        /// quotas state 1, and the enabled flag is false only for state 0.
        /// </summary>
        private NewBalance CreateBalance(int pagesMono, int pagesColor, decimal value)
        {
            NewBalance newBalance = new NewBalance("page");
            if (objUser != null && objUser.UnlimitedQuota)
            {
                return newBalance;
            }

            newBalance.costBalance = Convert.ToDouble(value);
            newBalance.pagesColorBalance = pagesColor;
            newBalance.pagesMonoBalance = pagesMono;
            newBalance.pagesBalance = pagesMono;
            newBalance.quotaType = GetQuotasTypeName();

            if (objUser != null)
            {
                if (objUser.UnlimitedQuota)
                {
                    newBalance.block = false;
                }
                else
                {
                    newBalance.block = GetQuotasState() == 1 ? true : false;
                }
            }
            else
            {
                newBalance.block = GetQuotasState() == 1 ? true : false;
            }

            newBalance.enabled = GetQuotasState() == 0 ? false : true;

            return newBalance;
        }

        /// <summary>
        /// Credits apply only to cost quotas (type 3); any other type returns false and changes
        /// nothing. The synchronized balance is credited when one exists.
        /// </summary>
        public bool AddCredits(decimal value, bool isCorporative)
        {
            if (GetQuotasType() != 3)
            {
                return false;
            }
            if (isCorporative)
            {
                if (_objSyncBalancesValuesCorporative != null)
                {
                    return AddCreditsToSyncBalance(value, true);
                } else
                {
                    return AddCreditsToUnsyncBalance(value, true);
                }
            }
            else
            {
                if (_objSyncBalancesValuesPrivate != null)
                {
                    return AddCreditsToSyncBalance(value, false);
                } else
                {
                    return AddCreditsToUnsyncBalance(value, false);
                }
            }
        }

        /// <summary>
        /// Adds to the cached balance and saves it: inserted when its ID is 0, otherwise updated.
        /// </summary>
        private bool AddCreditsToUnsyncBalance(decimal value, bool IsCorporativePrepaidCard)
        {
            IRepositorioUnsyncBalancesValues repositorioUnsyncBalancesValues = new RepositorioAdoUnsyncBalancesValues();
            if (IsCorporativePrepaidCard)
            {
                _objUnsyncBalancesValuesCorporative.Value += value;
                if (_objUnsyncBalancesValuesCorporative.UnsyncBalancesValuesID == 0)
                {
                    repositorioUnsyncBalancesValues.Insert(_objUnsyncBalancesValuesCorporative);
                }
                else
                {
                    repositorioUnsyncBalancesValues.Update(_objUnsyncBalancesValuesCorporative);
                }
            }
            else
            {
                _objUnsyncBalancesValuesPrivate.Value += value;
                if (_objUnsyncBalancesValuesPrivate.UnsyncBalancesValuesID == 0)
                {
                    repositorioUnsyncBalancesValues.Insert(_objUnsyncBalancesValuesPrivate);
                }
                else
                {
                    repositorioUnsyncBalancesValues.Update(_objUnsyncBalancesValuesPrivate);
                }
            }
            return true;
        }

        /// <summary>
        /// Synchronized balances always come from stored rows, so an update is enough.
        /// </summary>
        private bool AddCreditsToSyncBalance(decimal value, bool IsCorporativePrepaidCard)
        {
            IRepositorioSyncBalancesValues repositorioSyncBalancesValues = new RepositorioAdoSyncBalancesValues();
            if (IsCorporativePrepaidCard)
            {
                _objSyncBalancesValuesCorporative.Value += value;
                repositorioSyncBalancesValues.Update(_objSyncBalancesValuesCorporative);
            }
            else
            {
                _objSyncBalancesValuesPrivate.Value += value;
                repositorioSyncBalancesValues.Update(_objSyncBalancesValuesPrivate);
            }
            return true;
        }

        /// <summary>
        /// Results in rising severity. DebitJob maps SUCCESS_AND_NOTIFY to a low-balance message
        /// and SUCCESS_AND_WARNING to an out-of-quota message with return 0, and DENY returns -1.
        /// </summary>
        private enum QuotasResult
        {
            SUCCESS,
            SUCCESS_AND_NOTIFY,
            SUCCESS_AND_WARNING,
            DENY
        }

        /// <summary>
        /// A value type, so DebitInSyncBalance and DebitInUnsyncBalance pass it to ProcessJob by
        /// ref and must copy the results back into the balance objects themselves.
        /// </summary>
        public struct QuotasData
        {
            public int pagesColorBalance { get; set; }
            public int pagesMonoBalance { get; set; }
            public decimal costBalance { get; set; }
        }

        /// <summary>
        /// Builds printer-quota settings from the QuotaInfo: behavior from state, unit from type,
        /// and only the corporate default balance. It throws ArgumentException for any unmapped
        /// state or type.
        /// </summary>
        private QuotasSettings GetPrinterQuotasSettings(QuotaInfo objQuotaInfo)
        {
            QuotasSettings quotasSettings = new QuotasSettings();
            quotasSettings.QuotasBehavior = GetQuotasBehavior(objQuotaInfo.QuotasState);
            quotasSettings.QuotaBalanceUnitType = GetQuotaBalanceUnitType(objQuotaInfo.QuotasType);
            quotasSettings.CorporativeDefaultBalance = GetDefaultQuotaBalance(objQuotaInfo, quotasSettings.QuotaBalanceUnitType);
            quotasSettings.QuotaWarningSettings = new QuotaWarningSettings
            {
                Enabled = objQuotaInfo.WarningEnabled,
                WarningValue = GetQuotaBalanceWarning(objQuotaInfo, quotasSettings.QuotaBalanceUnitType),
                WarningMessage = objQuotaInfo.WarningMessage,
                BlockMessage = objQuotaInfo.BlockMessage,
                WarningPopupMessage = objQuotaInfo.WarnMessage
            };
            return quotasSettings;
        }

        /// <summary>
        /// Reads the default strings from the cached _defaultQuotaInfo and parses them in the same
        /// formats as GetDefaultQuotasValues.
        /// </summary>
        private JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalance GetDefaultQuotaBalance(QuotaInfo objQuotaInfo, JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType quotaBalanceUnitType)
        {
            switch (quotaBalanceUnitType)
            {
                case JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.TotalPages:
                    return new JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.TotalPagesQuotaBalance() { TotalPages = Convert.ToInt32(_defaultQuotaInfo.DefaultCorporativeQuota) };
                case JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.Color:
                    string[] defaultCorporativeQuota = _defaultQuotaInfo.DefaultCorporativeQuota.Split('¬');
                    return new JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.ColorQuotaBalance() { MonoPages = Convert.ToInt32(defaultCorporativeQuota[0]), ColorPages = Convert.ToInt32(defaultCorporativeQuota[1]) };
                case JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.Currency:
                    return new JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.CurrencyQuotaBalance() { CurrencyBalance = Convert.ToDecimal(_defaultQuotaInfo.DefaultCorporativeQuota, CultureInfo.InvariantCulture) };
                default:
                    throw new ArgumentException("Invalid argument QuotaBalanceUnitType!");
            }
        }

        /// <summary>
        /// Page thresholds go through Convert.ToInt32, while the currency threshold is assigned
        /// directly.
        /// </summary>
        private JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalance GetQuotaBalanceWarning(QuotaInfo objQuotaInfo, JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType quotaBalanceUnitType)
        {
            switch (quotaBalanceUnitType)
            {
                case JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.TotalPages:
                    return new JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.TotalPagesQuotaBalance() { TotalPages = Convert.ToInt32(objQuotaInfo.WarningValue) };
                case JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.Color:
                    return new JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.ColorQuotaBalance() { ColorPages = Convert.ToInt32(objQuotaInfo.ColorWarningValue), MonoPages = Convert.ToInt32(objQuotaInfo.WarningValue) };
                case JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.Currency:
                    return new JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.CurrencyQuotaBalance() { CurrencyBalance = objQuotaInfo.WarningValue };
                default:
                    throw new ArgumentException("Invalid argument QuotaBalanceUnitType!");
            }
        }
        

        /// <summary>
        /// Maps 1, 2 and 3 to page, mono/color and currency units. Any other value, including 0
        /// when no QuotaInfo exists, throws.
        /// </summary>
        private JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType GetQuotaBalanceUnitType(int quotasType)
        {
            switch (quotasType)
            {
                case 1:
                    return JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.TotalPages;
                case 2:
                    return JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.Color;
                case 3:
                    return JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule.QuotaBalanceUnitType.Currency;
                default:
                    throw new ArgumentException("Invalid argument QuotasType!");
            }
        }

        /// <summary>
        /// States -2 and 0 both mean disabled. Only 1, 4 and those two are accepted.
        /// </summary>
        private JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotasBehavior GetQuotasBehavior(int quotasState)
        {
            switch (quotasState)
            {
                case -2: case 0:
                    return JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotasBehavior.Disabled;
                case 1:
                    return JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotasBehavior.Blocking;
                case 4:
                    return JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotasBehavior.NonBlocking;
                default:
                    throw new ArgumentException("Invalid argument QuotasState!");
            }
        }
    }
}
