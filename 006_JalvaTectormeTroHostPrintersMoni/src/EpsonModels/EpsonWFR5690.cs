/*
 * Epson model statistics that read counters and supplies straight over SNMP instead of through the
 * default engine. Counters come as three entries: a general total, copies split into mono and
 * color, and fax pages found by subtracting summed color rows from summed total rows. Supplies are
 * found by walking description rows until one fails or is empty. Later passes then fill colorant,
 * capacity, unit, type and level, each reading row i + 1 for list position i, and a final pass
 * fixes maintenance cartridges.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonWFR5690 : EpsonStatistics
    {
        public EpsonWFR5690(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.2", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            var counter = new Counter(CounterType.TotalGeneral);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalCopy);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.3.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.4.1.1", _printerDevice);
            // Total is derived from the two parts, so mono 400 and color 100 give 500.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TotalFax);
            // The fax total sums rows 2 and 8 of column 4, and the color part sums rows 2 and 8 of
            // column 7. For example, 100 + 50 minus 20 + 10 gives 120. Mono then takes the whole
            // Total, and Color is not set here.
            var totalFax = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.2", _printerDevice);

            totalFax += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8", _printerDevice);

            var totalFaxColor = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.2", _printerDevice);
            totalFaxColor += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.8", _printerDevice);

            counter.Total = totalFax - totalFaxColor;

            // Always Mono
            counter.Mono = counter.Total;

            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            // Creates the list only when it is absent. An existing list keeps its entries, and the
            // positional passes below rely on list positions matching row numbers.
            if (_printerDevice.SuppliesList == null) _printerDevice.SuppliesList = new List<Supply>();

            string[] OIDs = {
                ".1.3.6.1.2.1.43.11.1.1.8.1.",
                ".1.3.6.1.2.1.43.11.1.1.5.1.",
                ".1.3.6.1.2.1.43.11.1.1.7.1.",
                ".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1."
            };

            // Reading supply description list
            var partialOID = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.";
            // Rows start at 1, and cont advances only after a supply is added, so it ends one past
            // the last row found.
            int cont = 1;
            while (true)
            {
                Supply supply = new Supply();

                try
                {
                    // Any exception from this query ends discovery quietly, which is how a walk
                    // past the last row stops.
                    object resposta = SnmpHelper.GetResponse((partialOID + cont), _printerDevice);

                    if (resposta is string)
                    {
                        supply.Description = resposta.ToString();
                        // Both reply kinds get the same character substitutions, so descriptions
                        // come out alike whichever type the device returns.
                        supply.Description =
                            supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (resposta is OctetString)
                    {
                        if (resposta as OctetString != null)
                            supply.Description = hexToString(resposta);
                        supply.Description =
                            supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                // An empty description also ends the walk, so later rows are not read after a
                // blank one.
                if (supply.Description.Length == 0) break;

                Statistic.AddSupply(_printerDevice, supply);
                cont++;
            }


            // Colorant index
            partialOID = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (var i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var item = _printerDevice.SuppliesList[i];

                // Position i reads row i + 1, which matches the description rows only when the
                // list started empty. ClientControlID holds the matching row OID without a leading
                // dot.
                item.ColorantIndex = SnmpHelper.GetResponseInt32(partialOID + Convert.ToString(i + 1), _printerDevice);
                item.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }

            // Colorant value 
            partialOID = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (var i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var item = _printerDevice.SuppliesList[i];

                // Index 0 gives no colorant row to read, so the color is guessed from English,
                // Spanish or Portuguese words in the description. Tests run in order, so
                // "Black/Cyan" becomes black, and anything unmatched becomes NoApply.
                if (item.ColorantIndex == 0)
                {
                    if (item.Description.ToLower().IndexOf("black") > -1 || item.Description.ToLower().Contains("negro") || item.Description.ToLower().Contains("preto"))
                        item.ColorantValue = "black";
                    else if (item.Description.ToLower().IndexOf("cyan") > -1 || item.Description.ToLower().Contains("ciano"))
                        item.ColorantValue = "cyan";
                    else if (item.Description.ToLower().IndexOf("magenta") > -1)
                        item.ColorantValue = "magenta";
                    else if (item.Description.ToLower().IndexOf("yellow") > -1 || item.Description.ToLower().Contains("amarillo") || item.Description.ToLower().Contains("amarelo"))
                        item.ColorantValue = "yellow";
                    else
                        item.ColorantValue = "NoApply";
                }
                else
                {
                    try
                    {
                        // A failed lookup is swallowed and leaves ColorantValue unchanged, so the
                        // remaining supplies are still processed.
                        item.ColorantValue =
                            SnmpHelper.GetResponse(partialOID + item.ColorantIndex, _printerDevice).ToString();
                    }
                    catch
                    {
                    }
                }
            }

            
            // Suply Capacity 
            partialOID = OIDs[0];
            var oidTipo = OIDs[1];
            var oidMedida = OIDs[2];
            var supplyEpsonLevelInfoTable = OIDs[3];
            for (var i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var item = _printerDevice.SuppliesList[i];

                item.MaxCapacity = SnmpHelper.GetResponseInt32(partialOID + Convert.ToString(i + 1), _printerDevice);

                item.Unit = SnmpHelper.GetResponseInt32(oidMedida + Convert.ToString(i + 1), _printerDevice);
                if (item.Unit == 19)
                {
                    item.MaxCapacity = -2;
                }               

                item.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidTipo + Convert.ToString(i + 1), _printerDevice);

                // Level comes from the vendor level table and is copied into StatusRemain.
                item.Level = SnmpHelper.GetResponseInt32(supplyEpsonLevelInfoTable + Convert.ToString(i + 1), _printerDevice);

                item.StatusRemain = item.Level;

                // Every item ends with MaxCapacity -2, whatever capacity or unit was read above.
                item.MaxCapacity = -2;
            }

            // Correção
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Runs after the type pass, so any description containing "maintenance cartridge",
                // matched case-insensitively, overrides the type the device reported.
                if (supply.Description.ToLower().Contains("maintenance cartridge"))
                    supply.Type = SupplyType.WasteTank;
            }
        }
    }
}
