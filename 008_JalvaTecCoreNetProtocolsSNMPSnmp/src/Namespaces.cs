// Namespaces of this assembly that callers import although they take no type from them; one
// internal marker each keeps those using directives valid.

namespace JalvaTec.Core.Net.Protocols.SNMP.Agent { internal static class NamespaceMarker { } }
namespace JalvaTec.Core.Net.Protocols.SNMP.Datagram { internal static class NamespaceMarker { } }
namespace JalvaTec.Core.Net.Protocols.SNMP.Exceptions { internal static class NamespaceMarker { } }
namespace JalvaTec.Core.Net.Protocols.SNMP.Message { internal static class NamespaceMarker { } }
namespace JalvaTec.Core.Net.Protocols.SNMP.Message.Request { internal static class NamespaceMarker { } }
namespace JalvaTec.Core.Net.Protocols.SNMP.Message.Response { internal static class NamespaceMarker { } }
namespace JalvaTec.Core.Net.Protocols.SNMP.Objects { internal static class NamespaceMarker { } }
namespace JalvaTec.Core.Net.Protocols.SNMP.PDU { internal static class NamespaceMarker { } }
namespace JalvaTec.Core.Net.Protocols.SNMP.Pdu { internal static class NamespaceMarker { } }
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV1.SnmpTypes { internal static class NamespaceMarker { } }
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV2 { internal static class NamespaceMarker { } }
