/*
 * Groups five decimal cost figures for a job: original, duplex, mono, mono plus duplex, and color.
 * Each starts at zero.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    public class JobCost
    {
        public decimal Original
        {
            get;
            set;
        }

        public decimal Duplex
        {
            get;
            set;
        }

        public decimal Mono
        {
            get;
            set;
        }

        public decimal MonoAndDuplex
        {
            get;
            set;
        }

        public decimal Color
        {
            get;
            set;
        }
    }
}
