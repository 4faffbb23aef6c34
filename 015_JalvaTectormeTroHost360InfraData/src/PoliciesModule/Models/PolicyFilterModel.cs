/*
 * Concrete policy filter: what to compare, against which value and with which operator, how it
 * combines with the other filters, and its OrderIndex. PoliciesApi passes a converter for this
 * type so that Filters can be filled.
 */
using tormeTro360.Common.Sync.Domain.PoliciesModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PoliciesModule.Models
{
    public class PolicyFilterModel : IPolicyFilter
    {
        public PolicyFilterType Type { get; set; }

        public string ComparisonValue { get; set; }

        public PolicyFilterComparisonOperatorType ComparisonOperator { get; set; }

        public PolicyFilterCombinationOperatorType CombinationOperator { get; set; }

        public int OrderIndex { get; set; }
    }
}
