namespace JalvaTec.tormeTro.Host.Business.Supplies
{
    /// <summary>
    /// Values 1 to 38 and 100 to 112 form two separate blocks; any range check has to cover both.
    /// </summary>
    public enum SupplyType
    {
        Other = 1,
        Unknown = 2,
        Toner = 3,
        WasterToner = 4,
        Ink = 5,

        InkCartridge = 6,

        InkRibbon = 7,
        WateInk = 8,
        OPC = 9,
        Developer = 10,
        FuserOil = 11,
        SolidWax = 12,
        RibbonWax = 13,
        WastWax = 14,
        Fuser = 15,
        CoronaWire = 16,
        FuserOilWick = 17,
        CleanerUnit = 18,
        FuserCleaningPad = 19,
        TransferUnit = 20,
        TonerCartidge = 21,
        FuserOiler = 22,
        Water = 23,
        WasterWater = 24,
        GlueWaterAdditivo = 25,
        WastePaper = 26,
        BindingSupply = 27,
        BandingSupply = 28,
        StitchingWire = 29,
        ShrinkWrap = 30,
        PaperWrap = 31,
        Staples = 32,
        Inserts = 33,
        Covers = 34,
        PhotoConductor = 35,
        /// <summary>
        /// WasteToner at 36 is a separate member from WasterToner at 4, so a code of 4 or 36 parses
        /// to a different name.
        /// </summary>
        WasteToner = 36,
        Drum = 37,
        /// <summary>
        /// WasteInk at 38 is separate from WateInk at 8.
        /// </summary>
        WasteInk = 38,
        SolidInk = 100,
        MaintenanceKit = 101,
        Manual = 102,
        Belt = 103,
        PaperFeed = 104,
        TransferRoller = 105,
        Laser = 106,
        ImageTransferKit = 107,
        ImageFuserKit = 108,
        Filter = 109,
        PaperDust = 110,
        StapleDust = 111,
        /// <summary>
        /// WasteWax at 112 is separate from WastWax at 14; each value stays tied to its own member.
        /// </summary>
        WasteWax = 112,
    }
}
