namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPolicyFilter
    {
        PolicyFilterType Type { get; set; }
        string ComparisonValue { get; set; }
        PolicyFilterComparisonOperatorType ComparisonOperator { get; set; }
        PolicyFilterCombinationOperatorType CombinationOperator { get; set; }
        int OrderIndex { get; set; }
    }
}
