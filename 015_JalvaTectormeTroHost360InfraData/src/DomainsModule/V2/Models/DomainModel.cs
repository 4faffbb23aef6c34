/*
 * A domain as returned by the v2 domains endpoint, with the same fields as v1. The alias makes
 * IDomain resolve to the v2 interface, since both namespaces are imported.
 */
using tormeTro360.Common.Sync.Domain.DomainsModule.Models;
using tormeTro360.Common.Sync.Domain.DomainsModule.Models.V2;
using IDomain = tormeTro360.Common.Sync.Domain.DomainsModule.Models.V2.IDomain;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainsModule.V2.Models
{

    public class DomainModel : IDomain
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public DomainType Type { get; set; }

        public bool IsDefault { get; set; }
    }
}
