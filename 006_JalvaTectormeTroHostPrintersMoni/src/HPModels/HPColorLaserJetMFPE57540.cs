/*
 * Describes one printer model on top of HPStatistics, with capability overrides that set copier,
 * fax, colour, duplex and scan to true without asking the device. Counters start from
 * HPDefaultModel and gain six paper-type totals, each read from one OID. The first scanned-pages
 * counter is then removed, and HPDuplexEngine adds its counters last. Supplies come from the base
 * class loader and then get part numbers taken from their descriptions and corrected types. Every
 * method uses the inherited _printerDevice, which the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserjetMFPE57540 : HPStatistics
    {

        public HPColorLaserjetMFPE57540(PrinterDevice printerDevice)
            : base()
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Joins two values with "¬", with the value at ...3.5.0 first and the one at ...3.6.0
        /// second. Each reply loses its first two characters after hexToString, and a shorter reply
        /// makes Remove throw to the caller.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2)
                 + "¬"
                 + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
        }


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
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }


        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }


        public override void LoadCountersList()
        {
            // Base counters are loaded first, so the six counters added below and the removal
            // further down work on the full list.
            new HPDefaultModel(_printerDevice).LoadCountersList();

            // Each of the six counters carries only a Total read from its own OID, with Color and
            // Mono set to 0.
            Counter cQualquerFormatoSimples = new Counter(CounterType.Qualquer_Formato_Simples)
            {

                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, cQualquerFormatoSimples);


            Counter cQualquerFormatoDuplex = new Counter(CounterType.Qualquer_Formato_Duplex)
            {

                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, cQualquerFormatoDuplex);

            Counter cCartao = new Counter(CounterType.Cartao)
            {

                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, cCartao);

            Counter cBrochura = new Counter(CounterType.Brochura)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, cBrochura);

            Counter cEtiquetas = new Counter(CounterType.Etiquetas)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, cEtiquetas);

            Counter cEnvelopes = new Counter(CounterType.Envelopes)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, cEnvelopes);

            // Iterates a copy because CountersList changes inside the loop; only the first
            // scanned-pages counter is removed.
            foreach (Counter item in _printerDevice.CountersList.ToList())
            {
                if (item.Type.Equals(CounterType.Total_Paginas_Escaneadas))
                {
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }

            new HPDuplexEngine(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // The base loader builds the list, and this override only revises part numbers and
            // types afterwards.
            base.LoadSuppliesList();

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                item.PartNumber = GetPartNumber(item);

                // Checks run in order and later matches win. A fuser supply ends with an empty
                // part number even if its description yielded one.
                if (item.Description.ToLower().Contains("fusor") || item.Description.ToLower().Contains("fuser"))
                {
                    item.Type = SupplyType.FuserKit;
                    item.PartNumber = "";
                }


                if (item.Description.ToLower().Contains("coleta"))
                {
                    item.Type = SupplyType.WasteCollector;
                }

                if (item.Description.ToLower().Contains("kit alimen") || item.Description.ToLower().Contains("limpar cilindros"))
                {
                    item.Type = SupplyType.docber;
                }
            }

        }

        /// <summary>
        /// NOT CONTEMPLATED: GET SERIAL NUMBER = ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3.2.0"
        /// </summary>
        private string GetPartNumber(Supply supply)
        {
            // Takes the text from the first "HP" (case-sensitive) onward and drops three
            // characters, "HP" plus the one after it, so "Cartucho HP 212A" gives "212A". Without
            // "HP", IndexOf gives -1, Substring throws and the result is empty. A result
            // containing "none" in any case is also empty.
            try
            {
                string partNumber = supply.Description;

                int intPos = partNumber.IndexOf("HP");

                partNumber = partNumber.Substring(intPos, partNumber.Length - intPos);

                if (partNumber.ToLower().Contains("hp"))
                {
                    partNumber = partNumber.Substring(3);
                }

                if (partNumber.ToLower().Contains("none"))
                {
                    return "";
                }
                return partNumber;
            }
            catch
            {
                return "";
            }

        }
    }
}
