/*
 * Collects counters for one Phaser model from Xerox private SNMP counters and from a billing-meter
 * table on the device's web usage page, and marks every supply as having no capacity support.
 * LoadCountersList reads the total, printed and scanned counters by SNMP, and fills the three
 * colour-level counters only from the web page. GetColorLevelListCounters builds the same three
 * counters but prefers SNMP values, and uses the web page figures only when an SNMP read returns
 * zero. Both methods read the device through the _printerDevice set in the constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser8560DN : XeroxStatistics, IColorLevelBehavior
    {
        public XeroxPhaser8560DN(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter c = new Counter();
            c = new Counter(CounterType.TotalSides);
            // TotalSides comes from the inherited OIDGeneral counter.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);            ;
            Statistic.AddCounter(_printerDevice, c);

            // Contadores de Total Impressão
            c = new Counter(CounterType.PrintedFaces);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", _printerDevice);//(mono total)
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.33", _printerDevice);//(colorido total)
            // Total is computed from the two reads rather than read from the device; for example,
            // mono 1200 and colour 300 give 1500.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            // Contadores de Total Digitalização
            c = new Counter(CounterType.ScannedFaces);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);//(mono total)
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.31", _printerDevice);//(colorido total)
            // The scan total is a separate SNMP counter, so it need not equal Mono + Color.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.16", _printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            // Contadores de Imagens por tipo de media
            int[] firstColorLevel = new int[3];
            // The page scrape runs here without a try/catch. If the fetch or the section search
            // throws, LoadCountersList exits before the three colour-level counters are added, and
            // the counters already added above remain.
            firstColorLevel = this.getCounterColorLevel_1();

            c = new Counter(CounterType.Color_2SideCopy);
            // Slots 0, 1 and 2 hold the level 1, 2 and 3 values from the page and map to the 2-,
            // 3- and 4-side colour counters. A level that failed to parse stays 0.
            c.Total = firstColorLevel[0];
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Color_3SideCopy);
            c.Total = firstColorLevel[1];
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Color_4SideCopy);            
            c.Total = firstColorLevel[2];
            Statistic.AddCounter(_printerDevice, c);

        }

        /// <summary>
        /// Fetches the usage profile page over HTTP from the device's resolved IP address. It cuts
        /// out the text between the billing-meters heading and the print-quality usage heading,
        /// then reads the first table cell after each level 1, 2 and 3 label. Searches run on
        /// lower-cased text, so the labels match in any case, but the wording must match what is
        /// searched for here.
        /// </summary>
        private int[] getCounterColorLevel_1()
        {
            int[] result = new int[3];
            HttpInspector httpIns = new HttpInspector("http://" + _printerDevice.IpAddressResolved + "/UE/view_usage_profile_page");
            string htmlUsageProfilePage = httpIns.RequestHTML();
            int start, end;

            // If the first heading is missing, start is -1, the IndexOf that uses it as a start
            // position throws, and the exception leaves this method.
            start = htmlUsageProfilePage.ToLower().IndexOf("medidores de faturamento");
            end = htmlUsageProfilePage.ToLower().IndexOf("percentual de uso pelo modo de qualidade de impress", start);
            string htmlBillingMeters = htmlUsageProfilePage.Substring(start, end - start);

            // vel 1
            try
            {
                // The skipped length covers the label, the closing cell tag, the next opening tag
                // and one space, so start lands on the value. For example, in 'vel 1: </td><td> 1
                // 234</td>' the text '1 234' is cut out.
                start = htmlBillingMeters.ToLower().IndexOf("vel 1: </td>") + "vel 1: </td><td> ".Length;
                end = htmlBillingMeters.ToLower().IndexOf("</td>", start);
                // Spaces are stripped so that '1 234' converts to 1234.
                string toConvert = htmlBillingMeters.Substring(start, end - start).Replace(" ", "");
                // Any failure inside a block leaves that slot at 0, and the next level is still
                // tried.
                result[0] = Convert.ToInt32(toConvert);
            }
            catch { }

            // vel 2
            try
            {
                // Same scan as level 1, storing into slot 1.
                start = htmlBillingMeters.ToLower().IndexOf("vel 2: </td>") + "vel 2: </td><td> ".Length;
                end = htmlBillingMeters.ToLower().IndexOf("</td>", start);
                string toConvert = htmlBillingMeters.Substring(start, end - start).Replace(" ", "");
                result[1] = Convert.ToInt32(toConvert);
            }
            catch { }

            // vel 3
            try
            {
                // Same scan as level 1, storing into slot 2.
                start = htmlBillingMeters.ToLower().IndexOf("vel 3: </td>") + "vel 3: </td><td> ".Length;
                end = htmlBillingMeters.ToLower().IndexOf("</td>", start);
                string toConvert = htmlBillingMeters.Substring(start, end - start).Replace(" ", "");
                result[2] = Convert.ToInt32(toConvert);
            }
            catch { }

            return result;

        }

        /// <summary>
        /// Returns the three colour-level counters for IColorLevelBehavior without adding them to
        /// Statistic. Each SNMP value is kept unless it is 0, in which case the matching page level
        /// replaces it. For example, SNMP 0 with page level 1 = 850 gives Total 850. The page is
        /// fetched even when no fallback ends up being used.
        /// </summary>
        public List<Counter> GetColorLevelListCounters()
        {
            List<Counter> result = new List<Counter>();
            int[] firstColorLevel = new int[3];
            try
            {
                // A failed scrape is swallowed and leaves three zeros, so an SNMP value of 0 then
                // stays 0.
                firstColorLevel = this.getCounterColorLevel_1();
            }
            catch { }

            Counter c = new Counter();
            c = new Counter(CounterType.Color_2SideCopy);
            
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", _printerDevice);//contador de impressoes em Black and White (Only Black)
            
            if (c.Total == 0)
            {
                c.Total = firstColorLevel[0];
            }

            result.Add(c);

            c = new Counter(CounterType.Color_3SideCopy);
            
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.81", _printerDevice);//contador de impressoes em Grayscale (Only Black)

            if (c.Total == 0)
            {
                c.Total = firstColorLevel[1];
            }

            result.Add(c);

            c = new Counter(CounterType.Color_4SideCopy);
            
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.82", _printerDevice);// Full Color
            
            if (c.Total == 0)
            {
                c.Total = firstColorLevel[2];
            }

            result.Add(c);

            return result;
        }

        /// <summary>
        /// Runs the base supply load first, then overwrites MaxCapacity on every supply of the
        /// device, whatever the base load read.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                s.MaxCapacity = -2; //-2 = sem suporte na impressora                
            }          
            
        }

    } //XeroxPhaser8560DN : XeroxStatistics,IColorLevelBehavior
}
