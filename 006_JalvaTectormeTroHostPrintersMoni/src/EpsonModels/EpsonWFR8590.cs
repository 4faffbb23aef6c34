/*
 * Epson model statistics that read counters and supplies straight from the device. Counters are
 * built one type at a time, and each is added before the next is read. They are a general total,
 * copies, eight per-function counters from rows 1 to 8 of a total column and a color column, and a
 * fax counter derived from general totals minus sums over all eight rows. Supplies are found by
 * walking description rows and then filled by passes that read row i + 1 for list position i. A
 * last pass reclassifies maintenance cartridges and unknown toner cartridges.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonWFR8590 : EpsonStatistics
    {
        public EpsonWFR8590(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override string GetSerialNumber()
        {
            // Returns the raw reply text with no cleanup of the serial number.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.2", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            // OIDGeneral is read here and read again for the fax counter below, not reused from
            // this value.
            var counter = new Counter(CounterType.TotalGeneral);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalCopy);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.3.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.4.1.1", _printerDevice);
            // Total is derived from its parts, so mono 700 and color 300 give 1000.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // This counter and each one through Pages use the same row n in two columns: column 4
            // gives Total and column 5 gives Color, with Mono as the difference. ColorReproduction
            // is row 1 and Pages is row 8. For example, Total 900 and Color 250 give Mono 650.
            counter = new Counter(CounterType.ColorReproduction);
            //Total
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.1", _printerDevice);
            //Color
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.1", _printerDevice);
            // No bound is applied, so a Color above Total gives a negative Mono; the same holds
            // for each counter below.
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.InternetFax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.2", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.2", _printerDevice);
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.FtpColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.3", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.3", _printerDevice);
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.FtpMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.4", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.4", _printerDevice);
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanToFolderColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.5", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.5", _printerDevice);
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanToFolderMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.6", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.6", _printerDevice);
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.EmailColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.7", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.7", _printerDevice);
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Pages);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.8", _printerDevice);
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // The fax Total is what the general total leaves after all eight rows of column 7 are
            // taken away.
            counter = new Counter(CounterType.TotalFax);
            var total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.1", _printerDevice);
            total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.2", _printerDevice);
            total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.3", _printerDevice);
            total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.4", _printerDevice);
            total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.5", _printerDevice);
            total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.6", _printerDevice);
            total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.7", _printerDevice);
            total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.8", _printerDevice);
            var totalGeneral = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Example: a general total of 10000, with the eight rows summing to 9000, gives Total
            // 1000.
            counter.Total = totalGeneral - total;

            // Color mirrors the Total: the general color copy value minus all eight rows of column
            // 9.
            var totalColor = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.1", _printerDevice);
            totalColor += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.2", _printerDevice);
            totalColor += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.3", _printerDevice);
            totalColor += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.4", _printerDevice);
            totalColor += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.5", _printerDevice);
            totalColor += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.6", _printerDevice);
            totalColor += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.7", _printerDevice);
            totalColor += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.8", _printerDevice);

            var totalColorScanGeneral =
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.4.1.1", _printerDevice);

            counter.Color = totalColorScanGeneral - totalColor;

            // Continuing the example, with 4000 general color and 3800 summed, Color is 200 and
            // Mono is 1000 - 200 = 800.
            counter.Mono = counter.Total - counter.Color;

            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            // Creates the list only when it is absent. An existing list keeps its entries, and the
            // positional passes below rely on list positions matching row numbers.
            if (_printerDevice.SuppliesList == null) _printerDevice.SuppliesList = new List<Supply>();

            // Reading supply description list
            var partialOID = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.";
            // Rows start at 1, and cont advances only after a supply is added.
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
                        supply.Description =
                            supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (resposta is OctetString)
                    {
                        if (resposta as OctetString != null)
                            supply.Description = hexToString(resposta);

                        // The same character substitutions apply to both reply kinds, so
                        // descriptions look alike whichever type the device returns.
                        supply.Description =
                            supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                // An empty description ends the walk even if later rows would answer.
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
            partialOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            var oidTipo = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            var oidMedida = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            var supplyEpsonLevelInfoTable = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.";
            for (var i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var item = _printerDevice.SuppliesList[i];

                item.MaxCapacity = SnmpHelper.GetResponseInt32(partialOID + Convert.ToString(i + 1), _printerDevice);
                item.Unit = SnmpHelper.GetResponseInt32(oidMedida + Convert.ToString(i + 1), _printerDevice);

                if(item.Unit == 19)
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

            // This pass runs after types are read, so both rules override the device's type. A
            // description containing "maintenance cartridge", in any letter case, becomes
            // WasteTank. That check runs first, so such a cartridge reported as
            // TonerCartridgeUnknown still ends as WasteTank. Any other unknown toner cartridge
            // becomes TonerCartridge.
            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("maintenance cartridge"))
                    supply.Type = SupplyType.WasteTank;

                if (supply.Type == SupplyType.TonerCartridgeUnknown)
                    supply.Type = SupplyType.TonerCartridge;                
            }
        }
    }
}
