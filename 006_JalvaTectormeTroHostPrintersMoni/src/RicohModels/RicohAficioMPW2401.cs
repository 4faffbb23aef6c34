/*
 * Describes one mono, simplex Ricoh model with fixed copier, fax and scan support. Counters start
 * from RicohPlotter, then PrintFax and Image counters are added, each summed from
 * RicohDefaultHelper readings. The Other counter is then set to the general count with zero mono.
 * Firmware joins the base version and the system version, and supplies mark SpecificInformation
 * entries as NoApply.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Counters;
    using tormeTro.Host.Business.Supplies;
    using System;

    internal class RicohAficioMPW2401 : RicohStatistics
    {
        public RicohAficioMPW2401(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }


        public override string GetFirmwareVersion()
        {
            // An exception from either part turns the whole result into an empty string rather
            // than a partial one.
            try
            {
                return base.GetFirmwareVersion() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        public override void LoadCountersList()
        {
            // RicohPlotter fills the list first. The steps below add to it and may overwrite its
            // Other counters.
            new RicohPlotter(_printerDevice).LoadCountersList();

            RicohDefaultHelper ricohHelper = new RicohDefaultHelper(_printerDevice);

            Counter counter = new Counter(CounterType.PrintFax);
            counter.Mono = ricohHelper.GetCounter(871);
            counter.Color = ricohHelper.GetCounter(870);
            // Total is the sum of both readings. For example, 50 mono and 0 colour give 50.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Image);
            counter.Mono = ricohHelper.GetCounter(874);
            counter.Color = ricohHelper.GetCounter(873);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // The general count is read once and shared by every Other counter updated below.
            int cnt = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Every existing Other counter is updated in place, so no duplicate is added, and a
            // new one is created only when none exists. Mono is set to 0 in both branches.
            if (_printerDevice.CountersList.Exists(counter1 => counter1.Type == CounterType.Other))
            {
                foreach (Counter c in _printerDevice.CountersList)
                {
                    if (c.Type == CounterType.Other)
                    {
                        c.Total = cnt;
                        c.Mono = 0;
                    }
                }
            }
            else
            {
                counter = new Counter(CounterType.Other);
                counter.Total = cnt;
                counter.Mono = 0;
                Statistic.AddCounter(_printerDevice, counter);
            }            
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.SpecificInformation)
                    supply.ColorantValue = "NoApply";
            }
        }
    }
}
