using System;
using System.Threading;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// Entry point of the version 3 manager: message and request ids, the size this manager
    /// accepts, and the discovery that every exchange starts with.
    /// </summary>
    public static class Messenger
    {
        private static int _messageId = new Random().Next(1, int.MaxValue / 2);
        private static int _requestId = new Random(_messageId).Next(1, int.MaxValue / 2);

        /// <summary>
        /// msgMaxSize sent in requests: the largest UDP payload over IPv4.
        /// </summary>
        public static int MaxMessageSize
        {
            get { return 65507; }
        }

        public static int NextMessageId
        {
            get { return Interlocked.Increment(ref _messageId) & int.MaxValue; }
        }

        public static int NextRequestId
        {
            get { return Interlocked.Increment(ref _requestId) & int.MaxValue; }
        }

        /// <summary>
        /// Discovery to run before a request: type is the PDU type of the request that follows.
        /// </summary>
        public static Discovery GetNextDiscovery(SnmpType type)
        {
            return new Discovery(NextMessageId, NextRequestId, MaxMessageSize, type);
        }
    }
}
