/*
 * Exports every printer device through PrinterDevice's static lookup. Import calls Save on each
 * given device in list order, without a shared transaction.
 */
using JalvaTec.tormeTro.Host.Business;
using tormeTro.Host.Application.Recovery.Interfaces;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery
{
    public class PrinterDeviceRecoveryService : IPrinterDeviceRecoveryService
    {
        public List<PrinterDevice> Export() => PrinterDevice.GetAllPrintersDevices();

        public void Import(List<PrinterDevice> printerDevices)
        {
            foreach (var printerDevice in printerDevices)
            {
                printerDevice.Save();
            }
        }
    }
}
