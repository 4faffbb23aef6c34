/*
 * Who a job is billed to. Corporative and Private are numbered the opposite way from
 * PolicyBillingTargets.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    public enum JobBillingTarget
    {
        Corporative = 1, 
        Private = 2,
        Account = 3
    }
}
