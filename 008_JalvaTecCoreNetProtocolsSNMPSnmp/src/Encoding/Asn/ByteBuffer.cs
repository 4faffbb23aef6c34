using System;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    /// <summary>
    /// Growable byte queue used by the encoders and decoders: encoders Write to its end, decoders
    /// Cut bytes from its front. Length is the number of bytes not yet cut.
    /// </summary>
    public class ByteBuffer
    {
        #region Fields

        private byte[] _data;
        private int _start;
        private int _count;

        #endregion

        #region Constructors

        public ByteBuffer()
        {
            _data = new byte[64];
        }

        /// <summary>
        /// Wraps received bytes for decoding.
        /// </summary>
        /// <param name="data">Bytes to read</param>
        /// <param name="copy">True copies the array, so cutting and indexed writes leave the caller's array untouched</param>
        public ByteBuffer(byte[] data, bool copy)
        {
            if (copy)
            {
                _data = new byte[data.Length];
                Array.Copy(data, _data, data.Length);
            }
            else
            {
                _data = data;
            }
            _count = data.Length;
        }

        #endregion

        #region Properties

        public int Length
        {
            get { return _count; }
        }

        public byte this[int index]
        {
            get
            {
                if (index < 0 || index >= _count)
                {
                    throw new IndexOutOfRangeException();
                }
                return _data[_start + index];
            }
            set
            {
                if (index < 0 || index >= _count)
                {
                    throw new IndexOutOfRangeException();
                }
                _data[_start + index] = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes count bytes starting at offset and returns them.
        /// </summary>
        public byte[] Cut(int offset, int count)
        {
            if (offset < 0 || count < 0 || offset + count > _count)
            {
                throw new AsnException("The ASN.1 data is shorter than expected.");
            }

            byte[] result = new byte[count];
            Array.Copy(_data, _start + offset, result, 0, count);

            if (offset == 0)
            {
                _start += count;
            }
            else
            {
                Array.Copy(_data, _start + offset + count, _data, _start + offset, _count - offset - count);
            }
            _count -= count;

            return result;
        }

        public void Write(byte value)
        {
            EnsureRoom(1);
            _data[_start + _count] = value;
            _count++;
        }

        public void Write(byte[] values)
        {
            EnsureRoom(values.Length);
            Array.Copy(values, 0, _data, _start + _count, values.Length);
            _count += values.Length;
        }

        private void EnsureRoom(int extra)
        {
            if (_start + _count + extra <= _data.Length)
            {
                return;
            }

            byte[] grown = new byte[Math.Max(_data.Length * 2, _count + extra)];
            Array.Copy(_data, _start, grown, 0, _count);
            _data = grown;
            _start = 0;
        }

        #endregion
    }
}
