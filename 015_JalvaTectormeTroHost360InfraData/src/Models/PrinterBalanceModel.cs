/*
 * Quota balance of one printer, identified by ID, serial number and MAC. The page counts and money
 * value are nullable, and an UnlimitedQuotas flag sits beside them.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models
{
    public class PrinterBalanceModel
    {
        public int PrinterID { get; set; }

        public string SerialNumber { get; set; }

        public string AddressMac { get; set; }

        public bool UnlimitedQuotas { get; set; }

        public int? TotalPages { get; set; }

        public int? PagesMono { get; set; }

        public int? PagesColor { get; set; }

        public decimal? MoneyValue { get; set; }

        public bool IsCorporative { get; set; }
    }
}
