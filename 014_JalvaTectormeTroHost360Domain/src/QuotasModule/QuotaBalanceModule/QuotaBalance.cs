using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule
{
    /// <summary>
    /// Balance of a quota in one unit (total pages, colour and mono pages, or currency). It shares
    /// its QuotaID with the quota that owns it.
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(QuotaBalanceJsonConverter))]
    public abstract class QuotaBalance
    {
        public int QuotaID { get; set; }

        /// <summary>
        /// An empty balance of the kind that holds the given unit.
        /// </summary>
        public static QuotaBalance GetInstance(QuotaBalanceUnitType quotaBalanceUnitType)
        {
            switch (quotaBalanceUnitType)
            {
                case QuotaBalanceUnitType.TotalPages:
                    return new TotalPagesQuotaBalance();
                case QuotaBalanceUnitType.Color:
                    return new ColorQuotaBalance();
                case QuotaBalanceUnitType.Currency:
                    return new CurrencyQuotaBalance();
                default:
                    throw new ArgumentOutOfRangeException(nameof(quotaBalanceUnitType), quotaBalanceUnitType, null);
            }
        }

        public abstract QuotaBalanceUnitType GetQuotaBalanceUnitType();

        /// <summary>
        /// Copies the amounts into a balance of the same kind; QuotaID is not copied.
        /// </summary>
        public virtual void CopyTo(QuotaBalance quotaBalance)
        {
            if (quotaBalance == null)
            {
                throw new ArgumentNullException(nameof(quotaBalance));
            }
            if (quotaBalance.GetType() != GetType())
            {
                throw new ArgumentException();
            }
        }

        public abstract bool IsEqual(QuotaBalance quotaBalance);

        /// <summary>
        /// A copy of the amounts with the same QuotaID.
        /// </summary>
        public QuotaBalance Clone()
        {
            var clone = HandledClone();
            clone.QuotaID = QuotaID;
            return clone;
        }

        protected abstract QuotaBalance HandledClone();

        public abstract DebitStatus Debit(DebitJob debitJob, QuotasSettings settings, bool forceDebit);

        /// <summary>
        /// The status of a debit already subtracted, as ColorQuotaBalance.Debit works it out:
        /// forced, blocked, out of quota, low, in that order.
        /// </summary>
        protected DebitStatus GetDebitStatus(QuotasSettings settings, bool forceDebit)
        {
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
            return DebitStatus.Success;
        }

        protected abstract bool IsQuotaExceeded();

        protected abstract bool HasLowQuotaWarning(QuotasSettings settings);

        protected abstract bool HasOutOfQuotaAlert();

        public abstract bool DebitExceedsQuota(List<DebitJob> debitJobs);

        public abstract QuotaBalance GetQuotaBalanceDeficit(QuotaBalance quotaBalance);

        public abstract void SubtractDifference(QuotaBalance difference);

        public abstract void Refund(Debit refundDebit);
    }
}
