namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule
{
    /// <summary>
    /// Represents a set of prices (prices for each page, for example) associated with a print job.
    /// The prices are *always* in cents of the configured currency.
    /// </summary>
    public class PrintCost
    {
        /// <summary>
        /// Gets or sets the SimplexMonoCost.
        /// </summary>
        public decimal SimplexMonoCost { get; set; }

        /// <summary>
        /// Gets or sets the SimplexColorCost.
        /// </summary>
        public decimal SimplexColorCost { get; set; }

        /// <summary>
        /// Gets or sets the DuplexMonoCost.
        /// </summary>
        public decimal DuplexMonoCost { get; set; }

        /// <summary>
        /// Gets or sets the DuplexColorCost.
        /// </summary>
        public decimal DuplexColorCost { get; set; }

        /// <summary>
        /// Checks if the specified PrintCost is equal to this PrintCost instance.
        /// </summary>
        /// <param name="costToCompare">
        /// PrintCost to compare with.
        /// </param>
        /// <returns>
        /// True if all the properties of the specified PrintCost matches this instance's, false otherwise.
        /// </returns>
        public virtual bool IsEqual(PrintCost costToCompare)
        {
            // All four prices must match exactly. The values are in cents, so for example 5 and
            // 5.0 are equal decimals.
            return costToCompare != null
                && this.SimplexMonoCost == costToCompare.SimplexMonoCost
                && this.SimplexColorCost == costToCompare.SimplexColorCost
                && this.DuplexMonoCost == costToCompare.DuplexMonoCost
                && this.DuplexColorCost == costToCompare.DuplexColorCost;
        }
    }
}
