namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// One consumable reported for a plotter job: a name, the unit it is measured in, and the
    /// amount used.
    /// </summary>
    public class PlotterSupply
    {
        string _plotterSupplyUnit;
        string _plotterSupplyName;
        double _plotterSupplyValue;

        /// <summary>
        /// The defaults are empty name and unit with a zero amount.
        /// </summary>
        public PlotterSupply()
        {
            _plotterSupplyUnit = string.Empty;
            _plotterSupplyName = string.Empty;
            _plotterSupplyValue = 0;
        }

        /// <summary>
        /// The values are stored as given, with no checks.
        /// </summary>
        public PlotterSupply(string unit, string name, double value)
        {
            _plotterSupplyUnit = unit;
            _plotterSupplyName = name;
            _plotterSupplyValue = value;
        }

        /// <summary>
        /// Gets or sets the supply unit.
        /// </summary>
        /// <value>The supply unit.</value>
        public string PlotterSupplyUnit
        {
            get { return _plotterSupplyUnit; }
            set { _plotterSupplyUnit = value; }
        }

        /// <summary>
        /// Gets or sets the supply name.
        /// </summary>
        /// <value>The supply name.</value>
        public string PlotterSupplyName
        {
            get { return _plotterSupplyName; }
            set { _plotterSupplyName = value; }
        }

        /// <summary>
        /// Gets or sets the supply value.
        /// </summary>
        /// <value>The supply value.</value>
        public double PlotterSupplyValue
        {
            get { return _plotterSupplyValue; }
            set { _plotterSupplyValue = value; }
        }
    }
}
