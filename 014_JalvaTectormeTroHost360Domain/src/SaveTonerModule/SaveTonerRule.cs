using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    /// <summary>
    /// Represents a set of rules applied to the associated printers to know if the document should be printed with reduced amount of toner for log optimization..
    /// </summary>
    public class SaveTonerRule
    {
        /// <summary>
        /// Specifies the default savings percentage applied by the savings toner rule when no
        /// savings is selected for toner save.
        /// </summary>
        public const int DISABLED_RULE_SAVING_PERCENTAGE = 0;

        /// <summary>
        /// Gets or sets the int value that identifies the policy at the database.
        /// </summary>
        public int SaveTonerRuleID { get; set; }

        /// <summary>
        /// Gets or sets the int value that gets or sets the unique id shared between
        /// 360 and DC for this save toner rule.
        /// </summary>
        public int PrimaryKeyDC { get; set; }

        /// <summary>
        /// Gets or sets the string value referent to the rule name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value indicating if the savings percentage
        /// will be used to toner save.
        /// </summary>
        public bool UseSavingPercentage { get; set; }

        /// <summary>
        /// Gets or sets the int value that represents the toner save percentage
        /// the rule will apply.
        /// </summary>
        public int SavingPercentage { get; set; }

        /// <summary>
        /// Gets or sets the type preference for the getting the members of the save toner rule.
        /// </summary>
        public SaveTonerRuleMemberType MemberType { get; set; }

        /// <summary>
        /// Gets or sets the list of members associated with the save toner rule.
        /// </summary>
        public IEnumerable<SaveTonerRuleMember> Members { get; set; }

        /// <summary>
        /// Copies the values of this Save Toner Rule to another instance of Save Toner Rule.
        /// </summary>
        /// <param name="saveTonerRuleToCopyTo">
        /// An instance of Save Toner Rule that will receive the copy.
        /// </param>
        public virtual void CopyTo(SaveTonerRule saveTonerRuleToCopyTo)
        {
            // A null target is rejected before any field is written, so a failed call never leaves
            // a partial copy.
            if (saveTonerRuleToCopyTo == null)
            {
                throw new ArgumentNullException("saveTonerRuleToCopyTo");
            }

            // SaveTonerRuleID and Members are not copied. The target keeps its own database
            // identity and member list, and only the rule's settings are transferred.
            saveTonerRuleToCopyTo.PrimaryKeyDC = PrimaryKeyDC;
            saveTonerRuleToCopyTo.Name = Name;
            saveTonerRuleToCopyTo.UseSavingPercentage = UseSavingPercentage;
            // SavingPercentage is copied whether or not UseSavingPercentage is set, so a target
            // can hold a percentage that is turned off.
            saveTonerRuleToCopyTo.SavingPercentage = SavingPercentage;
            saveTonerRuleToCopyTo.MemberType = MemberType;
        }

        /// <summary>
        /// Checks whether this SaveTonerRule is
        /// Equal to another SaveTonerRule instance.
        /// </summary>
        /// <param name="saveTonerRule">
        /// The SaveTonerRule used to compare.
        /// </param>
        /// <returns>
        /// True if the SaveTonerRules are Equal,
        /// otherwise, false.
        /// </returns>
        public virtual bool IsEqual(SaveTonerRule saveTonerRule)
        {
            // This compares the same fields CopyTo writes, so after a CopyTo the two rules compare
            // as equal. Name is compared ignoring case, and SaveTonerRuleID and Members take no
            // part.
            return saveTonerRule != null
                && this.PrimaryKeyDC == saveTonerRule.PrimaryKeyDC
                && string.Equals(this.Name, saveTonerRule.Name, StringComparison.InvariantCultureIgnoreCase)
                && this.UseSavingPercentage == saveTonerRule.UseSavingPercentage
                && this.SavingPercentage == saveTonerRule.SavingPercentage
                && this.MemberType == saveTonerRule.MemberType;
        }
    }
}
