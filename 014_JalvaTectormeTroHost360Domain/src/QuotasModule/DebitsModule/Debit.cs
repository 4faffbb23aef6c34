using System;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule
{
    /// <summary>
    /// A charge against a printer quota, kept until it is sent to the server.
    /// </summary>
    public class Debit
    {
        private Printer _printer;

        public Int64 DebitID { get; set; }
        public int PrinterID { get; set; }

        /// <summary>
        /// Setting the printer also sets PrinterID.
        /// </summary>
        public Printer Printer
        {
            get { return _printer; }
            set
            {
                if (value != null)
                {
                    PrinterID = value.PrinterID;
                }
                _printer = value;
            }
        }

        public int ColorPages { get; set; }
        public int MonoPages { get; set; }
        public int TotalPages { get; set; }
        public decimal CurrencyValue { get; set; }
        public DateTime DebitDate { get; set; }
        public string UserLogon { get; set; }
        public string DomainName { get; set; }
    }
}
