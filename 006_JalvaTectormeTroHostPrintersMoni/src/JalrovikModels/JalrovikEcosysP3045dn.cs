using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Jalrovik ECOSYS P3045dn reader. It is mono and duplex only, with no fax, scan or copier, so
    /// its capability flags are fixed values rather than read from the device.
    /// </summary>
    public class JalrovikEcosysP3045dn : JalrovikStatistics
    {
        #region Methods

        public JalrovikEcosysP3045dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // If the SNMP call fails, or its result is null so that ToString throws, the firmware
            // version comes back as an empty string instead of an exception.
            try {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString();
            }
            catch { return ""; }
        }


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
            // Base counters must be present first, because the loop below changes the Equipament
            // entry in place.
            base.LoadCountersList();
            foreach (Counter count in _printerDevice.CountersList)
            {
                if (count.Type == CounterType.Equipament)
                {
                    // On a mono device the whole Equipament total is counted as mono.
                    count.Mono = count.Total;
                }
            }
            // updates the print
            Counter printsCount = new Counter(CounterType.Print);
            printsCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.3.1", _printerDevice);
            printsCount.Mono = printsCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, printsCount);

            // Add new counter from id cards
            Counter idCount = new Counter(CounterType.IdCards);
            idCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            idCount.Mono = idCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, idCount);
        }

        #endregion
    }
}
