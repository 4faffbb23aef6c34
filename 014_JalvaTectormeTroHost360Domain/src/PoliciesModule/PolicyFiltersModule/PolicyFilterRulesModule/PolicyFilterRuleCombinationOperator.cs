/*
 * How a rule joins the next rule in its chain. None, 0, is the default value.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule
{
    public enum PolicyFilterRuleCombinationOperator
    {
        None = 0,
        And = 1,
        Or = 2
    }
}
