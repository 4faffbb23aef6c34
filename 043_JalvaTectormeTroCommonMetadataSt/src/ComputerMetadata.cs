/*
 * Holds one computer's operating system, strong name and computer name, plus a list of its
 * NetworkAddress entries. Both constructors create an empty list, so NetworksAddresses starts
 * non-null.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
    public class ComputerMetadata
    {
        private string _operationalSystem;
        private string _strongName;
        private string _computerName;
        private List<NetworkAddress> _networksAddresses;

        #region Construtores

        public ComputerMetadata()
        {
            _operationalSystem = string.Empty;
            _strongName = string.Empty;
            _computerName = string.Empty;
            _networksAddresses = new List<NetworkAddress>();
        }

        /// <summary>
        /// Stores the three strings as given, without checks, so null arguments stay null. Only the
        /// address list is created here.
        /// </summary>
        public ComputerMetadata(string os, string strongName, string computerName)
        {
            _operationalSystem = os;
            _strongName = strongName;
            _computerName = computerName;
            _networksAddresses = new List<NetworkAddress>();
        }

        #endregion

        #region Propriedades

        public string OperationalSystem
        {
            get { return _operationalSystem; }
            set { _operationalSystem = value; }
        }

        public string StrongName
        {
            get { return _strongName; }
            set { _strongName = value; }
        }

        public string ComputerName
        {
            get { return _computerName; }
            set { _computerName = value; }
        }
        
        /// <summary>
        /// Returns the same list instance, so callers add addresses to it directly. The setter can
        /// replace it, including with null.
        /// </summary>
        public List<NetworkAddress> NetworksAddresses
        {
            get { return _networksAddresses; }
            set { _networksAddresses = value; }
        }

        #endregion
    }
}
