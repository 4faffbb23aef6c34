/*
 * One domain rule as deserialized, linking a rule string and priority to a domain by ID and name.
 */
using tormeTro360.Common.Sync.Domain.DomainsModule.Models.V2;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainRulesModule.V2.Models
{

    public class DomainRuleModel : IDomainRule
    {
        public int ID { get; set; }

        public string Rule { get; set; }

        public int Priority { get; set; }

        public int DomainID { get; set; }

        public string DomainName { get; set; }
    }
}
