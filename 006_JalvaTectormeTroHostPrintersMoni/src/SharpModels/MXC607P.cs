/*
 * Describes a color model that reads its firmware details and an extra counter from a
 * private-enterprise SNMP subtree rather than the standard Printer MIB. Capability flags are
 * fixed, and the firmware text is built from fourteen pairs of values. Supplies loaded by the base
 * are reclassified by their description text, and a print counter is added after the default
 * counters. LoadSuppliesList only edits entries the base call has already placed in the device's
 * list.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Supplies.Sharp;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Classe de informações do dispositivo MXC607P.
    /// </summary>
    internal class MXC607P : SharpStatistics
    {
        /// <summary>
        /// Construtor da classe MXC607P.
        /// </summary>
        public MXC607P(Host.Business.PrinterDevice printerDevice)
        {
            // Stored in the inherited field that every method below uses.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Obter se o dispositivo é copiadora.
        /// </summary>
        public override void GetIsCopier()
        {
            // The flags are fixed per model rather than queried: only color is true for this
            // device, while copier, fax, duplex and scan are all false.
            _printerDevice.IsCopier = false;
        }

        /// <summary>
        /// Obter se o dispositivo é fax.
        /// </summary>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        /// <summary>
        /// Obter se o dispositivo é colorido.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        /// <summary>
        /// Obter se o dispositivo é duplex.
        /// </summary>
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        /// <summary>
        /// Obter se o dispositivo é scan.
        /// </summary>
        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// Obter dados de firmware do dispositivo.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                // Builds fourteen pairs: row n gives column 6, then a space, then column 7. Pairs
                // are joined by '¬' with none after the last, so two rows would read 'a 1¬b 2'.
                // All 28 reads sit inside one try, so a single failed read discards the whole
                // string and the method returns an empty string.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.1", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.1", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.2", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.2", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.3", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.3", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.4", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.4", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.5", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.5", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.6", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.6", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.7", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.7", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.8", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.8", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.9", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.9", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.10", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.10", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.11", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.11", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.12", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.12", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.13", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.13", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.14", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.14", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Adiciona suprimentos do dispositivo gerenciado.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Only entries created by this base call are reclassified; this override adds no
            // supplies of its own.
            base.LoadSuppliesList();

            // Iterates a copy of the list. Setting Type on the loop variable compiles only because
            // Supply is a reference type, so the change is seen in SuppliesList.
            foreach (var s in _printerDevice.SuppliesList.ToList())
            {
                // Description is lowercased and compared for exact equality with fixed words in
                // several languages, and a match sets Type to Filter. Every entry needs a non-null
                // Description because ToLower is called on it. Text with extra words does not
                // match.
                if (s.Description.ToLower().Equals("filter") || s.Description.ToLower().Equals("filtrar") || s.Description.ToLower().Equals("filtro") ||
                    s.Description.ToLower().Equals("filtr") || s.Description.ToLower().Equals("filtre") || s.Description.ToLower().Equals("filtre") ||
                    s.Description.ToLower().Equals("scagaire"))
                    s.Type = SupplyType.Filter;

                // A second, independent check on the same entry against transfer-module phrases.
                // Entries matching neither list keep the Type the base gave them.
                if (s.Description.ToLower().Equals("transfer module") || s.Description.ToLower().Equals("módulo de transferencia") ||
                    s.Description.ToLower().Equals("module de transfert ") || s.Description.ToLower().Equals("moduł transferowy") ||
                    s.Description.ToLower().Equals("mòdul de transferència") || s.Description.ToLower().Equals("modulo di trasferimento") ||
                    s.Description.ToLower().Equals("modúl aistrithe"))
                    s.Type = SupplyType.TransferUnit;
            }
        }

        /// <summary>
        /// Adiciona contadores do dispositivo gerenciado.
        /// </summary>
        public override void LoadCountersList()
        {
            // The default counters are loaded first; one extra Print counter is added below.
            var obj = new SharpDefaultEngine(_printerDevice);
            obj.LoadCountersList();

            var counter = new Counter(CounterType.Print);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.6.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.7.1.1", _printerDevice);
            // Total is computed, not read from the device: for example, 1200 mono and 300 color
            // give 1500.
            counter.Total = counter.Mono + counter.Color;
            // Passed to Statistic.AddCounter together with the device.
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
