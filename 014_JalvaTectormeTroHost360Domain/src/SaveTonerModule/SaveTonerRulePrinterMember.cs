using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    /// <summary>
    /// Represents a printer as member of Save Toner Rules.
    /// </summary>
    public class SaveTonerRulePrinterMember : SaveTonerRuleMember
    {
        /// <summary>
        /// Holds the reference to the printer that this member is linked.
        /// </summary>
        private Printer _printer;

        /// <summary>
        /// Gets or sets the int value that identifies the printer that this member is linked.
        /// </summary>
        /// <remarks>
        /// The PrinterID is nullable because if the member is linked to a group (CostGroup, for example) or to a
        /// not member pattern (all printers not already declared in one rule, for example), the printerID will be null.
        /// </remarks>
        public int? PrinterID { get; set; }

        /// <summary>
        /// Gets or sets the object that represents the printer that this member is linked.
        /// </summary>
        /// <remarks>
        /// The Printer is nullable because if the member is linked to a group (CostGroup, for example) or to a
        /// not member pattern (all printers not already declared in one rule, for example), the printer will be null.
        /// </remarks>
        public Printer Printer
        {
            // This class adds no CopyTo or IsEqual override. Two printer members therefore compare
            // equal whenever the other member is not null, whatever their printers are.
            get
            {
                return _printer;
            }
            set
            {
                // The reference is stored first, and then PrinterID is derived from it. Null
                // clears PrinterID, which marks a member that is not tied to a single printer.
                _printer = value;
                if (value != null)
                {
                    // The ID is copied at assignment time and does not follow later changes to the
                    // printer's PrinterID.
                    PrinterID = value.PrinterID;
                }
                else
                {
                    PrinterID = null;
                }
            }
        }
    }
}
