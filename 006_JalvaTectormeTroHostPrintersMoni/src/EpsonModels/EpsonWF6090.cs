/*
 * Delegates firmware, serial number, supplies and counters to a single EpsonDefaultEngineV2
 * created in the constructor for the same device, then adjusts the results. Each supply in the
 * filled list gets a serial number read by its position and has leading whitespace removed from
 * its part number. Counters gain one ScanCor counter. Capability flags are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonWF6090 : EpsonStatistics
    {
        private EpsonDefaultEngineV2 engineV2;
        public EpsonWF6090(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            engineV2 = new EpsonDefaultEngineV2(_printerDevice);
        }

		public override string GetFirmwareVersion()
		{
            return engineV2.GetFirmwareVersion();
		}

		public override string GetSerialNumber()
		{
            return engineV2.GetSerialNumber();
		}

		public override void LoadSuppliesList()
        {
            engineV2.LoadSuppliesList();
            var indexSupply = 1;

            foreach (var supply in _printerDevice.SuppliesList)
            {
                supply.SerialNumber = GetSerialNumberSupplies(indexSupply);
                indexSupply++;
                // TrimStart with an empty array removes only leading whitespace. A null PartNumber
                // would throw here.
                supply.PartNumber = supply.PartNumber.TrimStart(Array.Empty<char>());
            }
        }

        public override void LoadCountersList()
        {
             // The engine runs first, so the ScanCor counter is appended after the engine's
             // counters.
             engineV2.LoadCountersList();
            Counter counter = new Counter(CounterType.ScanCor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Returns the SNMP string at index n with its characters in reverse order, so "XY9" gives
        /// "9YX".
        /// </summary>
        private string GetSerialNumberSupplies(int index)
        {
            String result = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.9.1." + index.ToString(), _printerDevice).ToString();
            var caracters = result.ToCharArray();
            result = "";
            for (int i = caracters.Length - 1; i >= 0; i--)
            {
                result = result + caracters[i].ToString();

            }
            return result;
        }
    }
}
