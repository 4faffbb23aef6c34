/*
 * Keeps ASN.1 values in a private list in the order they were added, whether by decoding or when
 * building a message. Values are read back by position or by enumeration. Clear empties the list
 * so one sequence object can be decoded again without keeping its old children.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    /// <summary>
    /// Ordered list of ASN.1 values. Reading past the end throws IndexOutOfRangeException, which
    /// the PDU decoder reports as an incomplete message.
    /// </summary>
    public class AsnObjectCollection : IEnumerable<AsnObjectBase>
    {
        private readonly List<AsnObjectBase> _items = new List<AsnObjectBase>();

        public int Count
        {
            get { return _items.Count; }
        }

        public AsnObjectBase this[int index]
        {
            get
            {
                // List<T> on its own would throw ArgumentOutOfRangeException for a bad index; this
                // explicit check makes every bad index raise IndexOutOfRangeException instead.
                if (index < 0 || index >= _items.Count)
                {
                    throw new IndexOutOfRangeException();
                }
                return _items[index];
            }
        }

        public void Add(AsnObjectBase obj)
        {
            _items.Add(obj);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator<AsnObjectBase> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
