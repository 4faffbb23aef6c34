namespace JalvaTec.tormeTro.Host.Administration
{
    /// <summary>
    /// The JalvaTec data centers the hybrid MPS settings can choose. Each one serves the host's
    /// file services (printer events, print logs, status logs, control, mobile and host) from one
    /// address, kept in URlsDatacenterJalvaTec; FormConfigHybridServer recognises the chosen data
    /// center again from that address.
    /// </summary>
    static partial class Program
    {
        private const string BRAZIL_DC = "ws.datacenter.example";
        private const string BRAZIL_DC2 = "ws-br2.datacenter.example";
        private const string EUROPE_DC = "ws-eu.datacenter.example";
        private const string USA_DC = "ws-us.datacenter.example";

        public static void UseBrazilDC()
        {
            UseDatacenter(BRAZIL_DC);
        }

        public static void UseBrazilDC2()
        {
            UseDatacenter(BRAZIL_DC2);
        }

        public static void UseEuropeDC()
        {
            UseDatacenter(EUROPE_DC);
        }

        public static void UseUSADC()
        {
            UseDatacenter(USA_DC);
        }

        private static void UseDatacenter(string serverAddress)
        {
            Business.ServerSettings.URlsDatacenterJalvaTec.NPA_JalvaTec_Server = serverAddress;
            Business.ServerSettings.URlsDatacenterJalvaTec.NPL_JalvaTec_Server = serverAddress;
            Business.ServerSettings.URlsDatacenterJalvaTec.NSL_JalvaTec_Server = serverAddress;
            Business.ServerSettings.URlsDatacenterJalvaTec.Control_JalvaTec_Server = serverAddress;
            Business.ServerSettings.URlsDatacenterJalvaTec.Mobile_JalvaTec_Server = serverAddress;
            Business.ServerSettings.URlsDatacenterJalvaTec.Host_JalvaTec_Server = serverAddress;
        }
    }
}
