// Namespaces that files of this assembly import without using any type from them. An empty
// declaration emits nothing; it only lets those using directives resolve.

namespace Jalvatec.tormetro.Host.Cache.Polices.Helpers { }
namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService.Resources { }
namespace JalvaTec.tormeTro.Infra.Framework.Ioc.Enum { }
