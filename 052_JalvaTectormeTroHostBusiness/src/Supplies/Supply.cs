namespace JalvaTec.tormeTro.Host.Business.Supplies
{
    /// <summary>
    /// One supply as read from a device (a row of the Printer-MIB supplies table, or the model's own
    /// source). Level and MaxCapacity follow the MIB: -1 other, -2 unknown, -3 some remaining.
    /// StatusRemain is the percentage kept in SuppliesHistorics.
    /// </summary>
    public class Supply
    {
        public Supply()
        {
            Description = string.Empty;
            PartNumber = string.Empty;
            SerialNumber = string.Empty;
            ColorantValue = string.Empty;
            ClientControlID = string.Empty;
        }

        public Supply(SupplyType type)
            : this()
        {
            Type = type;
        }

        public SupplyType Type { get; set; }

        public string Description { get; set; }

        public string PartNumber { get; set; }

        public string SerialNumber { get; set; }

        public int MaxCapacity { get; set; }

        public int Level { get; set; }

        public int StatusRemain { get; set; }

        /// <summary>
        /// Printer-MIB supply unit (19 is percent).
        /// </summary>
        public int Unit { get; set; }

        public int ColorantIndex { get; set; }

        public string ColorantValue { get; set; }

        public string ClientControlID { get; set; }

        /// <summary>
        /// Sets StatusRemain from Level and MaxCapacity (see the overload) and returns it.
        /// </summary>
        public int CalcStatusSupply()
        {
            return CalcStatusSupply(MaxCapacity, Level, true);
        }

        /// <summary>
        /// Sets StatusRemain to the percentage left and returns it. isLevelRemaining tells whether
        /// level counts what is left (37 of 80 gives 46, truncated) or what was used (37 of 80
        /// gives 54). When either is not a real quantity (maxCapacity not above 0, or a negative
        /// level code), the level is kept as the status.
        /// </summary>
        public int CalcStatusSupply(int maxCapacity, int level, bool isLevelRemaining)
        {
            if (maxCapacity > 0 && level >= 0)
            {
                int percent = (level * 100) / maxCapacity;
                StatusRemain = isLevelRemaining ? percent : 100 - percent;
            }
            else
            {
                StatusRemain = level;
            }

            return StatusRemain;
        }
    }
}
