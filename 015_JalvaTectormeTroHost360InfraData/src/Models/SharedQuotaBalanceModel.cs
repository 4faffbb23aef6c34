/*
 * Shared quota balance returned by the server. Unlike in the command models, MoneyValue here is a
 * double, not a decimal.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models
{
    public class SharedQuotaBalanceModel
    {
        public int BehaviorType { get; set; }

        public int UnitType { get; set; }

        public double MoneyValue { get; set; }

        public int TotalPages { get; set; }

        public int PagesMono { get; set; }

        public int PagesColor { get; set; }
    }
}
