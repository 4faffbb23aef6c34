/*
 * Builds a legacy PrinterQueue from a 360 shared name and the printer linked to it. A USB printer
 * becomes queue type 1 and every other printer becomes type 4. The shared name fills both Name and
 * ShareName, and Removed is always false.
 */
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.PrinterQueuesModule
{
    public static class PrinterSharedNameExtensions
    {
        #region Private Const

        private const int LOCAL_PRINTER_TYPE_VALUE = 1;
        private const int NETWORK_PRINTER_TYPE_VALUE = 4;

        #endregion

        #region Public Static Members

        public static PrinterQueue AsLegacyPrinterQueue( this PrinterSharedName printerSharedNameToParse)
        {
            // The linked Printer must be non-null, because it is read for the device, the port and
            // the USB flag.
            return new PrinterQueue
                {
                    PrinterDevice = printerSharedNameToParse.Printer.AsLegacyPrinterDevice(),

                    TypeID = (printerSharedNameToParse.Printer.IsUsb ? LOCAL_PRINTER_TYPE_VALUE : NETWORK_PRINTER_TYPE_VALUE),
                    Name = printerSharedNameToParse.SharedName,
                    ShareName = printerSharedNameToParse.SharedName,
                    Port = printerSharedNameToParse.Printer.AddressPort,
                    Removed = false
                };
        }

        #endregion
    }
}
