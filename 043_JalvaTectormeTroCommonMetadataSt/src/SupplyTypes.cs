/*
 * Lists supply kinds as numbered Types members. There is no parsing method here, so values come in
 * elsewhere as numbers or names.
 */
namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
  public class SupplyTypes
  {
    public enum Types
    {
      /// <summary>
      /// Values run without gaps from 0x1 to 0x26 and then from 0x64 to 0x70. Casting a number in
      /// the gap, such as 0x30, gives an undefined member. WasterToner (0x4) and WasteToner (0x24)
      /// are separate values, and so are WateInk and WasteInk.
      /// </summary>
      Other = 0x1,
      Unknown = 0x2,
      Toner = 0x3,
      WasterToner = 0x4,
      Ink = 0x5,
      InkCartridge = 0x6,
      InkRibbon = 0x7,
      WateInk = 0x8,
      OPC = 0x9,
      Developer = 0xA,
      FuserOil = 0xB,
      SolidWax = 0xC,
      RibbonWax = 0xD,
      WastWax = 0xE,
      Fuser = 0xF,
      CoronaWire = 0x10,
      FuserOilWick = 0x11,
      CleanerUnit = 0x12,
      FuserCleaningPad = 0x13,
      TransferUnit = 0x14,
      TonerCartidge = 0x15,
      FuserOiler = 0x16,
      Water = 0x17,
      WasterWater = 0x18,
      GlueWaterAdditivo = 0x19,
      WastePaper = 0x1A,
      BindingSupply = 0x1B,
      BandingSupply = 0x1C,
      StitchingWire = 0x1D,
      ShrinkWrap = 0x1E,
      PaperWrap = 0x1F,
      Staples = 0x20,
      Inserts = 0x21,
      Covers = 0x22,
      PhotoConductor = 0x23,
      WasteToner = 0x24,
      Drum = 0x25,
      WasteInk = 0x26,
      SolidInk = 0x64,
      MaintenanceKit = 0x65,
      Manual = 0x66,
      Belt = 0x67,
      PaperFeed = 0x68,
      TransferRoller = 0x69,
      Laser = 0x6A,
      ImageTransferKit = 0x6B,
      ImageFuserKit = 0x6C,
      Filter = 0x6D,
      PaperDust = 0x6E,
      StapleDust = 0x6F,
      WasteWax = 0x70,
    }
  }
}
