using System;

namespace JalvaTec.tormeTro.Host.Cache.Business.Licenses
{
    /// <summary>
    /// Count of printers a releaser server reported, kept until it is sent to the data center.
    /// </summary>
    public class ReleaserLicensePrinters
    {
        public int ReleaserLicensePrintersID { get; set; }
        public string StrongName { get; set; }
        public string HostName { get; set; }
        public int PrintersCount { get; set; }
        public string IpAddress { get; set; }
        public DateTime LastDateSynced { get; set; }
    }
}
