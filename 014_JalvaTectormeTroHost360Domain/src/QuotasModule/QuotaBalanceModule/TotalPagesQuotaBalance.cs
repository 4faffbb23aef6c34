using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule
{
    /// <summary>
    /// Balance holding one page count for mono and colour pages together; it may go negative
    /// after a debit.
    /// </summary>
    public class TotalPagesQuotaBalance : QuotaBalance
    {
        public int TotalPages { get; set; }

        public TotalPagesQuotaBalance(int totalPages)
        {
            TotalPages = totalPages;
        }

        public TotalPagesQuotaBalance()
        {
            TotalPages = 0;
        }

        /// <summary>
        /// The target must be a TotalPagesQuotaBalance or the cast throws InvalidCastException.
        /// </summary>
        public override void CopyTo(QuotaBalance quotaBalance)
        {
            base.CopyTo(quotaBalance);
            ((TotalPagesQuotaBalance) quotaBalance).TotalPages = TotalPages;
        }

        public override bool IsEqual(QuotaBalance quotaBalance)
        {
            return quotaBalance is TotalPagesQuotaBalance &&
                   ((TotalPagesQuotaBalance) quotaBalance).TotalPages == TotalPages;
        }

        public override QuotaBalanceUnitType GetQuotaBalanceUnitType()
        {
            return QuotaBalanceUnitType.TotalPages;
        }

        protected override QuotaBalance HandledClone()
        {
            return new TotalPagesQuotaBalance
            {
                TotalPages = TotalPages
            };
        }

        /// <summary>
        /// Mono and colour pages are both subtracted before any check, as in ColorQuotaBalance;
        /// checks run in order: forced, blocked, out of quota, low.
        /// </summary>
        public override DebitStatus Debit(DebitJob debitJob, QuotasSettings settings, bool forceDebit)
        {
            TotalPages -= debitJob.MonoPages + debitJob.ColorPages;

            return GetDebitStatus(settings, forceDebit);
        }

        protected override bool IsQuotaExceeded()
        {
            return TotalPages < 0;
        }

        /// <summary>
        /// WarningValue must be a TotalPagesQuotaBalance; reaching the threshold itself warns.
        /// </summary>
        protected override bool HasLowQuotaWarning(QuotasSettings settings)
        {
            return settings.QuotaWarningSettings.Enabled &&
                   TotalPages <= ((TotalPagesQuotaBalance) settings.QuotaWarningSettings.WarningValue).TotalPages;
        }

        protected override bool HasOutOfQuotaAlert()
        {
            return TotalPages <= 0;
        }

        /// <summary>
        /// Tries the debits without changing the balance.
        /// </summary>
        public override bool DebitExceedsQuota(List<DebitJob> debitJobs)
        {
            var newTotalPages = TotalPages;

            foreach (var debitJob in debitJobs)
            {
                newTotalPages -= debitJob.MonoPages + debitJob.ColorPages;
            }

            return newTotalPages < 0;
        }

        /// <summary>
        /// Returns a new balance of this minus the given one; this balance is unchanged.
        /// </summary>
        public override QuotaBalance GetQuotaBalanceDeficit(QuotaBalance quotaBalance)
        {
            var difference = quotaBalance as TotalPagesQuotaBalance;
            if (difference == null)
            {
                throw new ArgumentException();
            }

            var deficit = Clone() as TotalPagesQuotaBalance;
            deficit.TotalPages = deficit.TotalPages - difference.TotalPages;

            return deficit;
        }

        public override void SubtractDifference(QuotaBalance difference)
        {
            var subtractedBalance = difference as TotalPagesQuotaBalance;
            if (subtractedBalance == null)
            {
                throw new ArgumentException();
            }

            TotalPages -= subtractedBalance.TotalPages;
        }

        /// <summary>
        /// Adds the refunded pages back with no upper limit.
        /// </summary>
        public override void Refund(Debit refundDebit)
        {
            TotalPages += refundDebit.TotalPages;
        }
    }
}
