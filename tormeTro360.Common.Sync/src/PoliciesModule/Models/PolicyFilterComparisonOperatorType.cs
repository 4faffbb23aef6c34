namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// Comparison of a policy filter; same names and numbers as the host's PolicyFilterRuleOperator.
    /// </summary>
    public enum PolicyFilterComparisonOperatorType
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
