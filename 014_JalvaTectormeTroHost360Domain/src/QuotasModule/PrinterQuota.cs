/*
 * Represents a quota bound to one printer, built on the Quota base with its balance. The Printer
 * setter rejects null and keeps PrinterID in step with the assigned printer, and GetQuotasType
 * reports this kind as Printer.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule
{
    public class PrinterQuota : Quota
    {
        private Printer _printer;

        public int? PrinterID { get; set; }
        public Printer Printer
        {
            get => _printer;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Printer cannot be null!");
                }
                // Writing PrinterID directly does not update Printer; only assigning Printer keeps
                // the two in step.
                PrinterID = value.PrinterID;
                _printer = value;
            }
        }

        public PrinterQuota(QuotaBalance balance, Printer printer) : base(balance)
        {
            Printer = printer ?? throw new ArgumentNullException("Printer cannot be null.");
        }

        /// <summary>
        /// Leaves both Printer and Balance unset, so PrinterID stays null.
        /// </summary>
        private PrinterQuota() { }

        public override QuotasType GetQuotasType()
        {
            return QuotasType.Printer;
        }
    }
}
