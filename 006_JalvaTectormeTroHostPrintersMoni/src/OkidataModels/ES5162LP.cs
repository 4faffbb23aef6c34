/*
 * Handles a mono multifunction model. Capability flags are fixed constants instead of device
 * queries. Firmware versions are gathered from four SNMP values into one separated string.
 * Counters start from the base Okidata set, which is then adjusted and extended with
 * model-specific copy, fax, scan and ID card counters. Every SNMP read and AddCounter call targets
 * the device passed to the constructor.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class ES5162LP : OkidataStatistics
    {
        public ES5162LP(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Capabilities are hard-coded for this model, so these overrides never contact the device.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// Joins four SNMP responses in a fixed order, separated by '¬' and with no trailing
        /// separator. A consumer splitting on '¬' therefore gets exactly four fields, in the order
        /// of the calls below.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string version = string.Empty;

            version += SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.56.0", this._printerDevice).ToString() + "¬"; // Versão do Firmware do motor
            version += SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.2.1.1.10.0", this._printerDevice).ToString() + "¬"; // Versão do sistema principal
            version += SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.1.3160.0", this._printerDevice).ToString() + "¬"; // Versão do Firmware de fax
            version += SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.1.3170.0", this._printerDevice).ToString(); // Versão do Firmware do scanner

            return version;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            // The base counters must be loaded first, because the loop below edits the entries
            // that call has just added.
            base.LoadCountersList();

            // The loop iterates over a ToList copy, so removing entries from CountersList inside
            // it does not break enumeration. Colour copier counters are dropped, and mono copier
            // pages are renamed to the plain COPIER_PAGES type, which fits IsColor being false.
            foreach (Counter obj in _printerDevice.CountersList.ToList())
            {
                if (obj.Type.Equals(CounterType.COPIER_PAGES_COLOR))
                {
                    this._printerDevice.CountersList.Remove(obj);
                }
                if (obj.Type.Equals(CounterType.COPIER_PAGES_MONO))
                {
                    obj.Type = CounterType.COPIER_PAGES;
                }
            }

            // Total and Mono are read from different columns, 8 and 7, and Color is fixed at 0.
            Counter objCounter = new Counter(CounterType.ALL_SHEETS_PRINTED)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.8.1", this._printerDevice),
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", this._printerDevice),
                Color = 0
            };
            Statistic.AddCounter(this._printerDevice, objCounter);

            // Each remaining counter carries only a Total, read from consecutive columns 25 to 31
            // of the same vendor table.
            objCounter = new Counter(CounterType.Copier_Total)
            {Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.25.1", this._printerDevice)
            };
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.COPIER_COLOR)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.26.1", this._printerDevice)
            };
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.COPIER_PAGES_DUPLEX)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.27.1", this._printerDevice)
            };
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.Fax)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.28.1", this._printerDevice)
            };
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.SCAN)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.29.1", this._printerDevice)
            };
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.SCAN_SENT)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.30.1", this._printerDevice)
            };
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.IDCARD)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.31.1", this._printerDevice)
            };
            Statistic.AddCounter(this._printerDevice, objCounter);
        }
    }
}
