using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Describes one workstation in a print log: operating system, client identity, station name
    /// and its network addresses.
    /// </summary>
    public class ComputerMetadata
    {
        #region Fields
        private string _operationalSystem;
        private string _strongName;
        private string _computerName;
        private List<NetworkAddress> _networksAddresses;
        #endregion Fields

        #region Construtors
        /// <summary>
        /// Initializes a new instance of the <see cref="ComputerMetadata"/> class.
        /// </summary>
        public ComputerMetadata()
        {
            // Fields start empty rather than null, so callers can read any property of a default
            // instance without a null check.
            _operationalSystem = string.Empty;
            _strongName = string.Empty;
            _computerName = string.Empty;
            // A machine may have several network addresses; the list starts empty and is never
            // null unless a caller assigns null through the setter.
            _networksAddresses = new List<NetworkAddress>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComputerMetadata"/> class.
        /// </summary>
        /// <param name="os">Versão do Sistema operacional da máquina.</param>
        /// <param name="strongName">Identificação do cliente.</param>
        /// <param name="computerName">Nome da estação.</param>
        public ComputerMetadata(string os, string strongName, string computerName)
        {
            // Arguments are stored as given, with no null or empty check, unlike the parameterless
            // constructor.
            _operationalSystem = os;
            _strongName = strongName;
            _computerName = computerName;
            _networksAddresses = new List<NetworkAddress>();
        }
        #endregion Construtors

        #region Properties
        /// <summary>
        /// Gets or sets the operational system.
        /// </summary>
        /// <value>The operational system.</value>
        public string OperationalSystem
        {
            get { return _operationalSystem; }
            set { _operationalSystem = value; }
        }

        /// <summary>
        /// Gets or sets the name of the strong.
        /// </summary>
        /// <value>The name of the strong.</value>
        public string StrongName
        {
            get { return _strongName; }
            set { _strongName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the computer.
        /// </summary>
        /// <value>The name of the computer.</value>
        public string ComputerName
        {
            get { return _computerName; }
            set { _computerName = value; }
        }

        /// <summary>
        /// Gets or sets the networks addresses.
        /// </summary>
        /// <value>The networks addresses.</value>
        public List<NetworkAddress> NetworksAddresses
        {
            get { return _networksAddresses; }
            // The setter replaces the whole list; callers holding the old list keep their own
            // reference.
            set { _networksAddresses = value; }
        }
        #endregion Properties
    }
}
