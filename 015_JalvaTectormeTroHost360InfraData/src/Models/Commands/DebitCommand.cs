/*
 * One printer debit: the host debit id, the color, mono and total page counts, the money value,
 * the user's logon and domain names, the time of use and the printer ID.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands
{
    public class DebitCommand
    {
        #region - Properties - 

        public long QuotaPrinterDebitHostID { get; set; }

        public int PagesColor { get; set; }

        public int PagesMono { get; set; }

        public int TotalPages { get; set; }

        public decimal MoneyValue { get; set; }

        public string LogonName { get; set; }

        public string DomainName { get; set; }

        public DateTime UsedDateTime { get; set; }

        public int PrinterID { get; set; }
        #endregion
    }
}
