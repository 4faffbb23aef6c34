namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Record ids of the Brother coded status strings (maintenance and counter blocks). The ids
    /// are the ones the MFC-8670 reader decodes; BrotherHexInfo maps the toner and life ids
    /// listed there.
    /// </summary>
    public enum BrotherHexId : byte
    {
        TotalSheetFeeder = 0x00,
        TotalMono = 0x01,
        TotalColor = 0x02,
        FaxTransmissions = 0x0D,
        DrumCount = 0x11,

        TonerBlack = 0x31,
        TonerCyan = 0x32,
        TonerMagenta = 0x33,
        TonerYellow = 0x34,
        PFkit1 = 0x35,
        PFkit2 = 0x36,
        PFkit3 = 0x37,
        DrumLife = 0x41,
        WasteTonerPack = 0x55,
        DrumUnit = 0x63,
        PFkitMP = 0x66,

        BeltLife = 0x69,
        FuserLife = 0x6A,
        PFMpLife = 0x6C,
        PF1Life = 0x6D,
        PF2Life = 0x6E,
        TonerLifeBlack = 0x6F,
        TonerLifeCyan = 0x70,
        TonerLifeMagenta = 0x71,
        TonerLifeYellow = 0x72,
        DrumCountMagenta = 0x74,
        DrumCountYellow = 0x75,
        CyanDrumLife = 0x79,
        MagentaDrumLife = 0x7A,
        YellowDrumLife = 0x7B,
        BlackDrumLife = 0x80,

        InkBlack = 0x81,
        InkCyan = 0x82,
        InkMagenta = 0x83,
        InkYellow = 0x84,
        WasteTank = 0x85,

        Ink_Cyan = 0xA2,
        Ink_Magenta = 0xA3,
        Ink_Yellow = 0xA4
    }

    /// <summary>
    /// Record ids of the Brother next-care string (pages left until each part needs care).
    /// </summary>
    public enum BrotherHexNextCareID : byte
    {
        DrumLife = 0x41,
        BeltUnit = 0x69,
        FuserUnit = 0x6A,
        LaserUnit = 0x6B,
        PFkitMP = 0x6C,
        PaperFeedingKit2 = 0x6E,
        PaperFeedingKit3 = 0x86,
        PaperFeedingKit4 = 0x87,
        BlackToner = 0x6F,
        CyanToner = 0x70,
        MagentaToner = 0x71,
        YellowToner = 0x72,
        DrumUnit0 = 0x80,
        DrumUnit1 = 0x79,
        DrumUnit2 = 0x7A,
        DrumUnit3 = 0x7B,
        DrumUnit4 = 0x7C,
        FCRoller = 0x52,
        TransferUnit = 0x58,
        WastTonerBox_BeltCleaner = 0x55,
        ScanerUnit = 0x88
    }

    /// <summary>
    /// Record ids of the Brother replace-count string (how many times each part was replaced).
    /// </summary>
    public enum BrotherHexReplaceCountID : byte
    {
        ImageCountOfDrum = 0x11,
        BlackTonerUnit = 0x31,
        CyanTonerUnit = 0x32,
        MagentaTonerUnit = 0x33,
        YellowTonerUnit = 0x34,
        PaperFeedingKit2 = 0x36,
        PaperFeedingKit3 = 0x37,
        PaperFeedingKit4 = 0x38,
        FCRoller = 0x52,
        OPCBelt = 0x53,
        FuserUnit = 0x54,
        FeedingBelt = 0x68,
        ImageCountBlack = 0x73,
        ImageCountCyan = 0x74,
        ImageCountMagenta = 0x75,
        DrumUnit0 = 0x80,
        DrumUnit1 = 0x79,
        DrumUnit2 = 0x7A,
        DrumUnit3 = 0x7B,
        DrumUnit4 = 0x7C
    }
}
