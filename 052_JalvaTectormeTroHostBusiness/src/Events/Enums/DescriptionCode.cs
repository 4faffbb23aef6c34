/*
 * Lists printer alert description codes as fixed integers, grouped in numeric bands. Two aliases
 * reuse the values of Other and Unknown, and one negative value stands apart from every positive
 * code. From 501 up, a code's hundreds match a Unit value, so the band gives the unit: 1104
 * divided by 100 is 11, which is Unit.MarkerSupplies.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Business.Events.Enums
{
    public enum DescriptionCode
    {
        /// <summary>
        /// The only negative member, so it can never collide with any of the positive alert codes
        /// below.
        /// </summary>
        PrinterOffline = -1,

        Other = 1,
        Unknown = 2,

        /// <summary>
        /// Vendor alerts that say what they are only in their text ("other" and "unknown" codes);
        /// the monitor maps them to a code by the description (GenericsPrinterAlerts).
        /// </summary>
        GenericAlert = Other,
        /// <summary>
        /// MaintanceAlert equals Unknown (2), just as GenericAlert equals Other (1). Since the
        /// names share a value, they can't both be case labels in one switch, and turning 2 back
        /// into a name may give either one.
        /// </summary>
        MaintanceAlert = Unknown,

        /// <summary>
        /// Codes 3 to 38 are the generic Subunit codes. They stay under 100, so they fall in no
        /// unit band.
        /// </summary>
        CoverOpen = 3,
        CoverClosed = 4,
        InterlockOpen = 5,
        InterlockClosed = 6,
        ConfigurationChange = 7,
        Jam = 8,
        SubunitMissing = 9,
        SubunitLifeAlmostOver = 10,
        SubunitLifeOver = 11,
        SubunitAlmostEmpty = 12,
        SubunitEmpty = 13,
        SubunitAlmostFull = 14,
        SubunitFull = 15,
        SubunitNearLimit = 16,
        SubunitAtLimit = 17,
        SubunitOpened = 18,
        SubunitClosed = 19,
        SubunitTurnedOn = 20,
        SubunitTurnedOff = 21,
        SubunitOffline = 22,
        SubunitPowerSaver = 23,
        SubunitWarmingUp = 24,
        SubunitAdded = 25,
        SubunitRemoved = 26,
        SubunitResourceAdded = 27,
        SubunitResourceRemoved = 28,
        SubunitRecoverableFailure = 29,
        SubunitUnrecoverableFailure = 30,
        SubunitRecoverableStorageError = 31,
        SubunitUnrecoverableStorageError = 32,
        SubunitMotorFailure = 33,
        SubunitMemoryExhausted = 34,
        SubunitUnderTemperature = 35,
        SubunitOverTemperature = 36,
        SubunitTimingFailure = 37,
        SubunitThermistorFailure = 38,
        /// <summary>
        /// From here each code is the unit times 100 plus an index: DoorOpen 501 is 5 times 100
        /// plus 1, and Unit.GeneralPrinter is 5.
        /// </summary>
        DoorOpen = 501,
        DoorClosed = 502,
        PowerUp = 503,
        PowerDown = 504,
        PrinterNMSReset = 505,
        PrinterManualReset = 506,
        PrinterReadyToPrint = 507,
        InputMediaTrayMissing = 801,
        InputMediaSizeChange = 802,
        InputMediaWeightChange = 803,
        InputMediaTypeChange = 804,
        InputMediaColorChange = 805,
        InputMediaFormPartsChange = 806,
        InputMediaSupplyLow = 807,
        InputMediaSupplyEmpty = 808,
        InputMediaChangeRequest = 809,
        InputManualInputRequest = 810,
        InputTrayPositionFailure = 811,
        InputTrayElevationFailure = 812,
        InputCannotFeedSizeSelected = 813,
        OutputMediaTrayMissing = 901,
        OutputMediaTrayAlmostFull = 902,
        OutputMediaTrayFull = 903,
        OutputMailboxSelectFailure = 904,
        MarkerFuserUnderTemperature = 1001,
        MarkerFuserOverTemperature = 1002,
        MarkerFuserTimingFailure = 1003,
        MarkerFuserThermistorFailure = 1004,
        MarkerAdjustingPrintQuality = 1005,
        MarkerTonerEmpty = 1101,

        MarkerInkEmpty = 1102,

        MarkerPrintRibbonEmpty = 1103,
        MarkerTonerAlmostEmpty = 1104,
        MarkerInkAlmostEmpty = 1105,
        MarkerPrintRibbonAlmostEmpty = 1106,
        MarkerWasteTonerReceptacleAlmostFull = 1107,
        MarkerWasteInkReceptacleAlmostFull = 1108,
        MarkerWasteTonerReceptacleFull = 1109,
        MarkerWasteInkReceptacleFull = 1110,
        MarkerOpcLifeAlmostOver = 1111,
        MarkerOpcLifeOver = 1112,
        MarkerDeveloperAlmostEmpty = 1113,
        MarkerDeveloperEmpty = 1114,
        MarkerTonerCartridgeMissing = 1115,
        MediaPathMediaTrayMissing = 1301,
        MediaPathMediaTrayAlmostFull = 1302,
        MediaPathMediaTrayFull = 1303,
        MediaPathCannotDuplexMediaSelected = 1304,
        InterpreterMemoryIncrease = 1501,
        InterpreterMemoryDecrease = 1502,
        InterpreterCartridgeAdded = 1503,
        InterpreterCartridgeDeleted = 1504,
        InterpreterResourceAdded = 1505,
        InterpreterResourceDeleted = 1506,
        InterpreterResourceUnavailable = 1507,
        /// <summary>
        /// 1508 has no member, so casting 1508 to this enum gives a nameless value that
        /// Enum.IsDefined rejects.
        /// </summary>
        InterpreterComplexPageEncountered = 1509,
        /// <summary>
        /// This is the only code in band 18, which matches Unit.Alert.
        /// </summary>
        AlertRemovalOfBinaryChangeEntry = 1801,
    }
}
