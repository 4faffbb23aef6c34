/*
 * Holds a remote printer's name, sharing, address and driver details as plain settable string
 * properties with no logic or defaults.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class AccessRemotePrinterInfo
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string server { get; set; }
        public string shared { get; set; }
        public string address { get; set; }
        public string driver { get; set; }
    }
}
