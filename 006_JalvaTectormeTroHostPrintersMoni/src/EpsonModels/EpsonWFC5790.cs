/*
 * Handles an Epson multifunction model through a single EpsonDefaultEngine created in the
 * constructor. That engine serves firmware, serial number, supplies and counters for the same
 * PrinterDevice. Supplies from the engine get serial numbers chosen by colorant name. The engine's
 * cleaning and scanner counters are discarded and rebuilt from vendor SNMP rows. Capabilities are
 * fixed flags set without a query.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonWFC5790 : EpsonStatistics
    {
        /// <summary>
        /// Shared by every method, so all of them read and write the device given to the
        /// constructor.
        /// </summary>
        private EpsonDefaultEngine engine;

        public EpsonWFC5790(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            engine = new EpsonDefaultEngine(_printerDevice);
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
            return engine.GetFirmwareVersion();
        }

        public override string GetSerialNumber()
        {
            return engine.GetSerialNumber();
        }

        public override void LoadSuppliesList()
        {
            engine.LoadSuppliesList();

            // Serials map by colorant, not by list position: black, cyan, magenta and yellow
            // cartridges read rows 1 to 4. The tests are lowered substring matches and apply only
            // to InkCartridge supplies; other supplies keep the engine's serial.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Type.Equals(SupplyType.InkCartridge) && s.ColorantValue.ToLower().Contains("black"))
                {
                    s.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.9.1.1", _printerDevice).ToString();
                }
                if (s.Type.Equals(SupplyType.InkCartridge) && s.ColorantValue.ToLower().Contains("cyan"))
                {
                    s.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.9.1.2", _printerDevice).ToString();
                }
                if (s.Type.Equals(SupplyType.InkCartridge) && s.ColorantValue.ToLower().Contains("magenta"))
                {
                    s.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.9.1.3", _printerDevice).ToString();
                }
                if (s.Type.Equals(SupplyType.InkCartridge) && s.ColorantValue.ToLower().Contains("yellow"))
                {
                    s.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.9.1.4", _printerDevice).ToString();
                }
            }
        }

        public override void LoadCountersList()
        {
            engine.LoadCountersList();

            // Every cleaning counter and every scanner counter is removed; the ToList copy lets
            // the loop remove from the live list.
            foreach (Counter s in _printerDevice.CountersList.ToList())
            {
                if (s.Type.Equals(CounterType.cleaning))
                {
                    _printerDevice.CountersList.Remove(s);
                }
                if (s.Type.Equals(CounterType.Scanner))
                {
                    _printerDevice.CountersList.Remove(s);
                }
            }
            // Cleaning total and color come from two vendor values, and mono is the difference;
            // for example, 120 and 45 give 75.
            Counter c = new Counter(CounterType.cleaning)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.1", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.1", _printerDevice)
            };
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(_printerDevice, c);
            // Built in two steps: the initializer reads row 1, then row 2 is added, giving the
            // same sums as the single expressions used by the other models.
            Counter counter = new Counter(CounterType.Scanner)
            {                
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", _printerDevice)
            };
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.2", _printerDevice);
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
