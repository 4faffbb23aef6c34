using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule
{
    /// <summary>
    /// Represents a set of prices that can be associated with any number of printers.
    /// </summary>
    public class PrinterCostGroup
    {
        /// <summary>
        /// Gets or sets the primary key (Identity column).
        /// </summary>
        public int PrinterCostGroupID { get; set; }

        /// <summary>
        /// Gets or sets the int value that gets or sets the unique id shared between
        /// 360 and DC for this printer cost group.
        /// </summary>
        public int PrimaryKeyDC { get; set; }

        /// <summary>
        /// Gets or sets the name of the printer cost group.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the MultifunctionalDeviceCost instance that represents
        /// the default cost of all paper sizes.
        /// </summary>
        public MultifunctionalDeviceCost DefaultCost { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this cost group is the default one.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Gets or sets the list of PaperSizeCost.
        /// </summary>
        public List<PaperSizeCost> PaperSizeCosts { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterCostGroup"/> class.
        /// </summary>
        public PrinterCostGroup()
        {
            // DefaultCost and PaperSizeCosts start as non-null objects, which IsEqual depends on.
            DefaultCost = new MultifunctionalDeviceCost();
            PaperSizeCosts = new List<PaperSizeCost>();
        }

        /// <summary>
        /// Checks whether this PrinterCostGroup is
        /// Equal to another PrinterCostGroup instance.
        /// </summary>
        /// <param name="printerCostGroupToCompare">
        /// The PrinterCostGroup used to compare.
        /// </param>
        /// <returns>
        /// True if the PrinterCostGroups are Equal,
        /// otherwise, false.
        /// </returns>
        public bool IsEqual(PrinterCostGroup printerCostGroupToCompare)
        {
            // PrinterCostGroupID takes no part. DefaultCost must not be null on this side, and the
            // printer list plays no role.
            return printerCostGroupToCompare != null &&
                this.PrimaryKeyDC == printerCostGroupToCompare.PrimaryKeyDC &&
                string.Equals(this.Name, printerCostGroupToCompare.Name, StringComparison.InvariantCultureIgnoreCase) &&
                this.IsDefault == printerCostGroupToCompare.IsDefault &&
                this.DefaultCost.IsEqual(printerCostGroupToCompare.DefaultCost) &&
                this.PaperSizeCostsAreEqual(printerCostGroupToCompare.PaperSizeCosts);
        }

        /// <summary>
        /// Verifies if collections of paper size costs of this printer cost group is equal to another collection.
        /// </summary>
        /// <param name="paperSizeCostsToCompare">A collection of paper size costs to compare Equality to this collection.</param>
        /// <returns>True if the collection of paper size costs are equal, otherwise, false.</returns>
        private bool PaperSizeCostsAreEqual(List<PaperSizeCost> paperSizeCostsToCompare)
        {
            if (this.PaperSizeCosts == null && paperSizeCostsToCompare == null)
            {
                return true;
            }

            // The count check is reached only when both lists are non-null, because the first two
            // cases end the expression before the null list is dereferenced.
            if ((this.PaperSizeCosts != null && paperSizeCostsToCompare == null) ||
                (this.PaperSizeCosts == null && paperSizeCostsToCompare != null) ||
                (this.PaperSizeCosts.Count != paperSizeCostsToCompare.Count))
            {
                return false;
            }

            // Each entry only has to have a matching entry in the other list, not a distinct one.
            // With equal counts, a list holding [A, A] compares equal to [A, B] when B is equal to
            // A.
            foreach (PaperSizeCost paperSizeCost in this.PaperSizeCosts)
            {
                // Exists invokes the lambda on the other list's entries, so psc.IsEqual
                // dereferences each of them. A null entry in the other list throws.
                if (!paperSizeCostsToCompare.Exists(psc => psc.IsEqual(paperSizeCost)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the values of current PrinterCostGroup instance 
        /// to a target instance.
        /// </summary>
        /// <param name="printerCostGroupToCopy">
        /// A printer cost group instance that represents the target.
        /// </param>
        public void CopyTo(PrinterCostGroup printerCostGroupToCopy)
        {
            if (printerCostGroupToCopy == null)
            {
                throw new ArgumentNullException();
            }

            // This reference check only blocks copying a group onto itself.
            if (printerCostGroupToCopy.Equals(this))
            {
                throw new ArgumentException("Copy target cannot be equal to origin.");
            }

            printerCostGroupToCopy.PrimaryKeyDC = this.PrimaryKeyDC;

            printerCostGroupToCopy.Name = this.Name;

            printerCostGroupToCopy.IsDefault = this.IsDefault;

            // DefaultCost and the PaperSizeCosts list are shared by reference, so adding a paper
            // size cost to one group also adds it to the other.
            printerCostGroupToCopy.DefaultCost = this.DefaultCost;

            printerCostGroupToCopy.PaperSizeCosts = this.PaperSizeCosts;
        }
    }
}
