/*
 * Models a quota balance. The constructor sets only quotaType, so the flags stay false and every
 * balance stays at zero until assigned.
 */
namespace tormeTro.Host.Tools.TroubleshootTool.HostModule.Models
{
    public class NewBalance
    {
        public bool enabled { get; set; }
        public bool block { get; set; }
        public string quotaType { get; set; }
        public int pagesColorBalance { get; set; }
        public int pagesMonoBalance { get; set; }
        public int pagesBalance { get; set; }
        public double costBalance { get; set; }

        public NewBalance(string quotaType)
        {
            this.quotaType = quotaType;
        }
    }
}
