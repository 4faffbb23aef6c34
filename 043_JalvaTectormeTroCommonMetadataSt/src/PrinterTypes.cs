/*
 * Turns printer-type text into a Types value. Its members are distinct powers of two.
 */
using System;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
  public class PrinterTypes
  {
    public enum Types
    {
      Local = 1,
      Shared = 2,
      Network = 4,
      SNMP = 8,
      Multifunctional = 16,
    }

    public static Types GetPrinterType(string printerTypeValue)
    {
      switch (printerTypeValue.ToLower())
      {
        case "local":
          return Types.Local;
        case "network":
          return Types.Network;
        case "shared":
          return Types.Shared;
        case "snmp":
          return Types.SNMP;
        case "multifunctional":
          return Types.Multifunctional;
        // Any unrecognized text, such as "usb", yields Network. A null value throws at ToLower.
        default:
          return Types.Network;
      }
    }
  }
}
