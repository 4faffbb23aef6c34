using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    /// <summary>
    /// Represents a member of Save Toner Rules.
    /// The members are the objects that represents the list of objects.
    /// Those objects are printer, printer cost group, manufacturer, etc.
    /// This enables the Save Toner Rule to be linked to one or more objects.
    /// </summary>
    public abstract class SaveTonerRuleMember
    {
        /// <summary>
        /// Holds the reference to the rule to which this member belongs to.
        /// </summary>
        private SaveTonerRule _rule = null;
        /// <summary>
        /// Gets or sets the int value that identifies the save toner rule at the database.
        /// </summary>
        public int SaveTonerRuleMemberID { get; set; }

        /// <summary>
        /// Gets or sets the int value that gets or sets the unique id shared between
        /// 360 and DC for this save toner rule.
        /// </summary>
        public int PrimaryKeyDC { get; set; }

        /// <summary>
        /// Gets or sets the int value that identifies the rule that
        /// this stop rule belongs to at the database.
        /// </summary>
        public int RuleID { get; set; }

        /// <summary>
        /// Gets or sets the object that represents the rule that the member belongs to.
        /// </summary>
        public SaveTonerRule Rule
        {
            // This returns the stored reference. RuleID is kept in step by the setter, and setting
            // RuleID directly does not change this reference.
            get
            {
                return _rule;
            }
            set
            {
                // RuleID is taken from the rule at assignment time. If the rule gets its
                // SaveTonerRuleID later, for example after it is saved, RuleID stays at the old
                // value until Rule is assigned again.
                RuleID = value == null ? 0 : value.SaveTonerRuleID;

                _rule = value;
            }
        }


        /// <summary>
        /// Copies the values of this Save Toner Rule Member to another instance of Save Toner Rule Member.
        /// </summary>
        /// <param name="memberToCopyTo">
        /// An instance of Save Toner Rule Member that will receive the copy.
        /// </param>
        public virtual void CopyTo(SaveTonerRuleMember memberToCopyTo)
        {
            // This only validates the target. Subclasses call it first and then copy their own
            // fields.
            if (memberToCopyTo == null)
            {
                throw new ArgumentNullException("memberToCopyTo");
            }

            // The runtime types must match exactly, so a subclass can safely cast the target to
            // its own type after this check.
            if (this.GetType() != memberToCopyTo.GetType())
            {
                // The message names this object's type first and the target's type second.
                throw new ArgumentException(string.Format("Invalid type: memberToCopyTo should be of type {0}, not {1}.", this.GetType(), memberToCopyTo.GetType()));
            }
            
        }

        /// <summary>
        /// Checks whether this SaveTonerRuleMember is
        /// Equal to another SaveTonerRuleMember instance.
        /// </summary>
        /// <param name="saveTonerRuleMember">
        /// The SaveTonerRuleMember used to compare.
        /// </param>
        /// <returns>
        /// True if the SaveTonerRuleMembers are Equal,
        /// otherwise, false.
        /// </returns>
        public virtual bool IsEqual(SaveTonerRuleMember saveTonerRuleMember)
        {
            // Base equality only requires a non-null argument. Each subclass adds its own field
            // comparisons.
            return saveTonerRuleMember != null;
        }
    }
}
