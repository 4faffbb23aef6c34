/*
 * How quotas act: blocking, non-blocking or disabled, as powers of two.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule
{
    public enum QuotasBehavior
    {
        Blocking = 1,
        NonBlocking = 2,
        Disabled = 4,
    }
}
