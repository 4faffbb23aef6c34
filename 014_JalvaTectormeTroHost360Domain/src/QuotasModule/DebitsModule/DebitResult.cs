namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule
{
    /// <summary>
    /// Outcome of charging a job: the debit to store, the quota with its lowered balance and the
    /// status of the charge.
    /// </summary>
    public class DebitResult
    {
        public Debit Debit { get; set; }
        public Quota Quota { get; set; }
        public DebitStatus Status { get; set; }
    }
}
