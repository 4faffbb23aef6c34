/*
 * Reports an Epson model whose firmware, serial number and base counters come from one
 * EpsonDefaultEngine, created in the constructor and reused for each of those calls. Supplies are
 * four cartridges read by row from the base description OID prefix and the Printer MIB level
 * column. A fifth supply, a maintenance kit, is read from vendor OIDs, with its part number cut
 * out of its description. Counters from the engine have TotalScanScanner retyped to TotalScanner,
 * and a TotalCopies counter is added by summing two vendor rows.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonL6170 : EpsonStatistics
    {
        /// <summary>
        /// Shared by GetFirmwareVersion, GetSerialNumber and LoadCountersList, and bound to the
        /// device passed to the constructor.
        /// </summary>
        private EpsonDefaultEngine epsonDefaultEngine;

        public EpsonL6170(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            epsonDefaultEngine = new EpsonDefaultEngine(_printerDevice);
        }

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

        public override string GetFirmwareVersion()
        {
            return epsonDefaultEngine.GetFirmwareVersion();
        }

        public override string GetSerialNumber()
        {
            return epsonDefaultEngine.GetSerialNumber();
        }

        public override void LoadSuppliesList()
        {
            var OIDDescription = oIDDescriptionInitial;
            var OIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            for (int i = 1; i <= 4; i++)
            {
                Supply supply = new Supply(SupplyType.Cartridge);
                supply.Description = SnmpHelper.GetResponse(OIDDescription + i.ToString(), _printerDevice).ToString();
                // ColorantValue is the first word of the description; a description without a
                // space is used whole.
                int spaceIndex = supply.Description.IndexOf(' ');
                supply.ColorantValue = spaceIndex < 0 ? supply.Description : supply.Description.Remove(spaceIndex);
                // Level and StatusRemain both take the same single read.
                supply.Level = supply.StatusRemain = SnmpHelper.GetResponseInt32(OIDLevel + i.ToString(), _printerDevice);
                supply.MaxCapacity = -2;
                Statistic.AddSupply(_printerDevice, supply);
            }

            // The fifth vendor row is taken as the maintenance kit; its description is read twice,
            // once for Description and once for the part number.
            Supply maintenanceCartridge = new Supply(SupplyType.SetMaintenanceKit);
            maintenanceCartridge.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.5", _printerDevice).ToString();
            maintenanceCartridge.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.5", _printerDevice);
            maintenanceCartridge.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.5", _printerDevice);
            maintenanceCartridge.MaxCapacity = -2;
            maintenanceCartridge.ColorantValue = "NoApply";
            maintenanceCartridge.PartNumber = GetPartNumber(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.5", _printerDevice).ToString());
            Statistic.AddSupply(_printerDevice, maintenanceCartridge);
        }

        public override void LoadCountersList()
        {
            epsonDefaultEngine.LoadCountersList();            
            foreach (Counter counter in _printerDevice.CountersList.ToList())
            {
                // Any TotalCopies counter from the engine is left in place alongside the one added
                // below.
                if (counter.Type == CounterType.TotalScanScanner)
                    counter.Type = CounterType.TotalScanner;
            }

            Counter c = new Counter(CounterType.TotalCopies);
            // Rows .1 and .2 are added for both total and color; for example totals 300 and 200
            // with colors 120 and 80 give Total 500, Color 200 and Mono 300.
            int total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", this._printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", this._printerDevice);
            int color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", this._printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.2", this._printerDevice);
            c.Total = total;
            c.Color = color;
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        private string GetPartNumber(string desc)
        {
            try
            {
                // Keeps everything from the first space at or after position 15 and deletes all
                // spaces, so "Maintenance Box X123" gives "X123". A null description, one of 15
                // characters or fewer, or one with no space from position 15 on makes IndexOf or
                // Remove throw, and the result is an empty string.
                int i = desc.IndexOf(" ", 15);
                return desc.Remove(0, i).Replace(" ", "");
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
