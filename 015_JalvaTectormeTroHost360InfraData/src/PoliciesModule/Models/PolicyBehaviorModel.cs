/*
 * Concrete policy behavior: a type and a string value. PoliciesApi passes a converter for it so
 * that the interface-typed Behaviors can be filled.
 */
using tormeTro360.Common.Sync.Domain.PoliciesModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PoliciesModule.Models
{
    public class PolicyBehaviorModel : IPolicyBehavior
    {
        public PolicyBehaviorType Type { get; set; }

        public string Value { get; set; }
    }
}
