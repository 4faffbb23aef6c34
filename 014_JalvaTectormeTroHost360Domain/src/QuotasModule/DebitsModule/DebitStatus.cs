/*
 * Debit outcomes: success, success with a quota notice, or exceeded.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule
{
    public enum DebitStatus
    {
        Success,
        SuccessAndLowQuotaWarning,
        SuccessAndOutOfQuotaAlert,
        QuotaExceeded
    }
}
