/*
 * Tracks a page balance split into mono and color counts and implements the QuotaBalance
 * operations on both counts together. Debit takes a print job's pages off the balance and then
 * classifies the result against the quota settings. DebitExceedsQuota checks a batch of jobs
 * without changing anything. GetQuotaBalanceDeficit, SubtractDifference and Refund do
 * component-wise arithmetic, and a limit counts as crossed as soon as either count crosses it.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule
{
    public class ColorQuotaBalance : QuotaBalance
    {
        public int ColorPages { get; set; }
        public int MonoPages { get; set; }

        public ColorQuotaBalance(int monoPages, int colorPages)
        {
            MonoPages = monoPages;
            ColorPages = colorPages;
        }

        public ColorQuotaBalance()
        {
            MonoPages = 0;
            ColorPages = 0;
        }

        /// <summary>
        /// Runs the base copy first and then casts the target, so a target that is not a
        /// ColorQuotaBalance throws InvalidCastException.
        /// </summary>
        public override void CopyTo(QuotaBalance quotaBalance)
        {
            base.CopyTo(quotaBalance);
            ((ColorQuotaBalance) quotaBalance).MonoPages = MonoPages;
            ((ColorQuotaBalance) quotaBalance).ColorPages = ColorPages;
        }

        public override bool IsEqual(QuotaBalance quotaBalance)
        {
            // The is test makes a null or differently typed balance compare as unequal rather than
            // throw.
            return quotaBalance is ColorQuotaBalance &&
                   ((ColorQuotaBalance) quotaBalance).MonoPages == MonoPages &&
                   ((ColorQuotaBalance) quotaBalance).ColorPages == ColorPages;
        }

        public override QuotaBalanceUnitType GetQuotaBalanceUnitType()
        {
            return QuotaBalanceUnitType.Color;
        }

        protected override QuotaBalance HandledClone()
        {
            return new ColorQuotaBalance
            {
                ColorPages = ColorPages,
                MonoPages = MonoPages
            };
        }

        /// <summary>
        /// Subtracts before any check, so the balance is reduced even when QuotaExceeded is
        /// returned. Example: a balance of 10 mono and 5 color, debited 3 mono and 6 color, becomes
        /// 7 and -1. Under Blocking the result is QuotaExceeded; any other behavior falls through
        /// to SuccessAndOutOfQuotaAlert because color is at or below zero.
        /// </summary>
        public override DebitStatus Debit(DebitJob debitJob, QuotasSettings settings, bool forceDebit)
        {
            MonoPages -= debitJob.MonoPages;
            ColorPages -= debitJob.ColorPages;

            // A forced debit skips every check and reports plain Success.
            if (forceDebit)
            {
                return DebitStatus.Success;
            }
            else if (IsQuotaExceeded() && settings.QuotasBehavior == QuotasBehavior.Blocking)
            {
                return DebitStatus.QuotaExceeded;
            }
            else if (HasOutOfQuotaAlert())
            {
                return DebitStatus.SuccessAndOutOfQuotaAlert;
            }
            else if (HasLowQuotaWarning(settings))
            {
                return DebitStatus.SuccessAndLowQuotaWarning;
            }
            else
            {
                return DebitStatus.Success;
            }
        }

        protected override bool IsQuotaExceeded()
        {
            if (MonoPages < 0) return true;
            if (ColorPages < 0) return true;

            return false;
        }

        protected override bool HasLowQuotaWarning(QuotasSettings settings)
        {
            // WarningValue must be a ColorQuotaBalance here, or the cast throws
            // InvalidCastException. The thresholds are inclusive: with a mono threshold of 20, a
            // balance of exactly 20 mono pages already warns.
            if (settings.QuotaWarningSettings.Enabled)
            {
                if (MonoPages <= ((ColorQuotaBalance) settings.QuotaWarningSettings.WarningValue).MonoPages)
                {
                    return true;
                }
                if (ColorPages <= ((ColorQuotaBalance) settings.QuotaWarningSettings.WarningValue).ColorPages)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike IsQuotaExceeded, zero counts here: exactly 0 pages in either count raises the
        /// alert.
        /// </summary>
        protected override bool HasOutOfQuotaAlert()
        {
            if (MonoPages <= 0) return true;
            if (ColorPages <= 0) return true;

            return false;
        }

        /// <summary>
        /// Works on local copies, so the balance itself is unchanged; an empty list returns true
        /// only if a count is already negative.
        /// </summary>
        public override bool DebitExceedsQuota(List<DebitJob> debitJobs)
        {
            var newMonoPages = MonoPages;
            var newColorPages = ColorPages;

            foreach (var debitJob in debitJobs)
            {
                newMonoPages -=  debitJob.MonoPages;
                newColorPages -= debitJob.ColorPages;
            }

            if (newMonoPages < 0 ||
                newColorPages < 0)
            {
                return true;
            }

            return false;
        }

        public override QuotaBalance GetQuotaBalanceDeficit(QuotaBalance quotaBalance)
        {
            var difference = quotaBalance as ColorQuotaBalance;
            if (difference == null)
            {
                throw new ArgumentException();
            }

            // The result is this balance minus the argument, built on a clone so neither input
            // changes: 10 mono and 5 color minus 4 and 8 gives 6 and -3.
            var deficit = Clone() as ColorQuotaBalance;
            deficit.MonoPages = deficit.MonoPages - difference.MonoPages;
            deficit.ColorPages = deficit.ColorPages - difference.ColorPages;

            return deficit;
        }

        public override void SubtractDifference(QuotaBalance difference)
        {
            var subtractedBalance = difference as ColorQuotaBalance;
            if (subtractedBalance == null)
            {
                throw new ArgumentException();
            }

            MonoPages -= subtractedBalance.MonoPages;
            ColorPages -= subtractedBalance.ColorPages;
        }

        /// <summary>
        /// Adds the debit's pages back, undoing a prior debit of the same amounts.
        /// </summary>
        public override void Refund(Debit refundDebit)
        {
            ColorPages += refundDebit.ColorPages;
            MonoPages += refundDebit.MonoPages;
        }
    }
}
