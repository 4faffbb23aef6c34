/*
 * Keeps a registry from ASN.1 tag values to AsnObjectBase subclasses and uses it to turn a byte
 * buffer into a flat list of decoded objects and back. Decode reads each top-level tag and gets a
 * fresh instance from CreateAsnObjectFromTag that points back to this application. It lets that
 * instance consume its own bytes and collects it in AsnObjects, and Encode joins each listed
 * object's bytes in order. Containers reach the same registry through their Application property.
 */
using System;
using System.Collections;
using System.IO;

using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Storage;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    public class AsnApplication
    {
        #region Fields
 
        /// <summary>
        /// Holds the top-level objects from the last Decode, or the ones Encode will write; callers
        /// reach it through AsnObjects.
        /// </summary>
        private AsnObjectCollection _objects = new AsnObjectCollection();
        /// <summary>
        /// Maps a uint tag to a Type; RegisterAsnType keeps it to at most one type per tag.
        /// </summary>
        private Hashtable _tagtable = new Hashtable();

        #endregion

        #region Properties 

        public AsnObjectCollection AsnObjects
        {
            get { return _objects; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only these seven tags are known on construction; any other tag, such as the SNMP ones,
        /// must be added with RegisterAsnType before Decode meets it.
        /// </summary>
        public AsnApplication()
        {
            this.RegisterAsnType(AsnType.Integer, typeof(AsnInteger));
            this.RegisterAsnType(AsnType.Null, typeof(AsnNull));
            this.RegisterAsnType(AsnType.ObjectIdentifier, typeof(AsnObjectIdentifier));
            this.RegisterAsnType(AsnType.OctetString, typeof(AsnOctetString));
            this.RegisterAsnType(AsnType.Sequence, typeof(AsnSequence));
            this.RegisterAsnType(AsnType.SetOf, typeof(AsnSet));
            this.RegisterAsnType(0, typeof(AsnSpecialZero));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the registered type with Activator.CreateInstance, so that type needs a public
        /// parameterless constructor. It sets Application so container types can create their
        /// children, and an unregistered tag throws AsnException.
        /// </summary>
        public AsnObjectBase CreateAsnObjectFromTag(uint asntype)
        {
            AsnObjectBase obj = null;

            if (!_tagtable.ContainsKey(asntype))
            {
                throw new AsnException("Asn type " + asntype.ToString("X") + " not registered.");
            }

            Type type = (Type)_tagtable[asntype];

            obj = (AsnObjectBase)Activator.CreateInstance(type);
            obj.Application = this;

            return obj;

        }

        /// <summary>
        /// Clears the list, then decodes elements back to back until the buffer is empty; if one
        /// throws, the list keeps those decoded before it.
        /// </summary>
        public void Decode(ByteBuffer buffer)
        {
            uint int_type = 0;               

            _objects.Clear();

            while (buffer.Length > 0)
            {
                // Only the tag is inspected here; the created object's own Decode checks it again
                // and reads the element.
                int_type = AsnType.Decode(buffer, false);


                AsnObjectBase obj = this.CreateAsnObjectFromTag(int_type);
                if (obj == null)
                {
                    throw new AsnException("Unknown ASN.1 Type: " + int_type.ToString("X"));
                }
                obj.Decode(buffer);
                                
                _objects.Add(obj);
            }

        }

        public byte[] Encode()
        {
            ByteBuffer buffer = new ByteBuffer();

            foreach (AsnObjectBase obj in _objects)
            {
                buffer.Write(obj.Encode());
            }

            return buffer.Cut(0, buffer.Length);

        }

        public int Encode(Stream stream)
        {
            int length = 0;

            byte[] buffer = Encode();

            if (buffer != null)
            {
                stream.Write(buffer, 0, buffer.Length);
                length = buffer.Length;
            }

            return length;
        }

        /// <summary>
        /// Walks up BaseType until some ancestor is AsnObjectBase (true) or the chain ends at
        /// object (false); AsnObjectBase itself gives false.
        /// </summary>
        private bool IsAsnObject(Type type)
        {
            bool isAsnObject = false;
            bool done = false;

            Type currentType = type;

            while (!done)
            {
                if (currentType.BaseType == null)
                {
                    done = true;
                }
                else if (currentType.BaseType == typeof(AsnObjectBase))
                {
                    isAsnObject = true;
                    done = true;
                }
                else currentType = currentType.BaseType;
            }

            return isAsnObject;
        }

        /// <summary>
        /// A duplicate tag throws rather than replacing the earlier type.
        /// </summary>
        public void RegisterAsnType(uint asntype, Type type)
        {
            // check to make sure type is an AsnObjectBase
            if (!this.IsAsnObject(type))
            {
                throw new AsnException("The type is not a decendent of AsnObjectBase.");
            }
            if (_tagtable.ContainsKey(asntype))
            {
                throw new AsnException("Asn type " + asntype.ToString("X") + " already registered.");
            }
            _tagtable.Add(asntype, type);
        }

        public void UnregisterAsnType(uint asntype)
        {
            if (!_tagtable.ContainsKey(asntype))
            {
                throw new AsnException("Asn type " + asntype.ToString("X") + " not registered.");
            }
            _tagtable.Remove(asntype);
        }

        #endregion
    }
}
