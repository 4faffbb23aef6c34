using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// For this model the base Jalrovik data is kept, the capability flags are fixed to true, and
    /// some counters are replaced.
    /// </summary>
    public class JalrovikTaskAlfa308ci : JalrovikStatistics
    {
        /// <summary>
        /// Carregar o printer
        /// </summary>
        /// <param name="printerDevice">Dados do Dipositivo</param>
        public JalrovikTaskAlfa308ci(PrinterDevice printerDevice)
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
            // The flag is set unconditionally and the device is never queried here, so this model
            // is always reported as a copier.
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
            _printerDevice.IsColor = true;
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

        /// <summary>
        /// Retorna a versão do Firmware
        /// </summary>
        /// <returns>string com a do firmware</returns>
        public override string GetFirmwareVersion()
        {
            // Starting from string.Empty makes the whole expression string concatenation. The
            // values are joined by "¬" in a fixed order that the trailing numbers record, and the
            // reader depends on that order, so entries must not be reordered.
            return string.Empty
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬"//1
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬"//2
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬"//3
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString() + "¬"//4
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.5", _printerDevice).ToString() + "¬"//5
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.6", _printerDevice).ToString() + "¬"//6
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.7", _printerDevice).ToString() + "¬"//7
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.8", _printerDevice).ToString() + "¬"//8
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.13", _printerDevice).ToString() + "¬"//13
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.14", _printerDevice).ToString() + "¬"//14
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.1", _printerDevice).ToString() + "¬"//15
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.2", _printerDevice).ToString() + "¬"//16
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.3", _printerDevice).ToString() + "¬"//17
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.4", _printerDevice).ToString() + "¬"//18
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.5", _printerDevice).ToString() + "¬"//19
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.6", _printerDevice).ToString() + "¬"//20
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.7", _printerDevice).ToString() + "¬"//21
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.8", _printerDevice).ToString() + "¬"//22
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.9", _printerDevice).ToString() + "¬"//23
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.10", _printerDevice).ToString() + "¬"//24
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.11", _printerDevice).ToString() + "¬"//25
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.12", _printerDevice).ToString() + "¬"//26
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.13", _printerDevice).ToString() + "¬"//27
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.14", _printerDevice).ToString() + "¬"//28
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.15", _printerDevice).ToString();//029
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
                // Only ink supplies receive a part number; other supply types keep whatever the
                // base set.
                if (s.Type.Equals(SupplyType.Ink))
                {
                    #region Obtém Cyan
                    // The colorant is compared in lower case, so "Cyan" and "CYAN" also match.
                    // Each colour reads its own row of the standard printer supplies table, rows 1
                    // to 4.
                    if (s.ColorantValue.ToLower().Equals("cyan"))
                    {
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    }
                    #endregion

                    #region Obtém Magenta
                    if (s.ColorantValue.ToLower().Equals("magenta"))
                    {
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                    }
                    #endregion

                    #region Obtém Yellow
                    if (s.ColorantValue.ToLower().Equals("yellow"))
                    {
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                    }
                    #endregion

                    #region Obtém Black
                    if (s.ColorantValue.ToLower().Equals("black"))
                    {
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                    }
                    #endregion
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

            // ToList copies the list before iterating, so that removing entries inside the loop
            // does not invalidate the enumerator.
            foreach (Counter c in _printerDevice.CountersList.ToList())
            {
                if (c.Type.Equals(CounterType.invoice))
                {
                    c.Mono = 0;
                    c.Color = 0;
                }
                // These three counters are removed from the base result so that the versions added
                // below are the only ones of each type.
                if (c.Type.Equals(CounterType.permanence) || c.Type.Equals(CounterType.copyTotal) || c.Type.Equals(CounterType.legacyTotal))
                {
                    _printerDevice.CountersList.Remove(c);
                }
            }


            #region Permanência
            // This value replaces the permanence counter removed above and is read from this
            // model's own counter.
            Counter jalrovikCounter = new Counter(CounterType.permanence);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion

            #region Copiadas
            jalrovikCounter = new Counter(CounterType.copyTotal);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion

            #region LegacyTotal
            jalrovikCounter = new Counter(CounterType.legacyTotal);
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
        }
        #endregion
    }
}
