/*
 * Names printer units as fixed integers. Values 5 to 18 set the hundreds band of DescriptionCode
 * from 501 up; for example, Input (8) owns codes 801 to 813. Value 2 has no member.
 */
namespace JalvaTec.tormeTro.Host.Business.Events.Enums
{
    //unidade indicada em GroupInfo
    public enum Unit
    {
        
        Other                       = 1,
        HostResourcesMIBStorageTable = 3,
        HostResourcesMIBDeviceTable = 4,
        GeneralPrinter              = 5,
        Cover                  = 6,
        Localization                = 7,
        Input                       = 8,
        Output                      = 9,
        Marker                      = 10,
        MarkerSupplies              = 11,
        MarkerColorant              = 12,
        MediaPath                   = 13,
        Channel                     = 14,
        Interpreter                 = 15,
        ConsoleDisplayBuffer        = 16,
        ConsoleLights               = 17,
        Alert                       = 18,
        /// <summary>
        /// The Fin units jump to 30 to 33, leaving 19 to 29 unnamed, and no DescriptionCode band
        /// uses them.
        /// </summary>
        FinDevice                   = 30,
        FinSupply                   = 31,
        FinSupplyMediaInput         = 32,
        FinAttribute                = 33,
    }
}
