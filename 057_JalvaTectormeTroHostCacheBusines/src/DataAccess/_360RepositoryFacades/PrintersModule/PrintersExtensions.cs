/*
 * Maps domain printers into the cache layer's PrinterDevice records, one at a time or as a list.
 * Most fields copy across directly. The cost group is converted by its own extension, the color
 * setting becomes its integer value, and the accounting flag is inverted into Disabled.
 * Consolidated printers also carry their main printer, converted by the same method.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.PrinterCostGroupsModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule
{
    public static class PrintersExtensions
    {
        public static PrinterDevice AsLegacyPrinterDevice(this Printer printerToParse)
        {
            var printerDevice = new PrinterDevice
            {
                PrinterDeviceID = printerToParse.PrimaryKeyDC,
                Name = printerToParse.PrinterName,
                SerialNumber = printerToParse.SerialNumber,
                MacAddress = printerToParse.MacAddress,
                AddressName = printerToParse.AddressName,
                AddressPort = printerToParse.AddressPort,
                PrinterDeviceGroup = printerToParse.CostGroup?.AsLegacyPrinterDeviceGroup(),
                ForceColor = (int)printerToParse.ForceColorConfiguration,
                IsUSBPort = printerToParse.IsUsb,
                Disabled = !printerToParse.AccountingEnabled,
                IsConsolidated = printerToParse is ConsolidatedPrinter
            };
            if (printerDevice.IsConsolidated) 
            {
                // The list holds only the main printer, converted by a recursive call. If that
                // main printer were itself consolidated, its own main printer would be nested one
                // level further down.
                printerDevice.ConsolidatedPrintersDevicesList = new List<PrinterDevice> { AsLegacyPrinterDevice((printerToParse as ConsolidatedPrinter).MainPrinter) };
            }

            return printerDevice;
        }

        /// <summary>
        /// Builds a new list in the same order as the input and converts each printer with
        /// AsLegacyPrinterDevice. An empty input gives an empty list.
        /// </summary>
        public static List<PrinterDevice> AsLegacyPrinterDevices(this IEnumerable<Printer> printersToParse)
        {
            var printers = new List<PrinterDevice>();
            foreach (var printer in printersToParse)
            {
                printers.Add(printer.AsLegacyPrinterDevice());
            }

            return printers;
        }
    }
}
