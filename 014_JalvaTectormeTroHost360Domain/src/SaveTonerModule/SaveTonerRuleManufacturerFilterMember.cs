using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    /// <summary>
    /// Represents a Manufacturer Filter as member of Save Toner Rules.
    /// </summary>
    public class SaveTonerRuleManufacturerFilterMember : SaveTonerRuleMember
    {
        /// <summary>
        /// Gets or sets the manufacturer name used as a filter for printer models.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this member refers to all
        /// printers in the respective manufacturer.
        /// </summary>
        public bool ApplicableToAll { get; set; }

        /// <summary>
        /// Gets or sets the specific printer model in a given manufacturer
        /// this member refers to.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Copies the values of this Save Toner Rule Member to another instance of Save Toner Rule Member.
        /// </summary>
        /// <param name="memberToCopyTo">
        /// An instance of Save Toner Rule Member that will receive the copy.
        /// </param>
        public override void CopyTo(SaveTonerRuleMember memberToCopyTo)
        {
            // The base call throws when the target is null or of another runtime type. That is
            // what makes the casts below land on a real SaveTonerRuleManufacturerFilterMember.
            base.CopyTo(memberToCopyTo);

            (memberToCopyTo as SaveTonerRuleManufacturerFilterMember).ApplicableToAll = this.ApplicableToAll;
            (memberToCopyTo as SaveTonerRuleManufacturerFilterMember).Manufacturer = this.Manufacturer;
            (memberToCopyTo as SaveTonerRuleManufacturerFilterMember).Model = this.Model;
        }

        /// <summary>
        /// The base check only tests for null. The cast turns any argument of another member type
        /// into null, so such an argument gives false.
        /// </summary>
        public override bool IsEqual(SaveTonerRuleMember saveTonerRuleMember)
        {
            SaveTonerRuleManufacturerFilterMember manufacturerFilterMember = (saveTonerRuleMember as SaveTonerRuleManufacturerFilterMember);
            // Manufacturer and Model are compared ordinally and by case here, unlike the
            // case-insensitive name comparisons on the rules and printers.
            return base.IsEqual(manufacturerFilterMember)
                && this.ApplicableToAll == manufacturerFilterMember.ApplicableToAll
                && string.Equals(this.Manufacturer, manufacturerFilterMember.Manufacturer)
                && string.Equals(this.Model, (manufacturerFilterMember).Model);
        }
    }
}
