/*
 * Base for quotas that own one QuotaBalance. The constructor and the Balance setter refuse null,
 * and the QuotaID setter pushes the ID down into the current balance. CopyTo copies the Unlimited
 * flag and the balance into another quota of the same runtime type. Subclasses report their kind
 * through GetQuotasType.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule
{
    public abstract class Quota
    {
        private QuotaBalance _balance;
        private int _quotaID;

        public abstract QuotasType GetQuotasType();

        public int QuotaID
        {
            get => _quotaID;
            set
            {
                _quotaID = value;
                // Only the balance present at assignment gets the ID; a balance assigned later
                // keeps its own QuotaID, so set Balance before QuotaID.
                if (_balance != null)
                {
                    _balance.QuotaID = _quotaID;
                }
            }
        }

        public bool Unlimited { get; set; }
        public QuotaBalance Balance
        {
            get => _balance;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("QuotaBalance cannot be null!");
                }
                _balance = value;
            }
        }

        public Quota(QuotaBalance balance)
        {
            Balance = balance ?? throw new ArgumentNullException("QuotaBalance cannot be null.");
        }

        protected Quota(){}

        public virtual void CopyTo(Quota quota)
        {
            if (quota   == null ||
                Balance == null)
            {
                throw new ArgumentNullException();
            }
            // The runtime types must match exactly; an instance of a different subclass is
            // rejected even though both are Quota.
            if (quota.GetType() != GetType())
            {
                throw new ArgumentException();
            }
            // QuotaID is not copied; only the flag and the balance contents move to the target.
            quota.Unlimited = Unlimited;
            Balance.CopyTo(quota.Balance);
        }
    }
}
