namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Unit of a supply's capacity and level (Supply.Unit), as the Printer MIB codes it
    /// (prtMarkerSuppliesSupplyUnit). The values are ints so they can be stored in Supply.Unit
    /// directly.
    /// </summary>
    public static class SupplyUnit
    {
        /// <summary>other(1): the level is kept as the device gives it.</summary>
        public const int Other = 1;

        /// <summary>tenThousandthsOfInches(3).</summary>
        public const int TenThousands = 3;

        /// <summary>micrometers(4): the unit Samsung drums (OPC) report their life in.</summary>
        public const int OPC = 4;

        /// <summary>impressions(7): supplies counted in printing cycles, with no capacity.</summary>
        public const int Cyclic = 7;

        /// <summary>tenthsOfGrams(13): the unit Samsung toners report in.</summary>
        public const int TonnerUnit = 13;

        /// <summary>items(18): supplies counted one by one.</summary>
        public const int One = 18;

        /// <summary>percent(19): capacity and level are percentages.</summary>
        public const int Percent = 19;
    }
}
