/*
 * Carries the data of one job that the policy filter rules read: page counts, copies, cost, title,
 * size, quality and origin application, plus derived page totals.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    public class Job
    {
        public Int32 JobID { get; set; }
        public Int32 SpoolJobID { get; set; }
        public string SpoolFormat { get; set; }
        public DateTime PrintDate { get; set; }
        public Int32 PaperSizeID { get; set; }
        public Int32 TargetAccountID { get; set; }
        public JobBillingTarget BillingTarget { get; set; }
        public JobType Type { get; set; }
        public String Title { get; set; }
        public Int32 OriginPrintApplicationID { get; set; }
        public Int32 ColorPages { get; set; }
        public Int32 MonoPages { get; set; }
        public Int32 Copies { get; set; }
        /// <summary>
        /// Example: 3 color pages and 7 mono pages give 10.
        /// </summary>
        public Int32 TotalPages { get { return this.ColorPages + this.MonoPages; } }
        /// <summary>
        /// With Copies set to 2, the 10 pages above give 20. TotalPagesPolicyFilterRule tests this
        /// value.
        /// </summary>
        public Int32 TotalPagesIncludingCopies { get { return this.TotalPages * this.Copies; } }
        public Boolean IsLastPageColor { get; set; }
        public Boolean IsDuplex { get; set; }
        public Int32 Quality { get; set; }
        public Int32 Size { get; set; }
        public Decimal CurrentCost { get; set; }
        public JobCost Costs { get; set; }
        public bool IgnoreMonoConversion { get; set; }
        public bool IgnoreDuplexConversion { get; set; }


        public Job()
        {
            // Defaults to one copy, so the total with copies equals the page total. Costs is also
            // set here, so it is never null on a new job.
            Copies = 1;
            Costs = new JobCost();
        }
    }
}
