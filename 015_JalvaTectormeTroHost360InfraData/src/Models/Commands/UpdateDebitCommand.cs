/*
 * New page counts and money value for the printer debit that has the given
 * QuotaPrinterDebitHostID.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands
{
    public class UpdateDebitCommand
    {
        public long QuotaPrinterDebitHostID { get; set; }

        public int TotalPages { get; set; }
        
        public int PagesColor { get; set; }

        public int PagesMono { get; set; }

        public decimal MoneyValue { get; set; }

    }
}
