/*
 * Pairs one Debit with one JobAuthorization so both can be passed around together; the constructor
 * sets both settable properties.
 */
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class DebitJobAuthorization
    {
        public Debit Debit { get; set; }
        public JobAuthorization JobAuthorization { get; set; }

        public DebitJobAuthorization(Debit debit, JobAuthorization jobAuthorization)
        {
            JobAuthorization = jobAuthorization;
            this.Debit = debit;
        }
    }
}
