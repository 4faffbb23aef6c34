// Namespaces of this assembly that model files import but that hold no type the code uses.
// Declaring them lets those using directives resolve.

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Controllers.Snmp.Services { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.Common { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.PanasonicModels { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SatoModels { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.StandardSettings { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.MonitorSNMP { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Helpers { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlRequest { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Infraestructure { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.MIB { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.PrintBoard { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Retry.Retry { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Retry.Strategies { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SNMP { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Supplies.Sharp { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SupplyListFactory { }
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.Utils { }

// Namespaces of other assemblies that model files import without using any type from them. An
// empty declaration emits nothing; it only lets those using directives resolve in this assembly.
namespace JalvaTec.OID.Core.Model { }
namespace JalvaTec.OID.Helpers { }
namespace JalvaTec.tormeTro.Host.Common { }
namespace JalvaTec.tormeTro.Host.Business.Console { }
namespace JalvaTec.tormeTro.Host.Business.Supply { }
