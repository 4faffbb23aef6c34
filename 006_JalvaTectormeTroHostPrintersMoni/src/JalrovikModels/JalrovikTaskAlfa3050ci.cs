/*
 * Builds this model's counter list entirely from SNMP reads without calling the base
 * LoadCountersList, so only counters added here appear. The invoice, Total, Print and Copy
 * counters come first; Total, Print and Copy each take one mono reading and add two colour
 * readings, and Total falls back to a single reading when that sum is zero. The accounted and read
 * counters take one value each. The ten scan counters are added only when one probe reading parses
 * as an integer, and supplies are left entirely to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Counters for this model are read directly from Jalrovik's private SNMP tree; supplies fall
    /// back to the shared Jalrovik logic.
    /// </summary>
    public class JalrovikTaskAlfa3050ci : JalrovikStatistics
    {
        /// <summary>
        /// Carregar o printer
        /// </summary>
        /// <param name="printerDevice">Dados do Dipositivo</param>
        public JalrovikTaskAlfa3050ci(PrinterDevice printerDevice)
        {
            // The inherited device field must be set before any load call, since every read below
            // passes it to SnmpHelper.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Obter a lista de Contadores
        /// </summary>
        public override void LoadCountersList()
        {
            #region Todas as Páginas
            // OIDGeneral is not declared in this class; only Total is filled, so the invoice Mono
            // and Color stay as constructed.
            Counter _c = new Counter(CounterType.invoice);
            _c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, _c);
            #endregion
            #region Todas
            Counter jalrovikCounter = new Counter(CounterType.Total);
            // Preto
            jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            // Colorido RGB color impressora colorida
            jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            // CMYK color impressora colorida
            jalrovikCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);
            // Total is derived rather than read: Mono 1200 with colour readings 300 and 50 gives
            // Color 350 and Total 1550.
            jalrovikCounter.Total = jalrovikCounter.Mono + jalrovikCounter.Color;
            // A zero sum switches to a single reading and books all of it as Mono; for example,
            // three readings of 0 and a fallback of 800 give Total 800, Mono 800, Color 0.
            if (jalrovikCounter.Total == 0)
            {
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.18.4.1.2.1.1", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total;
            }
            // The counter is added after the fallback, so the stored counter already holds the
            // final Total and Mono.
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
            #region Impressão
            // Print follows the same mono-plus-two-colour pattern as Total but has no fallback, so
            // an all-zero read stays at zero.
            jalrovikCounter = new Counter(CounterType.Print);
            // Preto
            jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            // Colorido RGB color impressora colorida
            jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            // CMYK color impressora colorida
            jalrovikCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            jalrovikCounter.Total = jalrovikCounter.Mono + jalrovikCounter.Color;
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
            #region Cópia
            // Todas as cópias
            jalrovikCounter = new Counter(CounterType.Copy);
            // Preto
            jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
            // Colorido RGB color impressora colorida
            jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
            // CMYK color impressora colorida
            jalrovikCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);
            // As with Print, Total is the sum of the three readings, and a zero result is kept as
            // it is.
            jalrovikCounter.Total = jalrovikCounter.Mono + jalrovikCounter.Color;
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
            #region Pagos
            // Página contabilizadas
            jalrovikCounter = new Counter(CounterType.accounted);
            // The accounted counter, like the read counter below, sets only Total and leaves Mono
            // and Color as constructed.
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
            #region Leituras
            jalrovikCounter = new Counter(CounterType.read);
            // This is the last counter added unconditionally; everything after it depends on the
            // probe below.
            jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, jalrovikCounter);
            #endregion
            #region Escaneamento
            #region Todos
            // Página Lluminated
            // Página por e-mail
            // Página Digitalizadas
            // y Página por caixa postal
            int val = 0;
            // This check gates every scan counter: when the reading does not parse as an int, none
            // of the ten scan counters below is added, and only the seven counters above reach the
            // list.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11".ToString(), _printerDevice).ToString(), out val))
            {
                jalrovikCounter = new Counter(CounterType.ScanAll);
                // Each scan counter reads three OIDs that differ only in their final parts:
                // ...6.1.n gives Total, ...7.1.n gives Mono and ...8.1.n gives Color, with n = 1
                // here and stepping up by one per counter through scanOnline at n = 10.
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total;
                // Mono ends as this reading, and Total is not recomputed from Mono and Color, so
                // the three values are stored exactly as the device reports them.
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
                #region Página de arquivos
                // Here n = 2; from this block on, the pattern repeats ScanAll with only n and the
                // counter type changing.
                jalrovikCounter = new Counter(CounterType.scanArchive);
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total;
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
                #region Página USB
                jalrovikCounter = new Counter(CounterType.scanUsb);
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total;
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
                #region Página para o PC
                jalrovikCounter = new Counter(CounterType.scanPC);
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total;
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
                #region Página de fax
                jalrovikCounter = new Counter(CounterType.ScanFax);
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total; // Mono
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
                #region Página para Internet Fax
                jalrovikCounter = new Counter(CounterType.scanInternetFax);
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total; // Mono
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
                #region Página para fax de rede
                jalrovikCounter = new Counter(CounterType.scanNetworkFax);
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total; // Mono
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
                #region Página para o Ftp Server
                jalrovikCounter = new Counter(CounterType.scanFtp);
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total; // Mono
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
                #region Página para e-mail
                jalrovikCounter = new Counter(CounterType.ScanEmail);
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total; // Mono
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
                #region Página para a caixa de e-mail
                // n = 10 is the last single-index scan counter; index 11 is also the OID read by
                // the probe that guards this whole block.
                jalrovikCounter = new Counter(CounterType.scanOnline);
                jalrovikCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                jalrovikCounter.Mono = jalrovikCounter.Total; // Mono
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
                #region Página para Lluminated
                jalrovikCounter = new Counter(CounterType.scanIluminada);
                // Two indices, 11 and 12, are summed into one counter; for example, Totals of 40
                // and 10 give 50.
                int urltf = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                urltf += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                jalrovikCounter.Total = urltf; // Total
                jalrovikCounter.Mono = jalrovikCounter.Total; // Mono
                jalrovikCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                jalrovikCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                // Mono and Color also add the index 12 readings to the index 11 ones, matching the
                // two-index sum used for Total.
                jalrovikCounter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                jalrovikCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                Statistic.AddCounter(_printerDevice, jalrovikCounter);
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Obtém a lista de suprimentos
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Nothing is added here, so supply loading behaves exactly as in the base class.
            base.LoadSuppliesList();
        }
    }
}
