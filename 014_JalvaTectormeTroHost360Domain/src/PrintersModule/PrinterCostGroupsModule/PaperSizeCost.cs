using System;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule
{
    /// <summary>
    /// Represents the cost of printing on a given paper (PaperSizeTypeID).
    /// </summary>
    public class PaperSizeCost
    {
        /// <summary>
        /// Holds the reference to the parent print cost group.
        /// </summary>
        private PrinterCostGroup _printerCostGroup;

        /// <summary>
        /// Gets or sets the primary key (Identity column).
        /// </summary>
        public int PaperSizeCostID { get; set; }

        /// <summary>
        /// Gets or sets the id of the paper size type.
        /// </summary>
        public int PaperSizeTypeID { get; set; }

        /// <summary>
        /// Gets or sets the cost instance.
        /// </summary>
        public PrintCost Cost { get; set; }

        /// <summary>
        /// Gets or sets the id of the parent print cost group.
        /// </summary>
        public int PrinterCostGroupID { get; set; }

        /// <summary>
        /// Gets or sets the parent print cost group.
        /// </summary>
        public PrinterCostGroup PrinterCostGroup
        {
            // PrinterCostGroupID mirrors the assigned group. Null stores 0 here, not null, because
            // this ID is a non-nullable int.
            get
            {
                return _printerCostGroup;
            }
            set
            {
                _printerCostGroup = value;

                if (_printerCostGroup == null)
                {
                    PrinterCostGroupID = 0;
                }
                else
                {
                    PrinterCostGroupID = _printerCostGroup.PrinterCostGroupID;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSizeCost"/> class.
        /// </summary>
        public PaperSizeCost()
        {
            // Cost starts as an empty PrintCost, so IsEqual can call Cost.IsEqual without a null
            // check. If Cost is later set to null, that call throws.
            Cost = new PrintCost();
        }

        /// <summary>
        /// Checks whether this PaperSizeCost is
        /// Equal to another PaperSizeCost instance.
        /// </summary>
        /// <param name="paperSizeCostToCompare">
        /// The PaperSizeCost used to compare.
        /// </param>
        /// <returns>
        /// True if the PaperSizeCosts are Equal,
        /// otherwise, false.
        /// </returns>
        public bool IsEqual(PaperSizeCost paperSizeCostToCompare)
        {
            // PaperSizeCostID takes no part. Cost is compared by value, and the two objects' Cost
            // fields must not be null.
            return paperSizeCostToCompare != null &&
                paperSizeCostToCompare.PaperSizeTypeID == this.PaperSizeTypeID &&
                paperSizeCostToCompare.PrinterCostGroupID == this.PrinterCostGroupID &&
                paperSizeCostToCompare.Cost.IsEqual(this.Cost);
        }

        /// <summary>
        /// Copies the values of current PaperSizeCost instance
        /// to a target instance.
        /// </summary>
        /// <param name="paperSizeCostToCopy">
        /// A paper size cost instance that represents the target.
        /// </param>
        public void CopyTo(PaperSizeCost paperSizeCostToCopy)
        {
            if (paperSizeCostToCopy == null)
            {
                throw new ArgumentNullException();
            }

            // Equals is not overridden in the shown code, so this only rejects the same instance.
            if (paperSizeCostToCopy.Equals(this))
            {
                throw new ArgumentException("Copy target cannot be equal to origin.");
            }

            // PaperSizeTypeID and PaperSizeCostID are not copied. The target keeps its own paper
            // size and database identity.
            paperSizeCostToCopy.PrinterCostGroup = this.PrinterCostGroup;

            // The Cost object is shared, not cloned, so a later change to it shows up in both
            // objects.
            paperSizeCostToCopy.Cost = this.Cost;
        }
    }
}
