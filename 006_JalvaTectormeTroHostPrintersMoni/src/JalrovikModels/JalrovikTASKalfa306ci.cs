/*
 * Adapts the shared Jalrovik statistics for one model. The firmware string is built from four SNMP
 * readings. The counter list starts from the base class's counters, zeroes the Mono and Color
 * split of every invoice counter, then appends a permanence counter plus six document counters.
 * LoadCountersList depends on base.LoadCountersList having filled _printerDevice.CountersList
 * before its loop runs, and each counter added afterwards goes through Statistic.AddCounter with
 * only Total set.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// For this model the base Jalrovik counters are kept, with the invoice split cleared and
    /// document counters added.
    /// </summary>
    class JalrovikTASKalfa306ci : JalrovikStatistics
    {
        public JalrovikTASKalfa306ci(PrinterDevice printerDevice)
        {
            // The device is kept in the inherited field that every SNMP read in this class
            // targets, so it must be set before GetFirmwareVersion or LoadCountersList is called.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Retorna a versão do Firmware
        /// </summary>
        /// <returns>string com a do firmware</returns>
        public override string GetFirmwareVersion()
        {
            // Four labelled parts are joined by '¬' in the order System, Panel, Mechanism,
            // Internet_Browser, which is not the order of the OID suffixes (1, 3, 2, 6); with
            // readings A, B, C, D the result is "System:A¬Panel:B¬Mechanism:C¬Internet_Browser:D".
            return "System:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() +
                "¬" +
                "Panel:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() +
                "¬" +
                "Mechanism:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() +
                "¬" +
                "Internet_Browser:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.6", _printerDevice).ToString();
        }

        /// <summary>
        /// Obter a lista de Contadores
        /// </summary>
        public override void LoadCountersList()
        {
            // This must run first, because the loop below only sees counters this call has put
            // into CountersList; calling it later would leave the base invoice split untouched.
            base.LoadCountersList();

            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type.Equals(CounterType.invoice))
                {
                    // Only the split is cleared and Total keeps the base value, so an invoice
                    // counter of Total 500, Mono 400, Color 100 becomes Total 500, Mono 0, Color
                    // 0.
                    c.Mono = 0;
                    c.Color = 0;
                }
            }


            #region Permanência
            Counter jalrovikCounter = new Counter(CounterType.permanence);
            // The counters created from here on carry only Total; Mono and Color are left at
            // whatever the Counter constructor sets.
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);

            #region Principal
            jalrovikCounter = new Counter(CounterType.documentPrincipal);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion

            #region Página Impresas
            jalrovikCounter = new Counter(CounterType.documentPrinted);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion

            #region Copiadas
            jalrovikCounter = new Counter(CounterType.documentCopied);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion

            #region Páginas enviadas por fax digitalizadas
            jalrovikCounter = new Counter(CounterType.documentFaxScanned);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion

            #region Páginas de fax impressas
            jalrovikCounter = new Counter(CounterType.documentFaxPrinted);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion

            #region Páginas de fax copiadas
            jalrovikCounter = new Counter(CounterType.documentFaxCopied);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
            #endregion
        }
    }
}
