// Sub-namespaces of JalvaTec.tormeTro.Host.Business that other parts import (mostly the printer
// models of 006) without using any type from them. Each holds one empty marker type so that
// the namespace exists and those using directives compile.

namespace JalvaTec.tormeTro.Host.Business.Alerts
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.AlertsManager
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.ConfigFiles
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Converters
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Data
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.DeviceDetector
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.DeviceMonitoring
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.DeviceStatistics
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Devices
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Devices.Supplies
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Devices.SuppliesMonitoring
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.DevicesStatistics
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Discovery
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Entities
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Enums
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Extensions
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.FileSystem
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.HttpInspectors
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Logging
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.LogonCredentials
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Maintenance
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Managers
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Models
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Page
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.PageDescription
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Reports
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.SNMP
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Security
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Sensors
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.SnmpType
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Statistic.SNMPHelpers
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Statistics
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Status
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.StatusMessages
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.Supplies.Measures
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}

namespace JalvaTec.tormeTro.Host.Business.WebQuery
{
    /// <summary>Marks the namespace; it holds no members.</summary>
    public static class NamespaceMarker { }
}
