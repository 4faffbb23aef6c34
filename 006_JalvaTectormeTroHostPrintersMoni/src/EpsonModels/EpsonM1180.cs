/*
 * Supplies the model-specific statistics for one printer device: fixed capability flags, counters,
 * supplies and a serial number, all read from or written onto the PrinterDevice passed to the
 * constructor. Counters start from the EpsonDefaultEngineV2 list and then gain one more counter
 * read from OIDGeneral. Supplies are two entries built from individual SNMP queries. The serial
 * number uses the base class lookup first and makes an SNMP query only when that gives nothing.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonM1180 : EpsonStatistics
    {
        public EpsonM1180(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Capability flags are constants for this model, so nothing is queried from the device.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void LoadCountersList()
        {
            // The V2 engine fills the device's counter list first, so the counter added below
            // comes after its entries.
            EpsonDefaultEngineV2 defaultEngineV2 = new EpsonDefaultEngineV2(_printerDevice);
            defaultEngineV2.LoadCountersList();

            Counter counter = new Counter(CounterType.Unknown);

            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            // The model is treated as monochrome, so the whole total is copied into Mono.
            counter.Mono = counter.Total;

            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {

            // The first entry is typed WasteInk with MaxCapacity fixed at -2, and its part number
            // is cut out of the description afterwards.
            Supply supplyToner = new Supply(SupplyType.WasteInk)
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.2", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.2", _printerDevice),
                ColorantValue = "NoApply",
                MaxCapacity = -2
            };

            // Level reuses the StatusRemain value rather than making a separate query.
            supplyToner.Level = supplyToner.StatusRemain;
            supplyToner.PartNumber = GetPartnumberFromDescription(supplyToner.Description);
            Statistic.AddSupply(_printerDevice, supplyToner);

            // The second entry reads its description, remaining value and capacity from index 1 of
            // one SNMP table and keeps the capacity as read.
            Supply supplyKitMaintenance = new Supply(SupplyType.BlackToner)
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice),
                ColorantValue = "Black",
                MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice)
            };

            supplyKitMaintenance.Level = supplyKitMaintenance.StatusRemain;
            Statistic.AddSupply(_printerDevice, supplyKitMaintenance);
        }

        /// <summary>
        /// Takes the text after the last space as the part number, so "Kit ABC 123" gives "123".
        /// With no space, LastIndexOf returns -1 and Remove throws, and the catch then returns an
        /// empty string. A null description also ends up in the catch.
        /// </summary>
        private string GetPartnumberFromDescription(string description)
        {
            try
            {
                int indexPN = description.LastIndexOf(" "); // it is assumed that the partnumber string live the last inside grouping
                // TrimStart and TrimEnd with an empty array strip whitespace, which drops the
                // space that Remove leaves at the front.
                return description.Remove(0, indexPN).TrimStart(Array.Empty<char>()).TrimEnd(Array.Empty<char>());
            }
            catch
            {
                return string.Empty;
            }
        }

        public override string GetSerialNumber()
        {
            string result = base.GetSerialNumber();

            // A null or empty base result falls back to a second SNMP query, and a value from the
            // base class is returned unchanged.
            if (string.IsNullOrEmpty(result))
            {
                result = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            }

            return result;
        }
    }
}
