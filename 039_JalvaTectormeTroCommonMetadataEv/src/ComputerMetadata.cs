/*
 * Holds the computer section of a log as plain settable values. LogsManager fills one from the
 * ComputerMetadata element when loading and passes it to XMLManager.BuildXMLComputer when writing.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.EventLogs2
{
    /// <summary>
    /// Describes the computer that wrote the event log: operating system, strong name, station
    /// name and its network addresses. Every field starts empty rather than null.
    /// </summary>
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
        /// Stores the arguments as given, so a null string stays null here, unlike with the
        /// parameterless constructor. The address list is still created empty, so addresses can be
        /// added at once.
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
        /// The setter stores the caller's list reference, so null can be put back here.
        /// LogsManager.Process only adds to the list that the constructor created.
        /// </summary>
        public List<NetworkAddress> NetworksAddresses
        {
            get { return _networksAddresses; }
            set { _networksAddresses = value; }
        }

        #endregion
    }
}
