/*
 * Collects counters and supply details for another Phaser model entirely through Xerox private
 * SNMP counters. LoadCountersList derives colour counts by subtracting mono from totals, and adds
 * grayscale, combined-colour and 2/3/4-colour counters. GetColorLevelListCounters reads the same
 * five level OIDs again into a standalone list in a different order. LoadSuppliesList
 * post-processes the base supply list, pulling a part number out of any description that mentions
 * p/n.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser8860 : XeroxStatistics, IColorLevelBehavior
    {
        public XeroxPhaser8860(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.TotalSides);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);            
            Statistic.AddCounter(_printerDevice, c);

            // Contadores de Total Impressão
            c = new Counter(CounterType.PrintedFaces);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", _printerDevice);// total impressoes (coluna)
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", _printerDevice);//(mono total)            
            // Colour is derived, not read; for example, total 5000 with mono 3800 gives 1200. The
            // difference is stored as it is, with no clamping.
            c.Color = c.Total - c.Mono;
            Statistic.AddCounter(_printerDevice, c);


            // Contadores de Total Digitalização
            c = new Counter(CounterType.ScannedFaces);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.39", _printerDevice);// totaldigit
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);
            // Same derivation for scans: colour is whatever the scan total holds beyond the mono
            // scan count.
            c.Color = c.Total - c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            // Contadores de Imagens por tipo de media
            c = new Counter(CounterType.GrayScaleSides);
            // These five counters read the same OIDs that GetColorLevelListCounters reads.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", _printerDevice);//contador de impressoes em Black and White (Only Black)            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Colors_2_3_4_5Sides);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.81", _printerDevice);//contador de impressoes em Grayscale (Only Black)            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Color_2SideCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.90", _printerDevice);// 2 Color            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Color_3SideCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.91", _printerDevice);// 3 Color            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Color_4SideCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.92", _printerDevice);// 4 ou mais color                                    
            Statistic.AddCounter(_printerDevice, c);

        }

        /// <summary>
        /// Builds a new list instead of calling Statistic.AddCounter. It returns the 2-, 3- and
        /// 4-colour counters first, then grayscale, then the combined-colours counter, in that
        /// order.
        /// </summary>
        public List<Counter> GetColorLevelListCounters()
        {
            List<Counter> result = new List<Counter>();

            Counter c = new Counter();
            c = new Counter(CounterType.Color_2SideCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.90", _printerDevice);// 2 Color            
            result.Add(c);

            c = new Counter(CounterType.Color_3SideCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.91", _printerDevice);// 3 Color            
            result.Add(c);

            c = new Counter(CounterType.Color_4SideCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.92", _printerDevice);// 4 ou mais color                                    
            result.Add(c);

            c = new Counter(CounterType.GrayScaleSides);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", _printerDevice);//contador de impressoes em Black and White (Only Black)                        
            result.Add(c);

            c = new Counter(CounterType.Colors_2_3_4_5Sides);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.81", _printerDevice);//contador de impressoes em Grayscale (Only Black)                        
            result.Add(c);

            return result;
        }

        /// <summary>
        /// After the base load, each supply whose description contains p/n in any case gets a part
        /// number taken from the text after the last space. Its description is then cut at the
        /// first comma and given that part number in parentheses.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Errors on one supply are swallowed so the loop moves on to the next.
                try
                {
                    if (s.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        int startIndex = s.Description.LastIndexOf(" ");
                        int length = s.Description.Length;
                        // The length runs from the last space to the end, so the Substring
                        // includes a leading space that Trim removes. For example, 'Cyan Ink, P/N
                        // ABC123' gives PartNumber 'ABC123' and Description 'Cyan Ink (ABC123)'.
                        length = s.Description.Length - startIndex;
                        string partNumber = s.Description.Substring(startIndex, length).Trim();
                        s.PartNumber = partNumber;
                        // With no comma, IndexOf returns -1 and Substring throws, so the
                        // description stays unchanged while PartNumber has already been set.
                        s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                    }
                }
                catch (System.Exception)
                {
                }                
            }
        }

    }
}
