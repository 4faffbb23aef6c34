namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// Trap PDU of SNMP version 1: it has no request id or error fields, but names the sending
    /// enterprise and agent, the trap kind and the agent's uptime.
    /// </summary>
    public class TrapVersion1Pdu : PDUBase {
        private string _enterprise = "";
        private string _agentAddress = "0.0.0.0";
        private GenericTrapType _genericTrap;
        private int _specificTrap;
        private uint _timeStamp;

        /// <summary>
        /// OID of the enterprise that defines the trap
        /// </summary>
        public string Enterprise {
            get { return _enterprise; }
            set { _enterprise = value; }
        }
        /// <summary>
        /// IP address of the agent that sent the trap (dotted text)
        /// </summary>
        public string AgentAddress {
            get { return _agentAddress; }
            set { _agentAddress = value; }
        }
        public GenericTrapType GenericTrap {
            get { return _genericTrap; }
            set { _genericTrap = value; }
        }
        public int SpecificTrap {
            get { return _specificTrap; }
            set { _specificTrap = value; }
        }
        /// <summary>
        /// Agent uptime in hundredths of a second when the trap was sent
        /// </summary>
        public uint TimeStamp {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }
    }
}
