using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule
{
    /// <summary>
    /// Balance holding a money value charged by job cost; it may go negative after a debit.
    /// </summary>
    public class CurrencyQuotaBalance : QuotaBalance
    {
        public decimal CurrencyBalance { get; set; }

        public CurrencyQuotaBalance(decimal currencyBalance)
        {
            CurrencyBalance = currencyBalance;
        }

        public CurrencyQuotaBalance()
        {
            CurrencyBalance = 0;
        }

        /// <summary>
        /// The target must be a CurrencyQuotaBalance or the cast throws InvalidCastException.
        /// </summary>
        public override void CopyTo(QuotaBalance quotaBalance)
        {
            base.CopyTo(quotaBalance);
            ((CurrencyQuotaBalance) quotaBalance).CurrencyBalance = CurrencyBalance;
        }

        public override bool IsEqual(QuotaBalance quotaBalance)
        {
            return quotaBalance is CurrencyQuotaBalance &&
                   ((CurrencyQuotaBalance) quotaBalance).CurrencyBalance == CurrencyBalance;
        }

        public override QuotaBalanceUnitType GetQuotaBalanceUnitType()
        {
            return QuotaBalanceUnitType.Currency;
        }

        protected override QuotaBalance HandledClone()
        {
            return new CurrencyQuotaBalance
            {
                CurrencyBalance = CurrencyBalance
            };
        }

        /// <summary>
        /// The job cost is subtracted before any check, as in ColorQuotaBalance; checks run in
        /// order: forced, blocked, out of quota, low.
        /// </summary>
        public override DebitStatus Debit(DebitJob debitJob, QuotasSettings settings, bool forceDebit)
        {
            CurrencyBalance -= debitJob.CurrencyValue;

            return GetDebitStatus(settings, forceDebit);
        }

        protected override bool IsQuotaExceeded()
        {
            return CurrencyBalance < 0;
        }

        /// <summary>
        /// WarningValue must be a CurrencyQuotaBalance; reaching the threshold itself warns.
        /// </summary>
        protected override bool HasLowQuotaWarning(QuotasSettings settings)
        {
            return settings.QuotaWarningSettings.Enabled &&
                   CurrencyBalance <= ((CurrencyQuotaBalance) settings.QuotaWarningSettings.WarningValue).CurrencyBalance;
        }

        protected override bool HasOutOfQuotaAlert()
        {
            return CurrencyBalance <= 0;
        }

        /// <summary>
        /// Tries the debits without changing the balance.
        /// </summary>
        public override bool DebitExceedsQuota(List<DebitJob> debitJobs)
        {
            var newCurrencyBalance = CurrencyBalance;

            foreach (var debitJob in debitJobs)
            {
                newCurrencyBalance -= debitJob.CurrencyValue;
            }

            return newCurrencyBalance < 0;
        }

        /// <summary>
        /// Returns a new balance of this minus the given one; this balance is unchanged.
        /// </summary>
        public override QuotaBalance GetQuotaBalanceDeficit(QuotaBalance quotaBalance)
        {
            var difference = quotaBalance as CurrencyQuotaBalance;
            if (difference == null)
            {
                throw new ArgumentException();
            }

            var deficit = Clone() as CurrencyQuotaBalance;
            deficit.CurrencyBalance = deficit.CurrencyBalance - difference.CurrencyBalance;

            return deficit;
        }

        public override void SubtractDifference(QuotaBalance difference)
        {
            var subtractedBalance = difference as CurrencyQuotaBalance;
            if (subtractedBalance == null)
            {
                throw new ArgumentException();
            }

            CurrencyBalance -= subtractedBalance.CurrencyBalance;
        }

        /// <summary>
        /// Adds the refunded value back with no upper limit.
        /// </summary>
        public override void Refund(Debit refundDebit)
        {
            CurrencyBalance += refundDebit.CurrencyValue;
        }
    }
}
