/*
 * Supplies the Lexmark X642e model with printer statistics. Counters come from the X644e model's
 * loader, and supplies come from the base loader with their remaining-status values then filled in
 * from an NPAP status query. The class also exposes a device statistics web page and the counter
 * labels read from it.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkX642e : LexmarkStatistics, IModelWebProvider
    {
        public LexmarkX642e(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Counter loading is handed to a new LexmarkX644e built over the same printer device.
            new LexmarkX644e(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // The base call fills SuppliesList first, so the loop below has entries to update.
            base.LoadSuppliesList();
            NpapHelper _helper = new NpapHelper(_printerDevice.IpAddressResolved);
            List<int> status = _helper.GetAllSuppliesStatus();
            // Statuses are matched to supplies by position, so status needs at least as many
            // entries as SuppliesList.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; ++i)
            {
                _printerDevice.SuppliesList[i].StatusRemain = status[i];
            }
        }

        public string Link
        {
            get { return "http://" + _printerDevice.IpAddressResolved + "/cgi-bin/dynamic/config/reports/devicestatistics.html"; }
        }

        public ModelWebCounter[] ModelWebCounters
        {
            get
            {
                return new ModelWebCounter[]
                {
                    new ModelWebCounter("Print; Printed Sheets", CounterType.Printing, true, false),
                    new ModelWebCounter("Copy; Printed Sheets", CounterType.Copying, true, false),
                    new ModelWebCounter("Copy; Scan Usage", CounterType.ScanJobs, true, false),
                    new ModelWebCounter("Network; Scan Usage", CounterType.ScanImages, true, false),
                    new ModelWebCounter("USB Direct; Scan Usage", CounterType.ScanImages, true, false),
                    new ModelWebCounter("Fax; Scan Usage", CounterType.ScanPages, true, false),                    
                    new ModelWebCounter("A4-Plain Paper; Media Sheets Printed", CounterType.PrintedSheets, true, false)
                };
            }
        }

        /// <summary>
        /// Drops the first character only when the message is longer than one character, so "X12"
        /// becomes "12" and "X" is returned unchanged.
        /// </summary>
        private string IgnoreType(string message)
        {
            if (message.Length > 1)
                message = message.Remove(0, 1);
            return message;
        }
    }
}
