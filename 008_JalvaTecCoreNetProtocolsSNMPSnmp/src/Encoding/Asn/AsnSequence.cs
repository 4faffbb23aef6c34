/*
 * Decodes a constructed value. It checks the tag against _tag, cuts exactly the announced length
 * from the outer buffer, and reads child values from that slice until it is empty. Encoding
 * concatenates each child's encoding and wraps them in one tag-length-value. _tag is protected, so
 * a derived type can change which tag is checked and written.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    /// <summary>
    /// ASN.1 SEQUENCE: an ordered list of values encoded one after another inside one
    /// tag-length-value. Nested values are created through the Application's tag table.
    /// </summary>
    public class AsnSequence : AsnObjectBase
    {
        #region Fields

        protected byte _tag;
        private AsnObjectCollection _objects = new AsnObjectCollection();

        #endregion

        #region Properties

        public AsnObjectCollection AsnObjects
        {
            get { return _objects; }
        }

        #endregion

        #region Constructors

        public AsnSequence() : base()
        {
            _tag = AsnType.Sequence;
        }

        #endregion

        #region Methods

        public override void Decode(ByteBuffer buffer)
        {
            if (AsnType.Decode(buffer, false) != _tag)
            {
                throw new AsnException("The ASN.1 Type Tag does not match the tag for type " + this.GetType().ToString() + "(" + _tag.ToString("X") + ")");
            }

            AsnType.Decode(buffer);
            uint length = DecodeLength(buffer);

            // Clearing first keeps a second Decode on the same object from adding to the children
            // of the first.
            _objects.Clear();
            // Without an application there is no tag table, so a default one is created.
            if (this.Application == null)
            {
                this.Application = new AsnApplication();
            }

            // Cutting the contents here moves the outer buffer past this sequence, and children
            // can read only inside its bounds.
            ByteBuffer int_buffer = new ByteBuffer(buffer.Cut(0, (int)length), false);
            while (int_buffer.Length > 0)
            {
                // The tag is only looked at here to choose the type; the child's own Decode reads
                // it again and checks it.
                AsnObjectBase obj = this.Application.CreateAsnObjectFromTag(AsnType.Decode(int_buffer, false));
                obj.Decode(int_buffer);
                _objects.Add(obj);
            }
        }

        public override byte[] Encode()
        {
            ByteBuffer int_buffer = new ByteBuffer();
            foreach (AsnObjectBase obj in _objects)
            {
                int_buffer.Write(obj.Encode());
            }
            return EncodeTlv(_tag, int_buffer.Cut(0, int_buffer.Length));
        }

        #endregion
    }
}
