// Namespaces the test program's forms import without using any type from them (the engine
// namespaces of an older layout of the printer statistics library and a few others). Each holds
// one empty marker type so that the namespace exists and those using directives compile.

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Accent
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Canon
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.DriverProtocols
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Hp
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Konica
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Lexmark
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Lexmark.Models
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Lexmark.Utils
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Ricoh
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Samsung
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Communication
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Devices.SNMP
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Metadata.StatusLogs
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    internal static class NamespaceMarker { }
}
