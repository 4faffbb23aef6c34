namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// How a policy filter joins the one before it; same names and numbers as the host's PolicyFilterRuleCombinationOperator.
    /// </summary>
    public enum PolicyFilterCombinationOperatorType
    {
        None = 0,
        And = 1,
        Or = 2
    }
}
