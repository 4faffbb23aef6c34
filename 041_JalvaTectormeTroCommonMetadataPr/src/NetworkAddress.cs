namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Holds one network interface as plain strings; no format check is made on the IP, mask or
    /// MAC.
    /// </summary>
    public class NetworkAddress
    {
        #region Fields
        private string _ip;
        private string _mask;
        private string _macAddress;
        #endregion Fields

        #region Construtors
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkAddress"/> class.
        /// </summary>
        public NetworkAddress()
        {
            // Defaults are empty strings, so a default instance never exposes null.
            _ip = string.Empty;
            _mask = string.Empty;
            _macAddress = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkAddress"/> class.
        /// </summary>
        /// <param name="ip">IP do endereço de rede.</param>
        /// <param name="mask">Mascara do endereço de rede.</param>
        /// <param name="macAddress">Endereço MAC da rede.</param>
        public NetworkAddress(string ip, string mask, string macAddress)
        {
            // Values are kept exactly as given, including null.
            _ip = ip;
            _mask = mask;
            _macAddress = macAddress;
        }
        #endregion Construtors

        #region Properties
        /// <summary>
        /// Gets or sets the IP.
        /// </summary>
        /// <value>The IP.</value>
        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        /// <summary>
        /// Gets or sets the mask.
        /// </summary>
        /// <value>The mask.</value>
        public string Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }

        /// <summary>
        /// Gets or sets the mac address.
        /// </summary>
        /// <value>The mac address.</value>
        public string MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }
        #endregion Properties
    }
}
