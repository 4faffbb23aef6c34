using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule
{
    /// <summary>
    /// Represents a PrinterCostGroup as member of Policies.
    /// </summary>
    public class PrinterCostGroupPolicyMember : PolicyMember
    {
        /// <summary>
        /// Holds the reference to the printer cost group that this member is linked.
        /// </summary>
        private PrinterCostGroup _printerCostGroup;

        /// <summary>
        /// Gets or sets the id of the printer cost group that this member is linked.
        /// PrinterCostGroupID can be null when the member is linked to a pattern (all printers not already declared
        /// in one cost group).
        /// </summary>
        public int? PrinterCostGroupID { get; set; }

        /// <summary>
        /// Gets or sets the reference to the printer cost group that this member is linked.
        /// PrinterCostGroup can be null when the member is linked to a pattern (all printers not already declared
        /// in one cost group).
        /// </summary>
        public PrinterCostGroup PrinterCostGroup
        {
            // PrinterCostGroupID stays null only when a null group is assigned. A group that has
            // not been saved yet gives 0.
            get
            {
                return _printerCostGroup;
            }
            set
            {
                // The ID is derived before the reference is stored. Because the getter is trivial,
                // the order makes no difference.
                if (value != null)
                {
                    this.PrinterCostGroupID = value.PrinterCostGroupID;
                }
                else
                {
                    this.PrinterCostGroupID = null;
                }

                this._printerCostGroup = value;
            }
        }
    }
}
