/*
 * Adds model-specific readings on top of the JalrovikStatistics base. After the base load, toner
 * supplies get a part number read over SNMP. Two extra counters, prints and ID cards, are read and
 * passed to Statistic.AddCounter for the same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Jalrovik ECOSYS P2040dw reader. Every read goes to the device held in _printerDevice, which
    /// the constructor sets.
    /// </summary>
    public class JalrovikEcosysP2040dw : JalrovikStatistics
    {
        #region Methods

        public JalrovikEcosysP2040dw(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // The base load runs first so that SuppliesList is filled before the toner entries are
            // patched. Every toner entry gets the value of the same single OID.
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Toner)
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            Counter count = new Counter(CounterType.Print);
            count.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.12.1.1", _printerDevice);
            count.Mono = count.Total;
            Statistic.AddCounter(_printerDevice, count);

            // Only Total is set on this counter; Mono is left as the Counter constructor leaves
            // it.
            Counter count2 = new Counter(CounterType.IdCards);
            count2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);


            Statistic.AddCounter(_printerDevice, count2);
        }

        #endregion
    }
}
