/*
 * Collects capability flags, firmware text, usage counters and supply types for one monochrome HP
 * multifunction device, and writes all of it onto the PrinterDevice passed to the constructor.
 * Counters are built in three stages. First the default HP model loads its list. Then SNMP queries
 * add copy counts per paper size, per tray and for the feeder, trying a second OID when the first
 * reads zero. Last, the device's HTML usage page is scraped for more copy totals. Supplies come
 * from the base class and are then retyped by matching description text in several languages. Each
 * SNMP counter block and the page fetch catch their own failures, so the later stages still run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// The capability getters set fixed flags and never query the device; only firmware, counters
    /// and supplies talk to it.
    /// </summary>
    internal class HPLaserJetMFPE62655 : HPStatistics
    {
        public HPLaserJetMFPE62655(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // The usage page URL is built once, here, from the resolved IP address, so a later
            // change to IpAddressResolved does not reach LoadCountersList.
            _urlCounters = "http://" + printerDevice.IpAddressResolved + "/hp/device/InternalPages/Index?id=UsagePage";
        }

        private string _urlCounters;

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
            _printerDevice.IsColor = false;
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
            try
            {
                // Both SNMP responses pass through hexToString and lose their first two characters
                // before being joined with '¬'. An exception from either query, or from Remove on
                // text shorter than two characters, gives an empty string and never a partial one.
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).ToString().Remove(0, 2)
                  + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            // Runs the default HP counter logic first, so CountersList already holds the generic
            // counters, including Total, before the model-specific ones are added.
            var printerModel = new HPDefaultModel(_printerDevice);
            printerModel.LoadCountersList();

            // Walks a ToList snapshot and stops at the first Total counter, copying its value into
            // Mono to match the false IsColor flag.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type.Equals(CounterType.Total))
                {
                    counter.Mono = counter.Total;
                    break;
                }
            }

            try
            {
                // Every copy counter follows the same pattern. It reads the primary OID and adds
                // the counter even when the value is zero; on zero it queries a second OID and
                // adds another counter of the same type. A throw skips only its own block, so a
                // failed A3 read still lets the A4 read run.
                var counter = new Counter(CounterType.CopyBlackAndWhiteMediaSizeA3);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.2.0",
                    _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                // Only an exact zero triggers the fallback; a nonzero primary value is the only
                // counter added for this type.
                if (counter.Total == 0)
                {
                    counter = new Counter(CounterType.CopyBlackAndWhiteMediaSizeA3);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0",
                    _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);
                }

            }
            catch
            {
            }

            try
            {
                var counter = new Counter(CounterType.CopyBlackAndWhiteMediaSizeA4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                if (counter.Total == 0)
                {
                    counter = new Counter(CounterType.CopyBlackAndWhiteMediaSizeA4);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);
                }
            }
            catch
            {
            }

            try
            {
                var counter = new Counter(CounterType.CopyBlackAndWhiteMediaTypeStationary);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.10.0 ", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                if (counter.Total == 0)
                {
                    counter = new Counter(CounterType.CopyBlackAndWhiteMediaTypeStationary);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);
                }
            }
            catch
            {
            }

            try
            {
                var counter = new Counter(CounterType.CopyBlackAndWhiteTray2);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.25.0", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                if (counter.Total == 0)
                {
                    counter = new Counter(CounterType.CopyBlackAndWhiteTray2);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);
                }
            }
            catch
            {
            }

            try
            {
                var counter = new Counter(CounterType.CopyBlackAndWhiteTray3);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.26.0", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                if (counter.Total == 0)
                {
                    counter = new Counter(CounterType.CopyBlackAndWhiteTray3);

                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);
                }
            }
            catch
            {
            }

            // The same primary-then-fallback pair for the document feeder copy count, and the last
            // SNMP block before the HTML page is read.
            try
            {
                var counter = new Counter(CounterType.CopyAdf);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.101.0", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                if (counter.Total == 0)
                {
                    counter = new Counter(CounterType.CopyAdf);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);
                }
            }
            catch
            {
            }

            // When the page is unreachable or the marker text is missing, the method returns after
            // the SNMP counters have been added.
            var http = new HttpInspector(_urlCounters);
            // If RequestHTML throws, the content stays empty, both IndexOf calls below return -1,
            // and the method returns with only the SNMP counters added.
            var conteudoPaginaHtml = string.Empty;
            try
            {
                conteudoPaginaHtml = http.RequestHTML();
            }
            catch
            {
            }

            // 'Copiar' is searched case-sensitively in the raw HTML, so a lowercase 'copiar' alone
            // does not start the section.
            var indiceInicioCopiar = conteudoPaginaHtml.IndexOf("Copiar");
            // The copy section ends at the scan-count heading; if either marker is missing,
            // IndexOf returns -1 and the page is skipped.
            var indiceFimCopiar = conteudoPaginaHtml.ToLower().IndexOf("recuento de escaneados por");
            // The second test also covers a missing end marker (-1) and an end found before the
            // start; either one would give Substring a negative length.
            if (indiceInicioCopiar < 0 || indiceFimCopiar < indiceInicioCopiar)
                return;

            // The section is cut from lowercased text, which is why every key below is matched in
            // lowercase.
            var pCopiar = conteudoPaginaHtml.ToLower().Substring(indiceInicioCopiar, indiceFimCopiar - indiceInicioCopiar);

            // The short probe 'letter.total' gates the block, and the full 'copiar.letter.total'
            // key sets the start. The slice runs from that key to the next '<', so it still holds
            // the key name and any markup between the key and the number.
            if (pCopiar.ToLower().IndexOf("letter.total") > -1)
            {
                var indiceInicioValor = pCopiar.ToLower().IndexOf("copiar.letter.total");
                var indiceFimValor = pCopiar.ToLower().IndexOf("<", indiceInicioValor);
                var valor = pCopiar.Substring(indiceInicioValor, indiceFimValor - indiceInicioValor);
                // Example: a slice like copiar.letter.total">1,234 keeps only 1,234, which parses
                // to 1234.
                var valorFormatado = FormatParserCounter(valor);

                var counter = new Counter(CounterType.CopyBlackAndWhiteMediaTypeLetter);
                counter.Total = valorFormatado;
                counter.Mono = counter.Total;

                Statistic.AddCounter(_printerDevice, counter);
            }

            if (pCopiar.ToLower().IndexOf("thirteen.total") > -1)
            {
                // The same slicing for the eight-point-five-by-thirteen key, which is stored as
                // the Legal copy counter. Its key text has no digits, so nothing from the key
                // leaks into the number.
                var indiceInicioValor = pCopiar.ToLower().IndexOf("copiar.eightpointfivebythirteen.total");
                var indiceFimValor = pCopiar.ToLower().IndexOf("<", indiceInicioValor);
                var valor = pCopiar.Substring(indiceInicioValor, indiceFimValor - indiceInicioValor);
                var valorFormatado = FormatParserCounter(valor);


                var counter = new Counter(CounterType.CopyBlackAndWhiteMediaTypeLegal);
                counter.Total = valorFormatado;
                counter.Mono = counter.Total;

                Statistic.AddCounter(_printerDevice, counter);
            }

            if (pCopiar.ToLower().IndexOf("a4.total") > -1)
            {
                var indiceInicioValor = pCopiar.ToLower().IndexOf("copiar.a4.total");
                var indiceFimValor = pCopiar.ToLower().IndexOf("<", indiceInicioValor);
                // Removing 'a4' drops the digit 4 in the key name, which FormatParserCounter would
                // otherwise keep: copiar.a4.total">567 yields 567 rather than 4567.
                var valor = pCopiar.Substring(indiceInicioValor, indiceFimValor - indiceInicioValor).Replace("a4", "");
                var valorFormatado = FormatParserCounter(valor);

                // This key is mapped to the A4 counter type.
                var counter = new Counter(CounterType.CopyBlackAndWhiteMediaSizeA4);
                counter.Total = valorFormatado;
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        public override void LoadSuppliesList()
        {
            // The base class loads the generic supply list first; the loop below only retypes
            // entries already in SuppliesList.
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                // The three description groups are separate ifs, so a description matching more
                // than one group ends up with the type of the last match.
                if (supply.Description.ToLower().Contains("kit de manuten") ||
                    supply.Description.ToLower().Contains("kit de mantenimiento") ||
                    supply.Description.ToLower().Contains("kit de maintenance") ||
                    supply.Description.ToLower().Contains("maintenance kit") ||
                    supply.Description.ToLower().Contains("onderhoudskit") ||
                    supply.Description.ToLower().Contains("zestaw do konserwacji") ||
                    supply.Description.ToLower().Contains("kit di manutenzione") ||
                    supply.Description.ToLower().Contains("kit de manteniment"))
                {
                    supply.Type = SupplyType.KitMaintenance;
                }
                if (supply.Description.ToLower().Contains("kit aliment. ") ||
                    supply.Description.ToLower().Contains("kit alimentador") ||
                    supply.Description.ToLower().Contains("kit d'alimentation") ||
                    supply.Description.ToLower().Contains("feeder kit") ||
                    supply.Description.ToLower().Contains("zestaw podajnika") ||
                    supply.Description.ToLower().Contains("kit alimentatore"))
                {
                    supply.Type = SupplyType.Maintenance;
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                    // The part number kept is the text after 'HP' in the description, as returned
                    // by GetPartNumberOnSupply.
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }

                if (supply.Description.ToLower().Contains("limpar cilindros do alim.") ||
                    supply.Description.ToLower().Contains("limpiar rodillos") ||
                    supply.Description.ToLower().Contains("rouleaux propres") ||
                    supply.Description.ToLower().Contains("clean rollers") ||
                    supply.Description.ToLower().Contains("schone rollen") ||
                    supply.Description.ToLower().Contains("czyste rolki") ||
                    supply.Description.ToLower().Contains("rulli puliti") ||
                    supply.Description.ToLower().Contains("netejar rodets"))
                {
                    supply.Type = SupplyType.Maintenance;
                }

                // Of the toners, only the black one gets a part number, again taken from the
                // description text after 'HP'.
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower().Equals("black"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }



            }
        }

        #region utils

        public int FormatParserCounter(string valor)
        {
            var vAux = valor;
            var sbCarGrafico = new StringBuilder();
            foreach (var c in vAux)
            {
                if (char.IsDigit(c) || c.Equals(','))
                    sbCarGrafico.Append(c);
            }

            return (int)System.Convert.ToDouble(sbCarGrafico.ToString(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Example: 'Black Cartridge HP CF237X' returns 'CF237X'. A description with no 'hp' in any
        /// case returns an empty string.
        /// </summary>
        private string GetPartNumberOnSupply(string description)
        {
            if (description.ToLower().Contains("hp"))
            {
                return description.Substring(description.IndexOf("HP") + 2).Trim();
            }
            return string.Empty;
        }

        #endregion
    }
}
