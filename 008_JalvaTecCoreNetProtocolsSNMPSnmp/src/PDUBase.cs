/*
 * Maps a PDU object to and from its ASN.1 form. Decode takes a decoded PDU whose child elements
 * sit in fixed positions and copies them into the matching properties, chosen by the concrete
 * runtime type of this object. Encode builds the matching ASN PDU object and adds the same fields
 * in the same order, so a value written by Encode is read back from the same position by Decode.
 * Two layouts are used: request id, error status, error index and bindings for most types, and
 * request id, non-repeaters, max-repetitions and bindings for GetBulkPdu, plus a separate layout
 * for TrapVersion1Pdu.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// Classe utilitária para o gerenciamento de dados referente a PDU's utilizadas paraconversas bilaterais
    /// </summary>
    public abstract class PDUBase {
        /// <summary>
        /// Representa o Objeto de Variaveis da PDU
        /// </summary>
        private SnmpVariableCollection _variablebinding = new SnmpVariableCollection();

        /// <summary>
        /// Recupera ou cria valor ao SnmpVariableCollection correspondente a lista de variaveis da PDU
        /// </summary>
        public SnmpVariableCollection Variables {
            // Only a getter is offered, so each instance keeps the one collection created with it;
            // both Decode and Encode work through it.
            get { return _variablebinding; }
        }

        /// <summary>
        /// Realiza a decodificação de dados da PDU
        /// </summary>
        /// <param name="asnobject">Objeto ASN recebido contendo a PDU</param>
        internal void Decode(AsnObjectBase asnobject) {
            // This cast runs before the try block, so an object that is not an SnmpAsnPDUBase
            // raises InvalidCastException directly instead of the SnmpException thrown below.
            SnmpAsnPDUBase pduasnobject = (SnmpAsnPDUBase)asnobject;
            Type pdutype = this.GetType();

            #region Identifica a PDU e decodifica seus dados da variavel do assembly
            try {
                // Matching uses exact type equality, so a class derived from one of these types
                // matches no branch and nothing is read from the ASN object.
                if (pdutype == typeof(GetNextPdu) ||
                    pdutype == typeof(GetPdu) ||
                    pdutype == typeof(InformPdu) ||
                    pdutype == typeof(ReportPdu) ||
                    pdutype == typeof(ResponsePdu) ||
                    pdutype == typeof(SetPdu) ||
                    pdutype == typeof(TrapVersion2Pdu)) {
                    CommonPDUBase pdu = (CommonPDUBase)(this);
                    // Positions 0 to 3 are request id, error status, error index and the variable
                    // binding sequence, the order Encode writes for these types.
                    pdu.RequestID = ((AsnInteger)(pduasnobject.AsnObjects[0])).Value;
                    // The integer is cast to the enum without a range check, so an unknown status
                    // code is kept as its raw number.
                    pdu.ErrorStatus = (SnmpErrorStatus)((AsnInteger)(pduasnobject.AsnObjects[1])).Value;
                    pdu.ErrorIndex = ((AsnInteger)(pduasnobject.AsnObjects[2])).Value;
                    pdu.Variables.Decode((AsnSequence)(pduasnobject.AsnObjects[3]));
                }
                else if (pdutype == typeof(GetBulkPdu)) {
                    BulkPduBase pdu = (BulkPduBase)(this);
                    // The bulk layout uses positions 1 and 2 for non-repeaters and max-repetitions
                    // where the common layout holds error status and error index.
                    pdu.RequestID = ((AsnInteger)(pduasnobject.AsnObjects[0])).Value;
                    pdu.NonRepeaters = ((AsnInteger)(pduasnobject.AsnObjects[1])).Value;
                    pdu.MaxRepetitions = ((AsnInteger)(pduasnobject.AsnObjects[2])).Value;
                    pdu.Variables.Decode((AsnSequence)(pduasnobject.AsnObjects[3]));
                }
                else if (pdutype == typeof(TrapVersion1Pdu)) {
                    TrapVersion1Pdu pdu = (TrapVersion1Pdu)(this);
                    // The trap layout has six elements: enterprise OID, agent address, generic
                    // trap, specific trap, time stamp and then the bindings at position 5.
                    pdu.Enterprise = ((AsnObjectIdentifier)(pduasnobject.AsnObjects[0])).Value;
                    pdu.AgentAddress = ((SnmpAsnIPAddress)(pduasnobject.AsnObjects[1])).Value;
                    pdu.GenericTrap = (GenericTrapType)((AsnInteger)(pduasnobject.AsnObjects[2])).Value;
                    pdu.SpecificTrap = ((AsnInteger)(pduasnobject.AsnObjects[3])).Value;
                    pdu.TimeStamp = ((SnmpAsnTimerTicks)(pduasnobject.AsnObjects[4])).Value;
                    pdu.Variables.Decode((AsnSequence)(pduasnobject.AsnObjects[5]));
                }
            }
            catch (InvalidCastException) {
                // An element of the wrong ASN type at any read position ends up here.
                throw new SnmpException("Unexpected SNMP format.");
            }
            catch (IndexOutOfRangeException) {
                // An IndexOutOfRangeException while reading the elements means the PDU held fewer
                // elements than this layout needs.
                throw new SnmpException("SNMP message incomplete.");
            }

            #endregion
        }

        /// <summary>
        /// Realiza a codificação de dados da PDU
        /// </summary>
        /// <returns>Objeto ASN correspondente a PDU</returns>
        internal AsnObjectBase Encode() {
            // Stays null unless the TrapVersion2Pdu branch assigns it; every other matched branch
            // returns directly.
            AsnObjectBase asnobject = null;

            #region Identifica a PDU e codifica seus dados
            Type pdutype = this.GetType();
            if (pdutype == typeof(GetBulkPdu)) {
                GetBulkPdu bulkpdu = (GetBulkPdu)(this);
                SnmpAsnGetBulkPDU getbulkpdu = new SnmpAsnGetBulkPDU();
                // Non-repeaters goes before max-repetitions, matching the positions Decode reads
                // at 1 and 2.
                getbulkpdu.AsnObjects.Add(new AsnInteger(bulkpdu.RequestID));
                getbulkpdu.AsnObjects.Add(new AsnInteger(bulkpdu.NonRepeaters));
                getbulkpdu.AsnObjects.Add(new AsnInteger(bulkpdu.MaxRepetitions));
                getbulkpdu.AsnObjects.Add(bulkpdu.Variables.Encode());
                return (AsnObjectBase)getbulkpdu;
            }
            else if (pdutype == typeof(GetNextPdu)) {
                GetNextPdu pdu = (GetNextPdu)(this);
                SnmpAsnGetNextPDU getnextpdu = new SnmpAsnGetNextPDU();
                getnextpdu.AsnObjects.Add(new AsnInteger(pdu.RequestID));
                // ErrorStatus is written as its integer value; on a request it keeps the zero
                // default unless a caller set it.
                getnextpdu.AsnObjects.Add(new AsnInteger((int)pdu.ErrorStatus));
                getnextpdu.AsnObjects.Add(new AsnInteger(pdu.ErrorIndex));
                getnextpdu.AsnObjects.Add(pdu.Variables.Encode());
                return (AsnObjectBase)getnextpdu;
            }
            else if (pdutype == typeof(GetPdu)) {
                GetPdu pdu = (GetPdu)(this);
                SnmpAsnGetPDU getpdu = new SnmpAsnGetPDU();
                getpdu.AsnObjects.Add(new AsnInteger(pdu.RequestID));
                getpdu.AsnObjects.Add(new AsnInteger((int)pdu.ErrorStatus));
                getpdu.AsnObjects.Add(new AsnInteger(pdu.ErrorIndex));
                getpdu.AsnObjects.Add(pdu.Variables.Encode());
                return (AsnObjectBase)getpdu;
            }
            else if (pdutype == typeof(InformPdu)) {
                InformPdu pdu = (InformPdu)(this);
                SnmpAsnInformPDU getpdu = new SnmpAsnInformPDU();
                getpdu.AsnObjects.Add(new AsnInteger(pdu.RequestID));
                getpdu.AsnObjects.Add(new AsnInteger((int)pdu.ErrorStatus));
                getpdu.AsnObjects.Add(new AsnInteger(pdu.ErrorIndex));
                getpdu.AsnObjects.Add(pdu.Variables.Encode());
                return (AsnObjectBase)getpdu;
            }
            else if (pdutype == typeof(ReportPdu)) {
                ReportPdu pdu = (ReportPdu)(this);
                SnmpAsnReportPDU getpdu = new SnmpAsnReportPDU();
                getpdu.AsnObjects.Add(new AsnInteger(pdu.RequestID));
                getpdu.AsnObjects.Add(new AsnInteger((int)pdu.ErrorStatus));
                getpdu.AsnObjects.Add(new AsnInteger(pdu.ErrorIndex));
                getpdu.AsnObjects.Add(pdu.Variables.Encode());
                return (AsnObjectBase)getpdu;
            }
            else if (pdutype == typeof(ResponsePdu)) {
                ResponsePdu pdu = (ResponsePdu)(this);
                SnmpAsnResponsePDU getpdu = new SnmpAsnResponsePDU();
                getpdu.AsnObjects.Add(new AsnInteger(pdu.RequestID));
                getpdu.AsnObjects.Add(new AsnInteger((int)pdu.ErrorStatus));
                getpdu.AsnObjects.Add(new AsnInteger(pdu.ErrorIndex));
                getpdu.AsnObjects.Add(pdu.Variables.Encode());
                return (AsnObjectBase)getpdu;
            }
            else if (pdutype == typeof(SetPdu)) {
                SetPdu pdu = (SetPdu)(this);
                SnmpAsnSetPDU getpdu = new SnmpAsnSetPDU();
                getpdu.AsnObjects.Add(new AsnInteger(pdu.RequestID));
                getpdu.AsnObjects.Add(new AsnInteger((int)pdu.ErrorStatus));
                getpdu.AsnObjects.Add(new AsnInteger(pdu.ErrorIndex));
                getpdu.AsnObjects.Add(pdu.Variables.Encode());
                return (AsnObjectBase)getpdu;
            }
            else if (pdutype == typeof(TrapVersion1Pdu)) {
                TrapVersion1Pdu pdu = (TrapVersion1Pdu)(this);
                SnmpAsnTrapVersion1PDU getpdu = new SnmpAsnTrapVersion1PDU();
                // Trap fields are written in the same six-element order Decode reads, with the
                // bindings last.
                getpdu.AsnObjects.Add(new AsnObjectIdentifier(pdu.Enterprise));
                getpdu.AsnObjects.Add(new SnmpAsnIPAddress(pdu.AgentAddress));
                getpdu.AsnObjects.Add(new AsnInteger((int)pdu.GenericTrap));
                getpdu.AsnObjects.Add(new AsnInteger(pdu.SpecificTrap));
                getpdu.AsnObjects.Add(new SnmpAsnTimerTicks(pdu.TimeStamp));
                getpdu.AsnObjects.Add(pdu.Variables.Encode());
                return (AsnObjectBase)getpdu;
            }
            else if (pdutype == typeof(TrapVersion2Pdu)) {
                TrapVersion2Pdu pdu = (TrapVersion2Pdu)(this);
                SnmpAsnTrapVersion2PDU getpdu = new SnmpAsnTrapVersion2PDU();
                // This branch stores the result in asnobject instead of returning, so it reaches
                // the shared return below.
                getpdu.AsnObjects.Add(new AsnInteger(pdu.RequestID));
                getpdu.AsnObjects.Add(new AsnInteger((int)pdu.ErrorStatus));
                getpdu.AsnObjects.Add(new AsnInteger(pdu.ErrorIndex));
                getpdu.AsnObjects.Add(pdu.Variables.Encode());
                asnobject = (AsnObjectBase)getpdu;
            }
            // Returns null when the runtime type matches none of the branches above.
            return asnobject;
            #endregion
        }
    }
}
