/*
 * Holds the outcome of a printer lookup: the devices that were matched, and the lookup requests
 * (address, serial, MAC and SNMP data) that found no device.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class GetPrinterCommand
    {
        public string AddressName { get; set; }
        public string SerialNumber { get; set; }
        public string MacAddress { get; set; }
        public SnmpEntry SnmpInfo { get; set; }
    }

    public class GetPrintersModel
    {
        /// <summary>
        /// Both lists start empty so callers can add to them without null checks.
        /// </summary>
        public GetPrintersModel()
        {
            FoundPrinters = new List<PrinterDevice>();
            NotFoundPrinters = new List<GetPrinterCommand>();
        }

        public List<PrinterDevice> FoundPrinters { get; set; }

        public List<GetPrinterCommand> NotFoundPrinters { get; set; }
    }
}
