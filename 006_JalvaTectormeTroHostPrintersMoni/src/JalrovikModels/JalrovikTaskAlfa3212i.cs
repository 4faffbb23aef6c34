using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// This model is monochrome: the colour flag is forced to false and the added counters book
    /// their whole total as mono.
    /// </summary>
    public class JalrovikTaskAlfa3212i : JalrovikStatistics
    {
        /// <summary>
        /// Carregar o printer
        /// </summary>
        /// <param name="printerDevice">Dados do Dipositivo</param>
        public JalrovikTaskAlfa3212i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region Methods for Copier, Fax, Color, Duplex e Scanner
        /// <summary>
        /// Configura a flag para identificar que a impressora é uma Copiadora
        /// Metodo executado CASO MIB for de sucesso
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Configura a flag para identificar que a impressora possui recurso de fax
        /// Metodo executado CASO MIB for de sucesso
        /// </summary>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// Configura a flag para identificar que a impressora possui recurso de COLOR
        /// Metodo executado CASO MIB for de sucesso
        /// </summary>
        public override void GetIsColor()
        {
            // Unlike the other flags, colour is set to false, so the device is treated as
            // monochrome.
            _printerDevice.IsColor = false;
        }

        /// <summary>
        /// Configura a flag para identificar que a impressora possui recurso de Duplex
        /// Metodo executado CASO MIB for de sucesso
        /// </summary>
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Configura a flag para identificar que a impressora possui recurso de Scan
        /// Metodo executado CASO MIB for de sucesso
        /// </summary>
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
        #endregion

        #region Methods for Parts Number
        /// <summary>
        /// Carrega a lista de suprimentos
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Carrega a base
            base.LoadSuppliesList();

            // Pega o PartNumber
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Type.Equals(SupplyType.Ink))
                {
                    // Every ink supply gets the part number from supply row 1, because a
                    // monochrome device has a single toner.
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                }
            }
        }
        #endregion

        #region LoadCountersList
        /// <summary>
        /// Obter a lista de Contadores
        /// </summary>
        public override void LoadCountersList()
        {
            // Carrega a Base
            base.LoadCountersList();

            // The list is copied with ToList so that the base's copyTotal counter can be removed
            // while iterating.
            foreach (Counter c in _printerDevice.CountersList.ToList())
            {
                if (c.Type.Equals(CounterType.copyTotal))
                {
                    _printerDevice.CountersList.Remove(c);
                }
                if (c.Type.Equals(CounterType.scanUsb))
                {
                    // For USB scans, mono is made equal to the total, which matches a device with
                    // no colour scanning.
                    c.Mono = c.Total;
                }
            }

            #region LegacyTotal
            Counter jalrovikCounter = new Counter(CounterType.legacyTotal);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
            #region Total
            // Statistic.AddCounter is called with a second total and print counter after the base
            // ones; any merging of duplicate types happens in AddCounter.
            jalrovikCounter = new Counter(CounterType.Total);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            // Mono is copied from Total because this monochrome device gives a single value; for
            // example a total of 8000 also gives 8000 mono.
            jalrovikCounter.Mono = jalrovikCounter.Total;
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
            #region Impressão
            jalrovikCounter = new Counter(CounterType.Print);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            jalrovikCounter.Mono = jalrovikCounter.Total;
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
            #region Permanência
            jalrovikCounter = new Counter(CounterType.permanence);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            jalrovikCounter.Mono = jalrovikCounter.Total;
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
        }
        #endregion
    }
}
