// Namespaces that files of this assembly import without using any type from them. An empty
// declaration emits nothing; it only lets those using directives resolve.

namespace JalvaTec.tormeTro.Host.Common { }
namespace JalvaTec.tormeTro.Host.Common.Util { }
namespace tormeTro.Common { }
namespace JalvaTec.tormeTro.Host._360.Domain.ICC.CreditsMonitorModule { }
namespace JalvaTec.tormeTro.Host.Cache.Business.LegacyMapper.Mappers { }
namespace JalvaTec.tormeTro.Host.Cache.Quota.Cache { }
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.HostV3 { }
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ServiceHelper { }
