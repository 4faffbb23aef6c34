using System;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule
{
    /// <summary>
    /// Represents a rule for not accounting documents in the specified printer.
    /// </summary>
    public class DisablePrinterAccountingRule
    {
        /// <summary>
        /// Gets or sets the primary key (Identity column).
        /// </summary>
        public int DisablePrinterAccountingRuleID { get; set; }

        /// <summary>
        /// Gets or sets the int value that gets or sets the unique id shared between
        /// 360 and DC for this disable printer accounting rule.
        /// </summary>
        public int PrimaryKeyDC { get; set; }

        /// <summary>
        /// Gets or sets the type of disable printer accounting rule.
        /// </summary>
        public DisablePrinterAccountingRuleTypes Type { get; set; }

        /// <summary>
        /// Gets or sets the pattern used to search for printers in which the accounting will be disabled.
        /// </summary>
        public string Pattern { get; set; }

        /// <summary>
        /// Checks whether this DisablePrinterAccountingRule is
        /// Equal to another DisablePrinterAccountingRule instance.
        /// </summary>
        /// <param name="disablePrinterAccountingRuleToCompare">
        /// The DisablePrinterAccountingRule used to compare.
        /// </param>
        /// <returns>
        /// True if the DisablePrinterAccountingRules are Equal,
        /// otherwise, false.
        /// </returns>
        public bool IsEqual(DisablePrinterAccountingRule disablePrinterAccountingRuleToCompare)
        {
            // Pattern is compared with case sensitivity, unlike the case-insensitive names
            // elsewhere, so two patterns that differ only in case make the rules unequal.
            return disablePrinterAccountingRuleToCompare != null &&
                this.PrimaryKeyDC == disablePrinterAccountingRuleToCompare.PrimaryKeyDC &&
                this.Type == disablePrinterAccountingRuleToCompare.Type &&
                string.Equals(this.Pattern, disablePrinterAccountingRuleToCompare.Pattern, 
                    StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Copies the values of this disable printer accounting rule to another instance of a DisablePrinterAccountingRule.
        /// </summary>
        /// <param name="disablePrinterAccountingRuleToCopy">
        /// An instance of DisablePrinterAccountingRule that will receive the copy.
        /// </param>
        public void CopyTo(DisablePrinterAccountingRule disablePrinterAccountingRuleToCopy)
        {
            if (disablePrinterAccountingRuleToCopy == null)
            {
                throw new ArgumentNullException();
            }

            // Equals is not overridden in the shown code, so this only rejects copying a rule onto
            // itself.
            if (disablePrinterAccountingRuleToCopy.Equals(this))
            {
                throw new ArgumentException("Copy target cannot be equal to origin.");
            }

            // DisablePrinterAccountingRuleID is not copied, so the target keeps its database
            // identity.
            disablePrinterAccountingRuleToCopy.Pattern = this.Pattern;
            disablePrinterAccountingRuleToCopy.PrimaryKeyDC = this.PrimaryKeyDC;
            disablePrinterAccountingRuleToCopy.Type = this.Type;
        }
    }
}
