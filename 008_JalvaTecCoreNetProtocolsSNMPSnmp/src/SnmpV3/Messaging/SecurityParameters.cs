namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// User-based Security Model parameters of a message (RFC 3414 section 2.4): the
    /// authoritative engine's id, boots and time, the user and the authentication and privacy
    /// parameters. A discovery report fills the engine fields that later requests send.
    /// </summary>
    public sealed class SecurityParameters
    {
        internal SecurityParameters(OctetString engineId, Integer32 engineBoots, Integer32 engineTime, OctetString userName, OctetString authenticationParameters, OctetString privacyParameters)
        {
            EngineId = engineId;
            EngineBoots = engineBoots;
            EngineTime = engineTime;
            UserName = userName;
            AuthenticationParameters = authenticationParameters;
            PrivacyParameters = privacyParameters;
        }

        public OctetString EngineId { get; private set; }

        public Integer32 EngineBoots { get; private set; }

        public Integer32 EngineTime { get; private set; }

        public OctetString UserName { get; private set; }

        public OctetString AuthenticationParameters { get; private set; }

        public OctetString PrivacyParameters { get; private set; }
    }
}
