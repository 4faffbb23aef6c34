/*
 * Operators for filter rules. Interval uses parsed bounds, and the shared numeric comparison in
 * the base class does not handle Contains.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public enum PolicyFilterRuleOperator
    {
        Contains = 1,
        Equals = 2,
        Different = 3,
        GreaterThan = 4,
        GreaterThanOrEqual = 5,
        LessThan = 6,
        LessThanOrEqual = 7,
        Interval = 8
    }
}
