using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// Builds one SNMP message per call, sends it over UDP and decodes the reply. The static
    /// overloads need no instance.
    /// </summary>
    public class SnmpManager {
        /// <summary>
        /// Agent utilizado nas requisicoes da instancia
        /// </summary>
        private Agent _agent;
        /// <summary>
        /// Retorna ou atribui valor ao agent do snmp correspondente
        /// </summary>
        public Agent Agent {
            get { return _agent; }
            set { _agent = value; }
        }
        /// <summary>
        /// Inicializa uma instancia da classe SnmpManager
        /// </summary>
        /// <param name="agent">Objeto Agent do equipamento monitorado</param>
        public SnmpManager(Agent agent) {
            this._agent = agent;
        }

        #region GetResponse
        /// <summary>
        /// Envia solicitação SNMP GET
        /// </summary>
        /// <param name="oid">OID que receberá a operação</param>
        public object GetResponse(string oid) {
            return GetResponse(oid, this._agent);
        }
        /// <summary>
        /// Envia solicitação SNMP GET para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        public static object GetResponse(string oid, string agentAdress) {
            // Uses the community "public", port 161, two retries and a 1000 ms timeout.
            return GetResponse(oid, new Agent(agentAdress, "public"));
        }
        /// <summary>
        /// Envia solicitação SNMP GET para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="community">Community utilizada para estabelecer a conexão</param>
        public static object GetResponse(string oid, string agentAdress, string community) {
            return GetResponse(oid, new Agent(agentAdress, community));
        }
        /// <summary>
        /// Envia solicitação SNMP GET para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="community">Community utilizada para estabelecer a conexão</param>
        /// <param name="port">Porta do serviço</param>
        /// <param name="retries">Numero de tentativas</param>
        /// <param name="timeOut">Tempo máximo de espera aguardando resposta</param>
        public static object GetResponse(string oid, string agentAdress, string community, int port, int retries, int timeOut) {
            return GetResponse(oid, new Agent(agentAdress, community, timeOut, retries, port));
        }
        /// <summary>
        /// Envia solicitação SNMP GET para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="agent">Objeto Agent do equipamento monitorado</param>
        public static object GetResponse(string oid, Agent agent) {
            //monta o cabecalho
            AsnSequence packet = new AsnSequence();
            // The version field is 0, which marks the message as SNMP version 1.
            packet.AsnObjects.Add(new AsnInteger(0));
            packet.AsnObjects.Add(new AsnOctetString(agent.Community));

            PDUBase pdu = new GetPdu();
            // A GET binding carries only the OID, with no value.
            SnmpVariable variable = new SnmpVariable(PreparateOID(oid));
            pdu.Variables.Add(variable);
            packet.AsnObjects.Add(pdu.Encode());

            // The packet is encoded once and the same bytes are resent on each attempt, so the
            // request id stays the same across retries.
            byte[] packetbytes = packet.Encode();
            byte[] response = null;

            int retries = 0;
            while (agent.Retries >= retries) {
                try {
                    response = SendPacket(packetbytes, agent);
                }
                catch (JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpException ex) {
                    // A mismatched responder stops the request at once instead of being retried.
                    throw ex;
                }
                catch (Exception ex) {
                    // An exception is rethrown once retries reaches agent.Retries - 1; on
                    // other attempts the counter is raised and the send is tried again.
                    if (retries >= agent.Retries - 1)
                        throw ex;
                    retries++;
                    continue;
                }
                break;
            }

            //decodifica o pacote SNMP
            JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn.ByteBuffer buffer = new JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn.ByteBuffer(response, true);
            SnmpVersion1 responsepacket = new SnmpVersion1();
            responsepacket.Decode(buffer);
            // Rejects the reply unless it carries the same request id as the PDU sent above.
            CheckRequestId(pdu, responsepacket);

            // Only the first binding is returned; an empty binding list makes this indexer fail.
            return responsepacket.PDU.Variables[0].Value;
        }
        #endregion

        #region GetNextResponse
        /// <summary>
        /// Envia solicitação SNMP GET NEXT
        /// </summary>
        /// <param name="oid">OID que receberá a operação</param>
        public object GetNextResponse(ref string oid) {
            // oid is passed by reference and replaced with the OID returned by the agent, so
            // calling this repeatedly walks the MIB.
            return GetNextResponse(ref oid, this._agent);
        }
        /// <summary>
        /// Envia solicitação SNMP GET NEXT para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        public static object GetNextResponse(ref string oid, string agentAdress) {
            return GetNextResponse(ref oid, new Agent(agentAdress, "public"));
        }
        /// <summary>
        /// Envia solicitação SNMP GET NEXT para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="community">Community utilizada para estabelecer a conexão</param>
        public static object GetNextResponse(ref string oid, string agentAdress, string community) {
            return GetNextResponse(ref oid, new Agent(agentAdress, community));
        }
        /// <summary>
        /// Envia solicitação SNMP GET NEXT para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="community">Community utilizada para estabelecer a conexão</param>
        /// <param name="timeOut">Tempo máximo de espera aguardando resposta</param>
        /// <param name="port">Porta do serviço</param>
        /// <param name="retries">Numero de tentativas</param>
        public static object GetNextResponse(ref string oid, string agentAdress, string community, int port, int retries, int timeOut) {
            return GetNextResponse(ref oid, new Agent(agentAdress, community, timeOut, retries, port));
        }
        /// <summary>
        /// Envia solicitação SNMP GET NEXT para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="agent">Objeto Agent do equipamento monitorado</param>
        public static object GetNextResponse(ref string oid, Agent agent) {
            //monta o cabecalho
            AsnSequence packet = new AsnSequence();
            packet.AsnObjects.Add(new AsnInteger(0));
            packet.AsnObjects.Add(new AsnOctetString(agent.Community));

            PDUBase pdu = new GetNextPdu();
            SnmpVariable variable = new SnmpVariable(PreparateOID(oid));
            pdu.Variables.Add(variable);
            packet.AsnObjects.Add(pdu.Encode());

            byte[] packetbytes = packet.Encode();
            byte[] response = null;

            int retries = 0;
            while (agent.Retries >= retries) {
                try {
                    response = SendPacket(packetbytes, agent);
                }
                catch (Exception ex) {
                    if (retries >= agent.Retries - 1)
                        throw ex;
                    retries++;
                    continue;
                }
                break;
            }

            //decodifica o pacote SNMP
            JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn.ByteBuffer buffer = new JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn.ByteBuffer(response, true);
            SnmpVersion1 responsepacket = new SnmpVersion1();
            responsepacket.Decode(buffer);
            CheckRequestId(pdu, responsepacket);
            // The next OID is written back before the value is returned, so the caller sees both
            // after the call.
            oid = responsepacket.PDU.Variables[0].ObjectIdentifier;
            return responsepacket.PDU.Variables[0].Value;
        }
        #endregion

        #region GetBulkResponse

        /// <summary>
        /// Envia solicitação SNMP GET BULK REQUEST
        /// </summary>
        /// <param name="oidsArray">OID que receberá a operação</param>
        public List<SnmpVariable> GetBulkResponse(string[] oidsArray) {
            // With the defaults of max-repetitions 1 and non-repeaters 0, every OID asks for
            // exactly one following value.
            return GetBulkResponse(oidsArray, 1, 0, this._agent);
        }
        /// <summary>
        /// Envia solicitação SNMP GET BULK REQUEST utilizando o agent da instancia
        /// </summary>
        /// <param name="oidsArray">Oid que receberá a operação</param>
        /// <param name="maxRepetitions">Numero maximo de repeticoes</param>
        /// <param name="nonRepeaters">Numero de variaveis nao repetitivas</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        public List<SnmpVariable> GetBulkResponse(string[] oidsArray, int maxRepetitions, int nonRepeaters, string agentAdress) {
            // agentAdress is not read here; the instance agent is always used.
            return GetBulkResponse(oidsArray, maxRepetitions, nonRepeaters, this._agent);
        }

        /// <summary>
        /// Envia solicitação SNMP GET BULK REQUEST para dispositivo remoto
        /// </summary>
        /// <param name="oidsArray">Oid que receberão a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        public static List<SnmpVariable> GetBulkResponse(string[] oidsArray, string agentAdress) {
            return GetBulkResponse(oidsArray, 1, 0, new Agent(agentAdress, "public"));
        }
        /// <summary>
        /// Envia solicitação SNMP GET BULK REQUEST para dispositivo remoto
        /// </summary>
        /// <param name="oidsArray">Oids que receberão a operação</param>
        /// <param name="maxRepetitions">Numero maximo de repeticoes</param>
        /// <param name="nonRepeaters">Numero de variaveis nao repetitivas</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="snmpCommunity">Community utilizada para estabelecer a conexão</param>
        public static List<SnmpVariable> GetBulkResponse(string[] oidsArray, int maxRepetitions, int nonRepeaters, string agentAdress, string snmpCommunity) {
            return GetBulkResponse(oidsArray, maxRepetitions, nonRepeaters, new Agent(agentAdress, snmpCommunity));
        }
        /// <summary>
        /// Envia solicitação SNMP GET BULK REQUEST para dispositivo remoto
        /// </summary>
        /// <param name="oidsArray">Oid que receberão a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="community">Community utilizada para estabelecer a conexão</param>
        public static List<SnmpVariable> GetBulkResponse(string[] oidsArray, string agentAdress, string community) {
            return GetBulkResponse(oidsArray, 1, 0, new Agent(agentAdress, community));
        }
        /// <summary>
        /// Envia solicitação SNMP GET BULK REQUEST para dispositivo remoto
        /// </summary>
        /// <param name="oidsArray">Oids que receberão a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="community">Community utilizada para estabelecer a conexão</param>
        /// <param name="maxRepetitions">Numero maximo de repeticoes</param>
        /// <param name="nonRepeaters">Numero de variaveis nao repetitivas</param>
        /// <param name="port">Porta do serviço</param>
        /// <param name="retries">Numero de tentativas</param>
        /// <param name="timeOut">Tempo máximo de espera aguardando resposta</param>
        public static List<SnmpVariable> GetBulkResponse(string[] oidsArray, int maxRepetitions, int nonRepeaters, string agentAdress, string community, int port, int retries, int timeOut) {
            return GetBulkResponse(oidsArray, maxRepetitions, nonRepeaters, new Agent(agentAdress, community, timeOut, retries, port));
        }
        /// <summary>
        /// Envia solicitação SNMP GET BULK REQUEST para dispositivo remoto
        /// </summary>
        /// <param name="oidsArray">Oids que receberão a operação</param>
        /// <param name="maxRepetitions">Numero maximo de repeticoes</param>
        /// <param name="nonRepeaters">Numero de variaveis nao repetitivas</param>
        /// <param name="agent">Objeto Agent do equipamento monitorado</param>
        public static List<SnmpVariable> GetBulkResponse(string[] oidsArray, int maxRepetitions, int nonRepeaters, Agent agent) {
            //monta o cabecalho
            AsnSequence packet = new AsnSequence();
            // The version field is 1, which marks SNMP v2c. GET BULK is not defined in version 1,
            // so this field must not be 0.
            packet.AsnObjects.Add(new AsnInteger(1));
            packet.AsnObjects.Add(new AsnOctetString(agent.Community));

            PDUBase pdu = new GetBulkPdu();
            ((GetBulkPdu)pdu).MaxRepetitions = maxRepetitions;
            ((GetBulkPdu)pdu).NonRepeaters = nonRepeaters;
            // Bindings are added in array order; the first nonRepeaters OIDs are the ones the
            // agent treats as non-repeating.
            foreach (String oid in oidsArray) {
                SnmpVariable variable = new SnmpVariable(PreparateOID(oid));
                pdu.Variables.Add(variable);
            }
            packet.AsnObjects.Add(pdu.Encode());

            byte[] packetbytes = packet.Encode();
            byte[] response = null;

            int retries = 0;
            while (agent.Retries >= retries) {
                try {
                    response = SendPacket(packetbytes, agent);
                }
                catch (Exception ex) {
                    if (retries >= agent.Retries - 1)
                        throw ex;
                    retries++;
                    continue;
                }
                break;
            }

            //decodifica o pacote SNMP
            JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn.ByteBuffer buffer = new JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn.ByteBuffer(response, true);
            SnmpVersion1 responsepacket = new SnmpVersion1();
            responsepacket.Decode(buffer);
            CheckRequestId(pdu, responsepacket);
            // The list is copied from the reply, so the caller can change it without touching the
            // decoded packet.
            List<SnmpVariable> retorno = new List<SnmpVariable>();
            foreach (SnmpVariable variable in responsepacket.PDU.Variables)
                retorno.Add(variable);
            return retorno;
        }
        #endregion

        #region GetResponseArray

        /// <summary>
        /// Envia solicitação SNMP GET para varias OIDs
        /// </summary>
        /// <param name="oidsArray">OID que receberá a operação</param>
        public List<SnmpVariable> GetResponseArray(string[] oidsArray) {
            return GetResponseArray(oidsArray, this._agent);
        }
        /// <summary>
        /// Envia solicitação SNMP GET para varias OIDs para dispositivo remoto
        /// </summary>
        /// <param name="oidsArray">Oid que receberá a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        public static List<SnmpVariable> GetResponseArray(string[] oidsArray, string agentAdress) {
            return GetResponseArray(oidsArray, new Agent(agentAdress, "public"));
        }
        /// <summary>
        /// Envia solicitação SNMP GET para varias OIDs para dispositivo remoto
        /// </summary>
        /// <param name="oidsArray">Oids que receberão a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="community">Community utilizada para estabelecer a conexão</param>
        public static List<SnmpVariable> GetResponseArray(string[] oidsArray, string agentAdress, string community) {
            return GetResponseArray(oidsArray, new Agent(agentAdress, community));
        }
        /// <summary>
        /// Envia solicitação SNMP GET para varias OIDs para dispositivo remoto
        /// </summary>
        /// <param name="oidsArray">Oids que receberão a operação</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="community">Community utilizada para estabelecer a conexão</param>
        /// <param name="port">Porta do serviço</param>
        /// <param name="retries">Numero de tentativas</param>
        /// <param name="timeOut">Tempo máximo de espera aguardando resposta</param>
        public static List<SnmpVariable> GetResponseArray(string[] oidsArray, string agentAdress, string community, int port, int retries, int timeOut) {
            return GetResponseArray(oidsArray, new Agent(agentAdress, community, timeOut, retries, port));
        }
        /// <summary>
        /// Envia solicitação SNMP GET para varias OIDs para dispositivo remoto
        /// </summary>
        /// <param name="oidsArray">Oids que receberão a operação</param>
        /// <param name="agent">Objeto Agent do equipamento monitorado</param>
        public static List<SnmpVariable> GetResponseArray(string[] oidsArray, Agent agent) {
            //monta o cabecalho
            AsnSequence packet = new AsnSequence();
            // Version 1 GET with many bindings in a single request, so it needs one round trip
            // however many OIDs are asked for.
            packet.AsnObjects.Add(new AsnInteger(0));
            packet.AsnObjects.Add(new AsnOctetString(agent.Community));

            PDUBase pdu = new GetPdu();
            // An empty array sends a GET with no bindings, and the reply list may then be empty.
            foreach (String oid in oidsArray) {
                SnmpVariable variable = new SnmpVariable(PreparateOID(oid));
                pdu.Variables.Add(variable);
            }
            packet.AsnObjects.Add(pdu.Encode());

            byte[] packetbytes = packet.Encode();
            byte[] response = null;

            int retries = 0;
            while (agent.Retries >= retries) {
                try {
                    response = SendPacket(packetbytes, agent);
                }
                catch (Exception ex) {
                    if (retries >= agent.Retries - 1)
                        throw ex;
                    retries++;
                    continue;
                }
                break;
            }

            //decodifica o pacote SNMP
            JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn.ByteBuffer buffer = new JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn.ByteBuffer(response, true);
            SnmpVersion1 responsepacket = new SnmpVersion1();
            responsepacket.Decode(buffer);
            CheckRequestId(pdu, responsepacket);
            List<SnmpVariable> retorno = new List<SnmpVariable>();
            foreach (SnmpVariable variable in responsepacket.PDU.Variables)
                retorno.Add(variable);
            return retorno;
        }
        #endregion

        #region SetResponse

        /// <summary>
        /// Envia solicitação SNMP SET
        /// </summary>
        /// <param name="oid">OID que receberá a operação</param>
        /// <param name="val">Valor a ser atribuido</param>
        /// <param name="type">Tipo do valor a ser atribuido</param>
        public object SetResponse(string oid, object val, SnmpVariableType type) {
            return SetResponse(oid, val, type, this._agent);
        }
        /// <summary>
        /// Envia solicitação SNMP SET para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="val">Valor a ser atribuido</param>
        /// <param name="type">Tipo do valor a ser atribuido</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        public static object SetResponse(string oid, object val, SnmpVariableType type, string agentAdress) {
            return SetResponse(oid, val, type, new Agent(agentAdress, "public"));
        }
        /// <summary>
        /// Envia solicitação SNMP SET para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="val">Valor a ser atribuido</param>
        /// <param name="type">Tipo do valor a ser atribuido</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="community">Community utilizada para estabelecer a conexão</param>
        public static object SetResponse(string oid, object val, SnmpVariableType type, string agentAdress, string community) {
            return SetResponse(oid, val, type, new Agent(agentAdress, community));
        }
        /// <summary>
        /// Envia solicitação SNMP SET para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="val">Valor a ser atribuido</param>
        /// <param name="type">Tipo do valor a ser atribuido</param>
        /// <param name="agentAdress">Endereco do equipamento monitorado</param>
        /// <param name="community">Community utilizada para estabelecer a conexão</param>
        /// <param name="port">Porta do serviço</param>
        /// <param name="retries">Numero de tentativas</param>
        /// <param name="timeOut">Tempo máximo de espera aguardando resposta</param>
        public static object SetResponse(string oid, object val, SnmpVariableType type, string agentAdress, string community, int port, int retries, int timeOut) {
            return SetResponse(oid, val, type, new Agent(agentAdress, community, timeOut, retries, port));
        }
        /// <summary>
        /// Envia solicitação SNMP SET para dispositivo remoto
        /// </summary>
        /// <param name="oid">Oid que receberá a operação</param>
        /// <param name="val">Valor a ser atribuido</param>
        /// <param name="type">Tipo do valor a ser atribuido</param>
        /// <param name="agent">Objeto Agent do equipamento monitorado</param>
        public static object SetResponse(string oid, object val, SnmpVariableType type, Agent agent) {
            //monta o cabecalho
            AsnSequence packet = new AsnSequence();
            packet.AsnObjects.Add(new AsnInteger(0));
            packet.AsnObjects.Add(new AsnOctetString(agent.Community));

            PDUBase pdu = new SetPdu();
            // The value and its SNMP type are encoded together, so val must match the type given.
            SnmpVariable variable = new SnmpVariable(PreparateOID(oid), val, type);
            pdu.Variables.Add(variable);
            packet.AsnObjects.Add(pdu.Encode());

            byte[] packetbytes = packet.Encode();
            byte[] response = null;

            int retries = 0;
            while (agent.Retries >= retries) {
                try {
                    response = SendPacket(packetbytes, agent);
                }
                catch (Exception ex) {
                    if (retries >= agent.Retries - 1)
                        throw ex;
                    retries++;
                    continue;
                }
                break;
            }

            //decodifica o pacote SNMP
            JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn.ByteBuffer buffer = new JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn.ByteBuffer(response, true);
            SnmpVersion1 responsepacket = new SnmpVersion1();
            responsepacket.Decode(buffer);
            CheckRequestId(pdu, responsepacket);
            // Returns the value echoed by the agent for the first binding, not val.
            return responsepacket.PDU.Variables[0].Value;
        }
        #endregion

        #region Method used to Send SNMP Packet
        /// <summary>
        /// Tenta enviar uma instruca SNMP e dispositivo remoto
        /// </summary>
        /// <param name="packet">Pacote SNMP codificado</param>
        /// <param name="agent">Agent que receberá o pacote</param>
        /// <returns>Bytes da resposta recebida</returns>
        private static byte[] SendPacket(byte[] packet, Agent agent) {
            // A new socket is opened for each attempt and disposed on return, so replies to
            // earlier attempts are not read by later ones.
            using (Socket soc = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp)) {
                // Binding to port 0 lets the OS pick a free local port.
                soc.Bind(new IPEndPoint(IPAddress.Any, 0));
                #region Tipo de comunicacao com o dispositivo e endereco desejado
                // ReceiveFrom blocks for at most this many milliseconds before it throws
                // SocketException; a value of zero or less would mean waiting forever, so 300 ms
                // is used instead.
                if (agent.TimeOut > 0)
                    soc.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, agent.TimeOut);
                else
                    soc.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 300);
                soc.SendTo(packet, agent.AgentAddress);
                #endregion
                //configura a porta do endereco para recepcionar o pacote de resposta
                EndPoint ep = new IPEndPoint(IPAddress.Any, 0);
                // A reply longer than 8192 bytes cannot be received whole.
                byte[] buffer = new byte[8192];
                int count = 0;
                #region Captura dados da resposta do agent

                // Waits for one datagram only; the first one to arrive from any sender is the one
                // checked below.
                count = soc.ReceiveFrom(buffer, ref ep);

                #endregion
                //caso o dispositivo que respondeu a consulta seja diferente do que foi enviado o pacote de instrucao
                if (!((IPEndPoint)ep).Address.Equals(agent.AgentAddress.Address))
                    throw new SnmpException("Endereço requisitado diferente da resposta. Required: " + agent.AgentAddress.Address.ToString() + ", Response: " + ep.ToString());
                //descarta os dados lixo recepcionados
                byte[] respBuff = new byte[count];
                // Copies just the bytes received, so the decoder does not see the unused tail of
                // the buffer.
                Array.Copy(buffer, 0, respBuff, 0, count);//copia apenas os dados úteis
                return respBuff;
            }
        }

        /// <summary>
        /// Verifica se o id da resposta corresponde ao id da requisicao enviada
        /// </summary>
        /// <param name="request">PDU enviada</param>
        /// <param name="responsepacket">Pacote de resposta decodificado</param>
        private static void CheckRequestId(PDUBase request, SnmpVersion1 responsepacket) {
            // Bulk and common PDUs keep the request id in separate properties, so the id is read
            // according to the kind of PDU sent.
            int requestid = (request is BulkPduBase) ? ((BulkPduBase)request).RequestID : ((CommonPDUBase)request).RequestID;
            CommonPDUBase responsepdu = responsepacket.PDU as CommonPDUBase;
            // A reply whose PDU is not a common PDU (for example a trap) counts as a mismatch.
            if (responsepdu == null || responsepdu.RequestID != requestid)
                throw new SnmpException("Id da requisição diferente da resposta.");
        }

        /// <summary>
        /// Metodo que prepara o oid para envio de parametros,
        /// caso contenha caracter '.' (ponto) no inicio é retirado.
        /// </summary>
        /// <param name="oid">Oid informada</param>
        /// <returns>Oid sem o ponto inicial</returns>
        private static string PreparateOID(string oid) {
            // Only one leading dot is removed: ".1.3.6" becomes "1.3.6". Passing null throws
            // NullReferenceException.
            if (oid.IndexOf(".") == 0)
                return oid.Substring(1);
            else
                return oid;
        }
        #endregion
    }
}
