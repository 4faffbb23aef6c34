namespace JalvaTec.tormeTro.Common.Metadata.EventLogs2
{
    /// <summary>
    /// One network interface of the computer that wrote the event log. Values are kept as plain
    /// strings, with no format check on IP, mask or MAC.
    /// </summary>
    public class NetworkAddress
    {
        private string _ip;
        private string _mask;
        private string _macAddress;

        #region Construtores

        public NetworkAddress()
        {
            _ip = string.Empty;
            _mask = string.Empty;
            _macAddress = string.Empty;
        }

        public NetworkAddress(string ip, string mask, string macAddress)
        {
            _ip = ip;
            _mask = mask;
            _macAddress = macAddress;
        }

        #endregion

        #region Propriedades

        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public string Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }

        public string MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }

        #endregion
    }
}
