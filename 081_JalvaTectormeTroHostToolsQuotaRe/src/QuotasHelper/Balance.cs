namespace JalvaTec.tormeTro.Host.Tools.QuotaRefresh.QuotasHelper
{
    /// <summary>
    /// One balance, its values as invariant-culture text: TotalPages for a total-pages quota,
    /// PagesMono and PagesColor for a color quota, MoneyValue for a currency quota.
    /// </summary>
    public class Balance
    {
        public string TotalPages { get; set; }
        public string PagesMono { get; set; }
        public string PagesColor { get; set; }
        public string MoneyValue { get; set; }
    }
}
