/*
 * Keeps a PDU's variable bindings in a list, in the order they were added or decoded. Decode fills
 * the list from a received VarBindList sequence, and each value's type is chosen by
 * SnmpVariable.Decode. Encode builds the reverse: one two-element sequence per binding, with the
 * OID first and the value second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// Variable bindings of a PDU, in wire order.
    /// </summary>
    public class SnmpVariableCollection : IEnumerable<SnmpVariable> {
        private readonly List<SnmpVariable> _variables = new List<SnmpVariable>();

        public int Count {
            get { return _variables.Count; }
        }

        public SnmpVariable this[int index] {
            get {
                // A negative index or one past the end throws IndexOutOfRangeException, the same
                // exception raised for arrays.
                if (index < 0 || index >= _variables.Count)
                    throw new IndexOutOfRangeException();
                return _variables[index];
            }
        }

        public void Add(SnmpVariable variable) {
            _variables.Add(variable);
        }

        public void Clear() {
            _variables.Clear();
        }

        public IEnumerator<SnmpVariable> GetEnumerator() {
            return _variables.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return _variables.GetEnumerator();
        }

        /// <summary>
        /// Reads the VarBindList: a sequence of (OBJECT IDENTIFIER, value) sequences.
        /// </summary>
        internal void Decode(AsnSequence varbindlist) {
            // Decoding replaces any bindings already held instead of appending to them.
            _variables.Clear();
            foreach (AsnObjectBase varbind in varbindlist.AsnObjects) {
                // Each element must be a sequence whose first item is an OBJECT IDENTIFIER. Any
                // other shape fails with InvalidCastException.
                AsnSequence pair = (AsnSequence)varbind;
                string oid = ((AsnObjectIdentifier)pair.AsnObjects[0]).Value;
                // A value of a type that SnmpVariable.Decode does not know becomes a binding with
                // a Null value.
                _variables.Add(SnmpVariable.Decode(oid, pair.AsnObjects[1]));
            }
        }

        /// <summary>
        /// Builds the VarBindList.
        /// </summary>
        internal AsnSequence Encode() {
            AsnSequence varbindlist = new AsnSequence();
            foreach (SnmpVariable variable in _variables) {
                AsnSequence pair = new AsnSequence();
                // A varbind carries the OID before the value, so the order of these two Adds is
                // what puts them on the wire in that order.
                pair.AsnObjects.Add(new AsnObjectIdentifier(variable.ObjectIdentifier));
                pair.AsnObjects.Add(variable.EncodeValue());
                varbindlist.AsnObjects.Add(pair);
            }
            return varbindlist;
        }
    }
}
