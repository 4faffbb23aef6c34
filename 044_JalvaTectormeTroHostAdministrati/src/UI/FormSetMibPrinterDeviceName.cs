using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// Asks for the device name written to the printer's MIB.
    /// </summary>
    public class FormSetMibPrinterDeviceName : FormSetMibValue
    {
        public FormSetMibPrinterDeviceName(string mibPrinterDeviceName)
            : base(ResourceHelper.GetString("PrinterDeviceName"), mibPrinterDeviceName)
        {
            Name = "FormSetMibPrinterDeviceName";
        }

        public string MibPrinterDeviceName
        {
            get { return SetMibValue; }
        }
    }
}
