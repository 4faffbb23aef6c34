using System;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.HostUtils;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.SharedQuotaUtils
{
    /// <summary>
    /// Shared quotas live on the server, one balance per cost account: this helper reads the
    /// balance of an account and debits it through the server's shared quotas API, with the
    /// cache's quota settings (QuotasState as behavior, QuotasType as unit).
    /// </summary>
    public class SharedQuotaHelper
    {
        private readonly SharedQuotasApi _api;

        public SharedQuotaHelper()
        {
            _api = new SharedQuotasApi(HostSettings.GetServerAddres());
        }

        /// <summary>
        /// The account's balance in the unit of the quota settings (1 pages, 2 mono and color
        /// pages, 3 currency); block is set when the quotas block.
        /// </summary>
        public NewBalance GetAccoutQuota(string logonName, string domainName, int accountId, QuotaInfo quotaInfo)
        {
            var command = new SharedQuotaGetBalanceCommand
            {
                EnterpriseKey = HostSettings.GetEnterpriseKey(),
                BehaviorType = quotaInfo.QuotasState,
                UnitType = quotaInfo.QuotasType,
                DomainName = domainName,
                LogonName = logonName,
                AccountID = accountId
            };

            var balance = JsonHelper.Deserialize<SharedQuotaBalanceModel>(_api.GetAccountQuota(command));

            NewBalance newBalance;
            switch (quotaInfo.QuotasType)
            {
                case 1:
                    newBalance = new NewBalance("page") { pagesBalance = balance.TotalPages };
                    break;
                case 2:
                    newBalance = new NewBalance("pagesMonoColor") { pagesMonoBalance = balance.PagesMono, pagesColorBalance = balance.PagesColor };
                    break;
                default:
                    newBalance = new NewBalance("cost") { costBalance = balance.MoneyValue };
                    break;
            }

            newBalance.block = quotaInfo.QuotasState == 1;
            return newBalance;
        }

        /// <summary>
        /// Debits the job from the shared quota of its account; the answer is the server's
        /// result message (SharedQuotaResultMessageModel) as JSON.
        /// </summary>
        public string DebitJob(string logonName, string domainName, User user, Job job, PrinterDevice printerDevice, QuotaInfo quotaInfo, long transactionId)
        {
            var command = new SharedQuotasDebitCommand
            {
                EnterpriseKey = HostSettings.GetEnterpriseKey(),
                BehaviorType = quotaInfo.QuotasState,
                UnitType = quotaInfo.QuotasType,
                QuotaDebitHostID = transactionId,
                UserID = user == null ? 0 : user.UserID,
                DomainName = domainName,
                LogonName = logonName,
                AccountID = job.accountId.ToString(),
                PrinterID = printerDevice == null ? string.Empty : printerDevice.PrinterDeviceID.ToString(),
                UsedDateTime = DateTime.Now,
                TotalPages = job.monoPages + job.colorPages,
                PagesMono = job.monoPages,
                PagesColor = job.colorPages,
                MoneyValue = job.jobCost
            };

            return _api.SendDebit(command);
        }

        /// <summary>
        /// Replaces the values of a debit already sent (a job printed with other values than
        /// authorized).
        /// </summary>
        public string UpdateDebit(long quotaDebitHostId, int totalPages, int pagesColor, int pagesMono, decimal moneyValue)
        {
            return _api.UpdateDebit(new AccountUpdateDebitCommand
            {
                EnterpriseKey = HostSettings.GetEnterpriseKey(),
                QuotaDebitHostID = quotaDebitHostId,
                TotalPages = totalPages,
                PagesColor = pagesColor,
                PagesMono = pagesMono,
                MoneyValue = moneyValue
            });
        }
    }
}
