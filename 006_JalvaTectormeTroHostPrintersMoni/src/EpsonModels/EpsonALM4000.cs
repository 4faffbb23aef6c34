/*
 * Epson model statistics that use the base class only for supplies. Firmware is cut out of the
 * IF-MIB interface description, and the serial comes from EpsonDefaultEngine. Counters are read
 * directly from OIDGeneral and three vendor OIDs into four counters of different types. After the
 * base supplies load, every entry gets MaxCapacity -2 and is retyped by keywords in its
 * description.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonALM4000 : EpsonStatistics
    {
        public EpsonALM4000(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override string GetFirmwareVersion()
        {
            var firmware = SnmpHelper.GetResponse(".1.3.6.1.2.1.2.2.1.2.1", _printerDevice).ToString();
            // Lower-cases the text and removes the model name, then splits at the first "firm".
            // Example: "abc net 1.0 firmware 2.0" with model "ABC" gives "net 1.0¬firmware 2.0".
            // If "firm" is absent, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            firmware = firmware.ToLower().Replace(_printerDevice.Model.ToLower(), "");

            int indexOfFirm = firmware.IndexOf("firm");

            var ver1 = firmware.Substring(0, indexOfFirm).Trim();
            var ver2 = firmware.Substring(indexOfFirm, firmware.Length - indexOfFirm);

            return ver1 + "¬" + ver2;
        }

        public override string GetSerialNumber()
        {
            return new EpsonDefaultEngine(_printerDevice).GetSerialNumber();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                s.MaxCapacity = -2;

                // The maintenance test runs after the fuser test, so a description matching both
                // ends up as MaintenanceKit.
                if (s.Description.ToLower().Contains("fuser") || s.Description.ToLower().Contains("fusor"))
                {
                    s.Type = SupplyType.FuserKit;
                }

                if (s.Description.ToLower().Contains("maintenance") || s.Description.ToLower().Contains("manute"))
                {
                    s.Type = SupplyType.MaintenanceKit;
                }
            }
        }

        /// <summary>
        /// Does not call the base implementation, so these four counters are all the method adds.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counterTotal = new Counter(CounterType.ImpCounter);
            counterTotal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, counterTotal);

            // Typed TotalCounter despite the variable name, with Mono copied from Total.
            Counter RecentPageCounter = new Counter(CounterType.TotalCounter);
            RecentPageCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.5.1.1", _printerDevice);
            RecentPageCounter.Mono = RecentPageCounter.Total;

            Statistic.AddCounter(_printerDevice, RecentPageCounter);

            Counter counterPageLifeCounter = new Counter(CounterType.LifeCounter);
            counterPageLifeCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.3", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterPageLifeCounter);

            Counter counterLifeCounter = new Counter(CounterType.roll_cutter);
            counterLifeCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.1", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterLifeCounter);
        }
    }
}
