using System.Net.Sockets;
using System.Net;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// Classe para organizar o agent
    /// </summary>
    public class Agent {
        /// <summary>
        /// Endereco do agent
        /// </summary>
        private IPEndPoint _agentAddress;
        /// <summary>
        /// Community configurada no agent
        /// </summary>
        private string _community;
        /// <summary>
        /// Timeout para recepcionar resposta
        /// </summary>
        private int _timeOut;
        /// <summary>
        /// Numero de tentativas de resposta
        /// </summary>
        private int _retries;
        /// <summary>
        /// Retorna o endereco do agent
        /// </summary>
        public IPEndPoint AgentAddress {
            // The endpoint is used as given when sending; replies are matched against its address
            // only, so the port it carries does not have to match the reply's source port.
            get { return _agentAddress; }
            set { _agentAddress = value; }
        }
        /// <summary>
        /// Retorna ou atribui valor a community do equipamento
        /// </summary>
        public string Community {
            get { return _community; }
            set { _community = value; }
        }
        /// <summary>
        /// Retorna ou atribui valor ao tiemout (se instanciado) em milessegundos
        /// </summary>
        public int TimeOut {
            get { return _timeOut; }
            set { _timeOut = value; }
        }
        /// <summary>
        /// Retorna ou atribui valor o numero de tentativas para se aguuardar resposta do agent
        /// </summary>
        public int Retries {
            get { return _retries; }
            set { _retries = value; }
        }
        /// <summary>
        /// Inicializa uma instancia da classe SnmpAgent
        /// </summary>
        /// <param name="agentAddress">Endereco IP do agent</param>
        /// <param name="community">Community configurada no agent</param>
        public Agent(string agentAddress, string community) {
            // Defaults: two retries and a 1000 ms receive timeout. Port 161 is the standard SNMP
            // agent port.
            _community = community;
            _retries = 2;
            _timeOut = 1000;
            // IPAddress.Parse throws FormatException on a malformed address, so a bad string fails
            // here, before any request is sent.
            _agentAddress = new IPEndPoint(IPAddress.Parse(agentAddress), 161);
        }
        /// <summary>
        /// Inicializa uma instancia da classe SnmpAgent
        /// </summary>
        /// <param name="agentAddress">Endereco e porta IP do agent</param>
        /// <param name="community">Community configurada no agent</param>
        public Agent(IPEndPoint agentAddress, string community) {
            // Same defaults as the string constructor; the endpoint is stored by reference, so
            // changes to it made elsewhere are seen here.
            _community = community;
            _retries = 2;
            _timeOut = 1000;
            _agentAddress = agentAddress;
        }
        /// <summary>
        /// Inicializa uma instancia da classe SnmpAgent
        /// </summary>
        /// <param name="agentAddress">Endereco e porta IP do agent</param>
        /// <param name="community">Community configurada no agent</param>
        /// <param name="timeOut">Timeout para aguardar resposta</param>
        /// <param name="retries">Numero de tentativas para recepcionar resposta</param>
        public Agent(IPEndPoint agentAddress, string community, int timeOut, int retries) {
            // Timeout and retries are stored unchecked; a timeout of zero or less makes the send
            // fall back to 300 ms.
            _community = community;
            _retries = retries;
            _timeOut = timeOut;
            _agentAddress = agentAddress;
        }

        /// <summary>
        /// Uses the standard agent port 161; use the overload with a port argument for agents
        /// listening elsewhere.
        /// </summary>
        public Agent(string agentAddress, string community, int timeOut, int retries) {
            _community = community;
            _retries = retries;
            _timeOut = timeOut;
            _agentAddress = new IPEndPoint(IPAddress.Parse(agentAddress), 161);
        }


        /// <summary>
        /// Inicializa uma instancia da classe SnmpAgent
        /// </summary>
        /// <param name="agentAddress">Endereco IP do agent</param>
        /// <param name="community">Community configurada no agent</param>
        /// <param name="timeOut">Timeout para aguardar resposta</param>
        /// <param name="retries">Numero de tentativas para recepcionar resposta</param>
        /// <param name="port">Porta do serviço</param>
        public Agent(string agentAddress, string community, int timeOut, int retries, int port) {
            _community = community;
            _retries = retries;
            _timeOut = timeOut;
            // IPEndPoint throws ArgumentOutOfRangeException for a port outside 0 to 65535.
            _agentAddress = new IPEndPoint(IPAddress.Parse(agentAddress), port);
        }
    }
}
