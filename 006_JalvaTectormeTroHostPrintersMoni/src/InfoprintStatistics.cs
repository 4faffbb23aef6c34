/*
 * Produces counters for devices handled through this class. The factory loads the model name and
 * always returns the default model. Counter loading reads one impressions total over SNMP and
 * rescales it according to a code read from a second OID. Supplies come straight from the base
 * class.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.InfoprintModels;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    public abstract class InfoprintStatistics : Statistic
    {
        internal static InfoprintStatistics GetInfoprintInstance(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            Statistic.LoadModelName(ref printerDevice);

            return new InfoprintDefaultModel(printerDevice);
        } 

        public override void LoadCountersList ()
        {
            Counter counter = new Counter(CounterType.Impressions);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            // The code read here chooses the scaling branch below. An empty string skips scaling
            // and keeps the raw total.
            string paperSize = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.10.2.1.3.1.1", _printerDevice).ToString();

            // When the total is zero or less, no counter is added to the device at all.
            if(counter.Total > 0)
            {
                if (paperSize != "")
                {
                    switch (paperSize)
                    {
                        // Code 3, for example: 50000 / 10000 = 5, and 5 times 2.54 = 12.7, which
                        // is stored as 13. If the conversion fails, the raw total stays.
                        case "3":
                            try
                            { counter.Total = System.Convert.ToInt32(System.Convert.ToDouble(counter.Total / 10000 * 2.54)); }
                            catch {  }

                            break;
                        // Code 4, for example: 3000000 becomes 3.
                        case "4":
                            counter.Total = counter.Total / 1000000; break;
                        // Code 15, for example: 120000 becomes 12.
                        case "15":
                            counter.Total = counter.Total / 10000; break;
                        case "16":
                            try
                            {
                                // Code 16: 100 * 0.3048 is about 30.48, stored as 30; an
                                // overflow in the conversion leaves the raw total unchanged.
                                counter.Total = System.Convert.ToInt32(System.Convert.ToDouble(counter.Total * 0.3048));
                            }
                            catch { }
                            break;
                        // Any other non-empty code keeps the total as read.
                        default:
                            counter.Total = counter.Total;
                            break;
                    }
                }
                AddCounter(_printerDevice, counter);
            }
        }


        public override void LoadSuppliesList()
        {
           base.LoadSuppliesList();
        }
    }
}
