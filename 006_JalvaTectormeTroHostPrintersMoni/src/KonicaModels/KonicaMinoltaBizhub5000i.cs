/*
 * Reads this model's firmware, counters and supplies over SNMP, overriding KonicaStatistics on
 * _printerDevice. Firmware is two "name value" pairs joined by '¬', with no fallback if a query
 * throws. Counters are built directly from SNMP values instead of through KonicaDefaultEngine.
 * Supplies take the base list and then overwrite StatusRemain for marker and black ink entries.
 * The class has no access modifier, so it is internal to its assembly.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    class KonicaMinoltaBizhub5000i : KonicaStatistics
    {
        public KonicaMinoltaBizhub5000i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;            
        }

        public override string GetFirmwareVersion()
        {
            // Each entry pairs the value under .2.N with the one under .3.N, for N = 1 and 2,
            // separated by a space.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.1", _printerDevice).ToString() + " " + 
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.1", _printerDevice).ToString() + "¬" +
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.2", _printerDevice).ToString() + " " +
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.2", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            // Variable names do not match the counter types; the type passed to each Counter
            // decides how it is recorded. This first one reads the inherited OIDGeneral.
            Counter counterAspnmCopyMono = new Counter(CounterType.PageCountForImageArea) { Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice) };
            Statistic.AddCounter(_printerDevice, counterAspnmCopyMono);

            Counter counterAspnmCopyFullColor = new Counter(CounterType.CountersTotalMonochrome) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice) }; counterAspnmCopyFullColor.Mono = counterAspnmCopyFullColor.Total;
            Statistic.AddCounter(_printerDevice, counterAspnmCopyFullColor);

            Counter counterAspnmCopyTwoColor = new Counter(CounterType.DoubleSidedImagesPrinted) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice) }; counterAspnmCopyTwoColor.Mono = counterAspnmCopyTwoColor.Total;
            Statistic.AddCounter(_printerDevice, counterAspnmCopyTwoColor);

            // Total is the sum of two SNMP values, e.g. 120 + 30 = 150, and Mono repeats it.
            Counter counterAspnmPrint = new Counter(CounterType.InchImagesPrinted) {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice)
            };

            counterAspnmPrint.Mono = counterAspnmPrint.Total;
            Statistic.AddCounter(_printerDevice, counterAspnmPrint);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supplyData in _printerDevice.SuppliesList)
            {
                if (supplyData.Type == SupplyType.MarkerStdSupplyUnit)
                {
                    // The value is queried once per matching supply, so every marker supply gets
                    // the same StatusRemain, and likewise every black ink cartridge.
                    supplyData.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.4.4.1.3.1", _printerDevice);
                }

                if (supplyData.Type == SupplyType.BlackInkCartridge)
                {
                    supplyData.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.4.4.1.3.2", _printerDevice);
                    // Lower-case "black" here, while other models in this folder set "Black".
                    supplyData.ColorantValue = "black";
                }
            }
        }
    }
}
