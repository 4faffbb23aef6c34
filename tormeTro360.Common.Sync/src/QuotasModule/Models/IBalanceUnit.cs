namespace tormeTro360.Common.Sync.Domain.QuotasModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IBalanceUnit
    {
        int TotalPages { get; set; }
        int PagesMono { get; set; }
        int PagesColor { get; set; }
        decimal MoneyValue { get; set; }
    }
}
