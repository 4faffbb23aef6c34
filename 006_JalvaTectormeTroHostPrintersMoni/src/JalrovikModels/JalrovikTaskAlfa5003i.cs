/*
 * Describes a second printer model over SNMP: fixed capability flags with colour off, a firmware
 * string joined from fifteen vendor readings, and supplies and counters that start from the base
 * class results and are then adjusted. As in the other model, every method works on the device
 * stored by the constructor. LoadCountersList calls the base version first, so its removals and
 * Mono changes act on what the base produced, and its own counters are added after that.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikTaskAlfa5003i : JalrovikStatistics
    {
        public JalrovikTaskAlfa5003i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Joins readings .1 to .15 in order, with "¬" between them and none at the end, so the
        /// result always has 14 separators. For example, parts A to O give "A¬B¬…¬O", and an empty
        /// reading still keeps its slot between separators.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            var oid = ".1.3.6.1.4.1.1347.42.5.11.1.3.";
            var firmwareVersion = "";
            for (var i = 1; i <= 15; i++)
            {
                firmwareVersion += SnmpHelper.GetResponse(oid + i.ToString(), _printerDevice);

                if (i != 15)
                {
                    firmwareVersion += "¬";
                }
            }

            return firmwareVersion;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// Unlike the other four flags, colour is fixed to false for this model.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Type.Equals(SupplyType.DeveloperUnit))
                {
                    // Every developer-unit supply gets the same part number, read from entry 1.1
                    // of the standard Printer MIB supplies table whatever its own position in the
                    // list.
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // Iterates over a copy, because removing items from the collection being enumerated
            // would break the enumeration.
            var toremove = _printerDevice.CountersList.ToList();
            foreach (var counter in toremove)
            {
                if (counter.Type.Equals(CounterType.Color_Blank_Per_Cent))
                {
                    _printerDevice.CountersList.Remove(counter);
                }

                // Back_M and Cover_M take their Mono from Total, replacing whatever Mono the base
                // class set.
                if (counter.Type.Equals(CounterType.Back_M) || counter.Type.Equals(CounterType.Cover_M))
                {
                    counter.Mono = counter.Total;
                }
            }

            // The four counters added here each read a single vendor value. Print, Copy and
            // TotalMachineFoot also copy Total into Mono, while the fax counter sets Total only.
            var printerTime = new Counter(CounterType.Total_Fax)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, printerTime);

            var totalCopy = new Counter(CounterType.Print)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice)
            };
            totalCopy.Mono = totalCopy.Total;
            Statistic.AddCounter(_printerDevice, totalCopy);

            var totalPrint = new Counter(CounterType.Copy)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice)
            };
            totalPrint.Mono = totalPrint.Total;
            Statistic.AddCounter(_printerDevice, totalPrint);

            var totalMachinePagesPrinted = new Counter(CounterType.TotalMachineFoot)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice)
            };
            totalMachinePagesPrinted.Mono = totalMachinePagesPrinted.Total;
            Statistic.AddCounter(_printerDevice, totalMachinePagesPrinted);
        }
    }
}
