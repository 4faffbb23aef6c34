/*
 * Kinds of job, numbered from 1. SentFax is 5 here but 8 in PolicyJobType.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    public enum JobType
    {
        Print = 1,
        Copy = 2,
        ReceivedFax = 3,
        Scan = 4,
        SentFax = 5
    }
}
