/*
 * A domain as returned by the v1 domains endpoint: ID, name, domain type and default flag.
 */
using tormeTro360.Common.Sync.Domain.DomainsModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainsModule.V1.Models
{

    public class DomainModel : IDomain
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public DomainType Type { get; set; }

        public bool IsDefault { get; set; }
    }
}
