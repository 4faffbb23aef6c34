namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3
{
    /// <summary>
    /// One variable binding: an OID and its value.
    /// </summary>
    public sealed class Variable
    {
        /// <summary>
        /// Binding with a NULL value, as a GET, GETNEXT or GETBULK request carries it.
        /// </summary>
        public Variable(ObjectIdentifier id) : this(id, ScalarData.Null())
        {
        }

        public Variable(ObjectIdentifier id, ISnmpData data)
        {
            Id = id;
            Data = data;
        }

        public ObjectIdentifier Id { get; private set; }

        public ISnmpData Data { get; private set; }
    }
}
