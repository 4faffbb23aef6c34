/*
 * Base for SNMP PDU containers: a tag set by each subclass, a length, and a sequence of child
 * elements decoded through the owning AsnApplication's tag registry. Encode builds the children
 * first so their total size is known before writing the tag and length.
 */
using System;

using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
    abstract class SnmpAsnPDUBase : AsnObjectBase
    {
      #region Fields

      protected byte _tag;
      private AsnObjectCollection _objects = new AsnObjectCollection();

      #endregion

      #region Constructors

      protected SnmpAsnPDUBase() : base()
      {
      }
      #endregion

      #region Methods

      public override void Decode(ByteBuffer buffer)
      {
        if (AsnType.Decode(buffer, false) != _tag)
        {
          throw new AsnException("The ASN.1 Type Tag does not match the tag for this type " + this.GetType().ToString() + "(" + _tag.ToString("X") + ")");
        }

        AsnType.Decode(buffer);

        _objects.Clear();

        uint length = AsnLength.Decode(buffer);
        if (length > buffer.Length)
        {
          throw new AsnException("The ASN.1 length exceeds the available data.");
        }
        // Children decode from a separate buffer holding exactly length bytes, so none can run
        // past the PDU's end, and the outer buffer is already past the content.
        ByteBuffer int_buffer = new ByteBuffer(buffer.Cut(0, (int)length), false);
        byte int_type = 0;

        while (int_buffer.Length > 0)
        {
          int_type = AsnType.Decode(int_buffer, false);

          // Uses the Application that AsnApplication.CreateAsnObjectFromTag assigns; every child
          // tag must be registered there.
          AsnObjectBase obj = Application.CreateAsnObjectFromTag(int_type);
          if (obj == null)
          {
            throw new AsnException("Unknow ASN.1 Type Tag: " + int_type.ToString("X"));
          }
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

        ByteBuffer buffer = new ByteBuffer();

        buffer.Write(_tag);
        buffer.Write(AsnLength.Encode((uint)int_buffer.Length));
        buffer.Write(int_buffer.Cut(0, int_buffer.Length));

        return buffer.Cut(0, buffer.Length);
      }

      /// <summary>
      /// Internal access to the children, the list Encode writes out and Decode refills.
      /// </summary>
      internal AsnObjectCollection AsnObjects
      {
          get { return _objects; }
      }
      #endregion

    }
}
