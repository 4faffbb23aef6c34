/*
 * Describes one printer model over SNMP. Fixed overrides mark it as copier, fax, color, duplex and
 * scan capable, while the other methods query the device held in _printerDevice and write the
 * results back onto it. Firmware is read as two decoded strings joined by "¬". Counter loading
 * runs two shared helpers and then adds six counters of its own through Statistic.AddCounter.
 * Supply loading lets the base class run first and then rewrites part numbers and types in
 * _printerDevice.SuppliesList, so it relies on that list already holding entries when the loops
 * start.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPPageWideColorMFPE58650 : HPStatistics
    {
        /// <summary>
        /// Only stores the device; every query in the class reads from and writes to this
        /// reference.
        /// </summary>
        public HPPageWideColorMFPE58650(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Capability flags are hard-coded for this model, not queried, so they are set even when
        /// the device gives no answer.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Each OID reply is turned into text by hexToString, and its first two characters are
        /// dropped. The two parts, from .5.0 then .6.0, are joined with "¬". Any exception returns
        /// an empty string, including Remove throwing on decoded text shorter than two characters.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                string hexFirmware1 = hexToString(
                 SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2);

                string hexFirmware2 = hexToString(
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);

                return hexFirmware1 + "¬" + hexFirmware2;


            }
            catch
            {
                return String.Empty;

            }
        }


        public override void LoadCountersList()
        {
            // The two shared helpers run first, so their counters are added before the
            // model-specific ones below.
            new HPDefaultModel(_printerDevice).LoadCountersList();

            new HPDuplexEngine(_printerDevice).LoadCountersList();

            //Counter PaidBW
            Counter paidPrintsBW = new Counter(CounterType.PaidBW);
            // Every counter in this method uses one OID pattern. The next-to-last arc picks the
            // job kind (2, 3, 10, 26, 25 or 101), and the arc before it picks the field: 13 for
            // Total, 1 for Mono and 2 for Color.
            paidPrintsBW.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.2.0", _printerDevice);
            paidPrintsBW.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.2.0", _printerDevice);
            paidPrintsBW.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.2.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, paidPrintsBW);

            //Counter PaidColor
            Counter paidPrintsColor = new Counter(CounterType.PaidColor);
            paidPrintsColor.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.3.0", _printerDevice);
            paidPrintsColor.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", _printerDevice);
            paidPrintsColor.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, paidPrintsColor);


            //Counter ScanPdf
            Counter scanJob = new Counter(CounterType.ScanPdf);
            scanJob.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.10.0", _printerDevice);
            scanJob.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.10.0", _printerDevice);
            scanJob.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.10.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanJob);

            //Counter ScanToDrive
            Counter scanToDriveJob = new Counter(CounterType.ScanToDrive);
            scanToDriveJob.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.26.0", _printerDevice);
            scanToDriveJob.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.26.0", _printerDevice);
            scanToDriveJob.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.26.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanToDriveJob);


            //Counter ScanSentToMail
            Counter scanToMailJob = new Counter(CounterType.ScanSentToMail);
            scanToMailJob.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.25.0", _printerDevice);
            scanToMailJob.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.25.0", _printerDevice);
            scanToMailJob.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.25.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanToMailJob);


            //ScanOutput
            Counter ScanOutput = new Counter(CounterType.ScanOutput);
            ScanOutput.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.101.0", _printerDevice);
            ScanOutput.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.101.0", _printerDevice);
            ScanOutput.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.101.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, ScanOutput);

        }

        public override void LoadSuppliesList()
        {
            // Runs first; the loops below only rework entries already present in
            // _printerDevice.SuppliesList.
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Ink colorants are matched case-insensitively, and each color reads a fixed OID
                // index (black 1, cyan 2, magenta 3, yellow 4) whatever the supply's own position
                // in the list. The raw reply is stored and then cut down to the text inside the
                // parentheses by GetPartNumberOnSupply.
                if (supply.Type == SupplyType.Ink &&
                    supply.ColorantValue.ToLower().Equals("black"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    supply.PartNumber = GetPartNumberOnSupply(supply);
                }

                if (supply.Type == SupplyType.Ink &&
                    supply.ColorantValue.ToLower().Equals("cyan"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                    supply.PartNumber = GetPartNumberOnSupply(supply);
                }

                if (supply.Type == SupplyType.Ink &&
                    supply.ColorantValue.ToLower().Equals("magenta"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                    supply.PartNumber = GetPartNumberOnSupply(supply);
                }

                if (supply.Type == SupplyType.Ink &&
                    supply.ColorantValue.ToLower().Equals("yellow"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                    supply.PartNumber = GetPartNumberOnSupply(supply);
                }

                // Matched on description text, not on Type. The first 22 characters of the reply
                // are dropped and the supply is retyped as WasteInk.
                if (supply.Description.ToLower().Contains("unid. coleta tinta"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString().Remove(0, 22);
                    supply.Type = SupplyType.WasteInk;
                }

                if (supply.Description.ToLower().Contains("kit aliment. documentos"))
                {
                    // After 25 characters are dropped, the part number starts two characters past
                    // the first 'H'. For a remainder "xH ABC12", IndexOf gives 1, so Substring(3)
                    // yields "ABC12". With no 'H', IndexOf returns -1 and only the first character
                    // is dropped.
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString().Remove(0, 25);
                    supply.PartNumber = supply.PartNumber.Substring(supply.PartNumber.IndexOf('H') + 2).Trim();
                    supply.Type = SupplyType.MaintenanceKit;
                }
            }

            // This second pass runs after all part numbers are set. It overrides Type for any
            // description containing either phrase, which also covers the "kit aliment" supplies
            // that the first loop already retyped.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("kit aliment") ||
                    supply.Description.ToLower().Contains("limpar cilindros do alim"))
                {
                    supply.Type = SupplyType.MaintenanceKit;
                }
            }
        }

        /// <summary>
        /// Takes the text after the first '(', turns ')' into a space and trims, so "Ink (AB12C)"
        /// gives "AB12C". With no '(', IndexOf is -1, so the whole string is kept apart from the
        /// ')' replacement.
        /// </summary>
        private string GetPartNumberOnSupply(Supply supply)
        {
            return supply.PartNumber.Substring(supply.PartNumber.IndexOf('(') + 1).Replace(')', ' ').Trim();

        }
    }
}
