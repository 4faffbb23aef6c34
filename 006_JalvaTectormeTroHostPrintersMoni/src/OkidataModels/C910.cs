/*
 * Loads supplies and counters for this Okidata model over SNMP from _printerDevice.
 * LoadSuppliesList calls the base load and then sets MaxCapacity on selected supplies in place.
 * LoadCountersList reads each counter, derives the type 12 split from the type 1000 values and
 * registers every counter through Statistic.AddCounter. The type 12 block reads counter1, so it
 * must stay below the type 1000 block.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class C910 : OkidataStatistics
    {
        public C910(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // The loop below works on the list the base load fills, so this call must come first.
            base.LoadSuppliesList();

            //Neste modelo o valor do wynebnahme, bypass e fusor náo devem ser exibidos.
            foreach (Supply oSupply in _printerDevice.SuppliesList)
            {
                // A supply changes only when Unit is not 7 and Type is not 3. For example, Unit 5
                // with Type 8 is changed, while Unit 7, or Unit 5 with Type 3, keeps its
                // MaxCapacity.
                if (oSupply.Unit != 7 &&  oSupply.Type != (SupplyType)3)
                {
                     oSupply.MaxCapacity = -2;
                }
            }
        }

        public override void LoadCountersList()
        {
            //esta é uma impressora coluirda mono e color e produçőes não são contabilisadas .
            var counter = new Counter((CounterType)20);
            // Total sums the same two OIDs that are read again for type 1000 below. The reads are
            // separate, so the two Totals match only if the device values do not change in
            // between.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice, 0);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter);

            var counter1 = new Counter((CounterType)1000);
            counter1.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice, 0);
            counter1.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice, 0);
            counter1.Total = counter1.Mono + counter1.Color;
            Statistic.AddCounter(_printerDevice, counter1);

            var counter2 = new Counter((CounterType)12);
            counter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.7.100", _printerDevice, 0);
            counter2.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.100", _printerDevice, 0);
            // Doubled difference against the type 1000 Color: Color 800 with reads of 250 + 150
            // gives (800 - 400) * 2 = 800. The result is negative when the reads exceed
            // counter1.Color.
            counter2.Color = (counter1.Color - counter2.Color) *2;
            counter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.9.100", _printerDevice, 0);
            counter2.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.100", _printerDevice, 0);
            // Mono applies the same rule to counter1.Mono, using the .9 and .10 OIDs.
            counter2.Mono = (counter1.Mono - counter2.Mono) * 2;
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);

            var counter3 = new Counter((CounterType)5);
            // Types 5 and 6 here read index .1 of the 170 branch, where c830 and c831 read index
            // .3.
            counter3.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", _printerDevice, 0);
            counter3.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", _printerDevice, 0);
            counter3.Total = counter3.Mono + counter3.Color;
            Statistic.AddCounter(_printerDevice, counter3);

            var counter4 = new Counter((CounterType)6);
            counter4.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", _printerDevice, 0);
            counter4.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", _printerDevice, 0);
            counter4.Total = counter4.Mono + counter4.Color;
            Statistic.AddCounter(_printerDevice, counter4);

            var counter5 = new Counter((CounterType)1001);
            counter5.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice, 0);
            counter5.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);
            counter5.Total = counter5.Mono + counter5.Color;
            Statistic.AddCounter(_printerDevice, counter5);

            // Types 1003 to 1006 each pair a Color OID with a Mono OID and set Total to their sum.
            var counter6 = new Counter((CounterType)1003);
            counter6.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.14.1", _printerDevice, 0);
            counter6.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.16.1", _printerDevice, 0);
            counter6.Total = counter6.Mono + counter6.Color;
            Statistic.AddCounter(_printerDevice, counter6);

            var counter7 = new Counter((CounterType)1004);
            counter7.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.15.1", _printerDevice, 0);
            counter7.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", _printerDevice, 0);
            counter7.Total = counter7.Mono + counter7.Color;
            Statistic.AddCounter(_printerDevice, counter7);

            var counter8 = new Counter((CounterType)1005);
            counter8.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.18.1", _printerDevice, 0);
            counter8.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.20.1", _printerDevice, 0);
            counter8.Total = counter8.Mono + counter8.Color;
            Statistic.AddCounter(_printerDevice, counter8);

            var counter9 = new Counter((CounterType)1006);
            counter9.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.19.1", _printerDevice, 0);
            counter9.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.21.1", _printerDevice, 0);
            counter9.Total = counter9.Mono + counter9.Color;
            Statistic.AddCounter(_printerDevice, counter9);

            var counter10 = new Counter((CounterType)1007);
            // Types 1007, 1008 and 4 carry only a Total, each from a single read.
            counter10.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.22.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter10);

            var counter11 = new Counter((CounterType)1008);
            counter11.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter11);

            // counter3 is reassigned to a new instance, so the type 5 counter registered above is
            // not changed.
            counter3 = new Counter((CounterType)4);
            counter3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.24.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter3);
        } 

    }
}
