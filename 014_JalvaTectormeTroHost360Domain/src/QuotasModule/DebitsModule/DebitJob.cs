namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule
{
    /// <summary>
    /// The pages and cost of one job to be charged; TotalPages is mono plus colour.
    /// </summary>
    public class DebitJob
    {
        public int ColorPages { get; set; }
        public int MonoPages { get; set; }
        public int TotalPages => ColorPages + MonoPages;
        public decimal CurrencyValue { get; set; }
    }
}
