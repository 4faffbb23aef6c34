/*
 * Builds statistics for a colour device with duplex that reports no copier, fax or scan
 * capability. Counters and supplies start from a new EpsonDefaultEngineV2, and firmware and serial
 * number from a new EpsonDefaultEngine, each created per call. After the engine fills the supply
 * list, each supply gets a serial number read by its position, and ink cartridges have their part
 * number cleared. Counters gain one extra ScanCor counter.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonWF5190 : EpsonStatistics
    {
        public EpsonWF5190(PrinterDevice printerDevice)
        {
          _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
             new EpsonDefaultEngineV2(_printerDevice).LoadCountersList();
            Counter counter = new Counter(CounterType.ScanCor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            new EpsonDefaultEngineV2(_printerDevice).LoadSuppliesList();
            // The index starts at 1 and follows list order, so the n-th supply in SuppliesList is
            // paired with SNMP table index n.
            var indexSupply = 1;
            foreach(var supply in _printerDevice.SuppliesList)
            {
                supply.SerialNumber = GetSerialNumberSupplies(indexSupply);
                indexSupply++;
                if(supply.Type == SupplyType.InkCartridge)
                {
                    supply.PartNumber = String.Empty;
                }
            }
        }

        public override string GetFirmwareVersion()
        {
            return new EpsonDefaultEngine(_printerDevice).GetFirmwareVersion();
        }

        public override string GetSerialNumber()
        {
            return new EpsonDefaultEngine(_printerDevice).GetSerialNumber();
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// Reads the supply's serial string at the given index and returns it reversed character by
        /// character, so "A1B2" becomes "2B1A". An empty reply stays empty.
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
