/*
 * Job purpose, with Corporative = 1 and Private = 2, the same numbers as JobBillingTarget.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    public enum PurposeType
    {
        Corporative = 1,
        Private = 2
    }
}
