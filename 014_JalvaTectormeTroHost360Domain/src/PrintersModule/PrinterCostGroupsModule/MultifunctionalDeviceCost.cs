namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule
{
    /// <summary>
    /// Represents all the costs (prices) associated with a multifunctional device.
    /// </summary>
    public class MultifunctionalDeviceCost : PrintCost
    {
        /// <summary>
        /// Gets or sets the ScanCost of the MultifunctionalDeviceCost.
        /// </summary>
        public decimal ScanCost { get; set; }

        /// <summary>
        /// Gets or sets the SentFaxCost of the MultifunctionalDeviceCost.
        /// </summary>
        public decimal SentFaxCost { get; set; }

        /// <summary>
        /// Checks if the specified PrintCost is equal to this MultifunctionalDeviceCost instance.
        /// </summary>
        /// <param name="costToCompare">
        /// PrintCost to compare with.
        /// </param>
        /// <returns>
        /// True if all the properties of the specified PrintCost matches this instance's, false otherwise.
        /// </returns>
        public override bool IsEqual(PrintCost costToCompare)
        {
            // A plain PrintCost argument casts to null and gives false. The comparison is
            // one-directional: a plain PrintCost comparing itself against this object can still
            // return true.
            MultifunctionalDeviceCost multiCost = costToCompare as MultifunctionalDeviceCost;

            // The costs are decimal values and are compared exactly, with no tolerance.
            return multiCost != null && base.IsEqual(multiCost) && this.ScanCost == multiCost.ScanCost && this.SentFaxCost == multiCost.SentFaxCost;
        }
    }
}
