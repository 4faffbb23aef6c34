using System;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule
{
    /// <summary>
    /// Represents a printer that is used to group two or more printers.
    /// e.g.: front desk printers.
    /// If a print job is sent to a consolidated printer, JalvaTec.tormeTro 360º
    /// considers that the job is sent to the main printer.
    /// </summary>
    public class ConsolidatedPrinter : Printer
    {
        /// <summary>
        /// Holds the object that represents the main printer (data provenance member).
        /// </summary>
        private Printer _mainPrinter;

        /// <summary>
        /// Gets or sets the int value that identifies the main printer.
        /// </summary>
        public int? MainPrinterID { get; set; }

        /// <summary>
        /// Gets or sets the object that represents the main printer (data provenance member).
        /// If a print job is sent to the front desk printer, JalvaTec.tormeTro 360º accounts
        /// the print job to the print cost group associated to the main printer (this one).
        /// </summary>
        public Printer MainPrinter
        {
            // MainPrinter and MainPrinterID are kept in step only through this setter.
            get { return _mainPrinter; }
            set
            {
                if (value != null)
                {
                    // A main printer that has not been saved yet has PrinterID 0, so MainPrinterID
                    // becomes 0 here rather than null.
                    MainPrinterID = value.PrinterID;
                }
                else
                {
                    MainPrinterID = null;
                }

                _mainPrinter = value;
            }
        }

        /// <summary>
        /// Copies all the properties of current ConsolidatedPrinter
        /// to another ConsolidatedPrinter.
        /// </summary>
        /// <param name="printerToCopy">
        /// A printer that represents the copy operation target.
        /// </param>
        public override void CopyTo(Printer printerToCopy)
        {
            // The cast is done before the type check, but printer is only used after the check has
            // passed.
            ConsolidatedPrinter printer = printerToCopy as ConsolidatedPrinter;

            // A plain Printer target is rejected, because it could not hold MainPrinter.
            if (!(printerToCopy is ConsolidatedPrinter))
            {
                throw new ArgumentException("Printer must be of type ConsolidatedPrinter in order to perform copy");
            }

            // The base copy runs first. It throws when the target is the same object as this
            // printer.
            base.CopyTo(printerToCopy);

            // The main printer reference is shared with the target, not cloned, and the setter
            // also updates MainPrinterID.
            printer.MainPrinter = this.MainPrinter;
        }

        /// <summary>
        /// Checks whether two ConsolidatedPrinter instances have equal values
        /// or not.
        /// </summary>
        /// <param name="printer">
        /// An instance of Printer to compare to.
        /// </param>
        /// <returns>
        /// True if the ConsolidatedPrinters are equal,
        /// otherwise false.
        /// </returns>
        public override bool IsEqual(Printer printer)
        {
            // Any argument that is not a ConsolidatedPrinter, including null, makes this cast
            // return null, and isEqual then becomes false.
            ConsolidatedPrinter consolidatedPrinterToCompare = printer as ConsolidatedPrinter;

            // The first check requires that both main printers are null or both are set. That
            // guarantees the MainPrinter dereference further down cannot hit null.
            bool isEqual =
                (consolidatedPrinterToCompare != null &&
                ((this.MainPrinter == null && consolidatedPrinterToCompare.MainPrinter == null) ||
                (this.MainPrinter != null && consolidatedPrinterToCompare.MainPrinter != null)));

            if (isEqual == false)
            {
                return false;
            }

            // The base comparison also checks that the two runtime types are the same.
            isEqual = base.IsEqual(printer);

            if (isEqual)
            {
                if (this.MainPrinter != null || consolidatedPrinterToCompare.MainPrinter != null)
                {
                    // The main printers are compared by their values, including CostGroupID, and
                    // their IDs are compared as well. Either difference makes the printers
                    // unequal.
                    isEqual = this.MainPrinter.IsEqual(consolidatedPrinterToCompare.MainPrinter) && this.MainPrinterID == consolidatedPrinterToCompare.MainPrinterID;
                }
            }

            // The result is true only when the base fields match and the main printers match, with
            // two missing main printers counting as a match.
            return isEqual;
        }
    }
}
