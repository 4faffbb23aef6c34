using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule
{
    /// <summary>
    /// Represents a Printer as member of Policies.
    /// </summary>
    public class PrinterPolicyMember : PolicyMember
    {
        /// <summary>
        /// Holds the reference to the printer that this member is linked.
        /// </summary>
        private Printer _printer;

        /// <summary>
        /// Gets or sets the int value that identifies the printer that this member is linked.
        /// PrinterID can be null when the member is linked to a pattern (all printers not already declared 
        /// in one policy).
        /// </summary>
        public int? PrinterID { get; set; }

        /// <summary>
        /// Gets or sets the reference to the printer that this member is linked.
        /// Printer can be null when the member is linked to a pattern (all printers not already declared 
        /// in one policy).
        /// </summary>
        public Printer Printer
        {
            // This member has no copy or equality logic of its own.
            get
            {
                return _printer;
            }
            set
            {
                // Assigning null clears PrinterID, which represents a member that is not tied to a
                // single printer.
                _printer = value;
                if (value != null)
                {
                    this.PrinterID = value.PrinterID;
                }
                else
                {
                    this.PrinterID = null;
                }
            }
        }
    }
}
