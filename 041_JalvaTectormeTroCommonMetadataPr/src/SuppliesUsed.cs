namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Ink or toner used by a job for each CMYK channel, all measured in SupplyUnit.
    /// </summary>
    public class SuppliesUsed
    {
        string _supplyUnit;
        double _supplyCyan;
        double _supplyMagenta;
        double _supplyYellow;
        double _supplyBlack;

        /// <summary>
        /// All amounts start at zero and the unit starts empty, meaning nothing has been recorded
        /// yet.
        /// </summary>
        public SuppliesUsed()
        {
            _supplyUnit = string.Empty;
            _supplyCyan = 0;
            _supplyMagenta = 0;
            _supplyYellow = 0;
            _supplyBlack = 0;
        }

        /// <summary>
        /// Gets or sets the supply unit.
        /// </summary>
        /// <value>The supply unit.</value>
        public string SupplyUnit
        {
            get { return _supplyUnit; }
            set { _supplyUnit = value; }
        }

        /// <summary>
        /// Gets or sets the supply cyan.
        /// </summary>
        /// <value>The supply cyan.</value>
        public double SupplyCyan
        {
            get { return _supplyCyan; }
            set { _supplyCyan = value; }
        }

        /// <summary>
        /// Gets or sets the supply magenta.
        /// </summary>
        /// <value>The supply magenta.</value>
        public double SupplyMagenta
        {
            get { return _supplyMagenta; }
            set { _supplyMagenta = value; }
        }

        /// <summary>
        /// Gets or sets the supply yellow.
        /// </summary>
        /// <value>The supply yellow.</value>
        public double SupplyYellow
        {
            get { return _supplyYellow; }
            set { _supplyYellow = value; }
        }

        /// <summary>
        /// Gets or sets the supply black.
        /// </summary>
        /// <value>The supply black.</value>
        public double SupplyBlack
        {
            get { return _supplyBlack; }
            set { _supplyBlack = value; }
        }
    }
}
