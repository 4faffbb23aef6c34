using System;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// Community-based message (SNMP v1 and v2c share the layout: version, community, PDU).
    /// Decode reads a received message and makes its PDU available.
    /// </summary>
    public class SnmpVersion1 {
        /// <summary>
        /// PDU decodificada da mensagem
        /// </summary>
        private PDUBase _pdu;

        /// <summary>
        /// Recupera a PDU da mensagem decodificada
        /// </summary>
        public PDUBase PDU {
            get { return _pdu; }
        }

        /// <summary>
        /// Decodifica uma mensagem SNMP recebida
        /// </summary>
        /// <param name="buffer">Bytes da mensagem</param>
        public void Decode(ByteBuffer buffer) {
            try {
                AsnApplication application = CreateApplication();
                application.Decode(buffer);
                AsnSequence message = (AsnSequence)application.AsnObjects[0];
                // Elements 0 and 1 are the version and the community; replies are taken from any
                // version, so neither is checked here.
                SnmpAsnPDUBase asnpdu = (SnmpAsnPDUBase)message.AsnObjects[2];
                PDUBase pdu = CreatePdu(asnpdu);
                if (pdu == null)
                    throw new SnmpException("Unexpected SNMP format.");
                pdu.Decode(asnpdu);
                _pdu = pdu;
            }
            catch (AsnException ex) {
                throw new SnmpException("Invalid SNMP message: " + ex.Message);
            }
            catch (InvalidCastException) {
                throw new SnmpException("Unexpected SNMP format.");
            }
            catch (IndexOutOfRangeException) {
                throw new SnmpException("SNMP message incomplete.");
            }
        }

        /// <summary>
        /// PDU class for the ASN.1 PDU that was received
        /// </summary>
        private static PDUBase CreatePdu(SnmpAsnPDUBase asnpdu) {
            if (asnpdu is SnmpAsnResponsePDU) return new ResponsePdu();
            if (asnpdu is SnmpAsnGetPDU) return new GetPdu();
            if (asnpdu is SnmpAsnGetNextPDU) return new GetNextPdu();
            if (asnpdu is SnmpAsnSetPDU) return new SetPdu();
            if (asnpdu is SnmpAsnGetBulkPDU) return new GetBulkPdu();
            if (asnpdu is SnmpAsnInformPDU) return new InformPdu();
            if (asnpdu is SnmpAsnReportPDU) return new ReportPdu();
            if (asnpdu is SnmpAsnTrapVersion1PDU) return new TrapVersion1Pdu();
            if (asnpdu is SnmpAsnTrapVersion2PDU) return new TrapVersion2Pdu();
            return null;
        }

        /// <summary>
        /// Tag table with the SNMP application types, PDUs and v2 exception values added to the
        /// universal types.
        /// </summary>
        private static AsnApplication CreateApplication() {
            AsnApplication application = new AsnApplication();
            application.RegisterAsnType(SnmpAsnType.IPAddress, typeof(SnmpAsnIPAddress));
            application.RegisterAsnType(SnmpAsnType.Counter32, typeof(SnmpAsnCounter32));
            application.RegisterAsnType(SnmpAsnType.Gauge32, typeof(SnmpAsnGauge32));
            application.RegisterAsnType(SnmpAsnType.TimerTicks, typeof(SnmpAsnTimerTicks));
            application.RegisterAsnType(SnmpAsnType.Opaque, typeof(SnmpAsnOpaque));
            application.RegisterAsnType(SnmpAsnType.NSAP, typeof(SnmpAsnNSAP));
            application.RegisterAsnType(SnmpAsnType.Counter64, typeof(SnmpAsnCounter64));
            application.RegisterAsnType(SnmpAsnType.UnsignedInteger, typeof(SnmpAsnUnsignedInteger));
            application.RegisterAsnType(SnmpAsnType.NoSuchObject, typeof(SnmpAsnNoSuchObject));
            application.RegisterAsnType(SnmpAsnType.NoSuchInstance, typeof(SnmpAsnNoSuchInstance));
            application.RegisterAsnType(SnmpAsnType.EndOfMib, typeof(SnmpAsnEndOfMibView));
            application.RegisterAsnType(SnmpAsnType.GetPDU, typeof(SnmpAsnGetPDU));
            application.RegisterAsnType(SnmpAsnType.GetNextPDU, typeof(SnmpAsnGetNextPDU));
            application.RegisterAsnType(SnmpAsnType.ResponsePDU, typeof(SnmpAsnResponsePDU));
            application.RegisterAsnType(SnmpAsnType.SetPDU, typeof(SnmpAsnSetPDU));
            application.RegisterAsnType(SnmpAsnType.TrapVersion1PDU, typeof(SnmpAsnTrapVersion1PDU));
            application.RegisterAsnType(SnmpAsnType.GetBulkPDU, typeof(SnmpAsnGetBulkPDU));
            application.RegisterAsnType(SnmpAsnType.InformPDU, typeof(SnmpAsnInformPDU));
            application.RegisterAsnType(SnmpAsnType.TrapVersion2PDU, typeof(SnmpAsnTrapVersion2PDU));
            application.RegisterAsnType(SnmpAsnType.ReportPDU, typeof(SnmpAsnReportPDU));
            return application;
        }
    }
}
