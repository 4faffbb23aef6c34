/*
 * Describes one Ricoh model whose capability methods hard-code copier, duplex, fax and scan as
 * present and colour as absent, without asking the device. Counters come from RicohDefaultEngine,
 * and the Image and PrintFax entries are then overwritten with direct SNMP reads. Supplies use the
 * base loader, with SpecificInformation entries marked as NoApply. Firmware combines the system
 * and NIB versions with a ¬ separator.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohAficioMP8001 : RicohStatistics
    {
        public RicohAficioMP8001(tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            return "System:" + (SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice)).ToString() +
                "¬NIB:" + (SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", _printerDevice)).ToString();
        }
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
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

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Supply types other than SpecificInformation keep the values the base loader set.
            foreach (tormeTro.Host.Business.Supplies.Supply supply in _printerDevice.SuppliesList)
                if (supply.Type == tormeTro.Host.Business.Supplies.SupplyType.SpecificInformation)
                    supply.ColorantValue = "NoApply";
        }
        public override void LoadCountersList()
        {
            // Only counters that RicohDefaultEngine already put in the list are updated below. If
            // it added no Image or PrintFax counter, none is created here.
            new RicohDefaultEngine(_printerDevice).LoadCountersList();

            foreach (tormeTro.Host.Business.Counters.Counter c in _printerDevice.CountersList)
            {
                if (c.Type == tormeTro.Host.Business.Counters.CounterType.Image)
                {
                    c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.31", _printerDevice);
                    c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.30", _printerDevice);
                    // Total is the sum of the two reads. For example, 1200 mono plus 0 colour
                    // gives 1200.
                    c.Total = c.Mono + c.Color;
                }
                if (c.Type == tormeTro.Host.Business.Counters.CounterType.PrintFax)
                {
                    c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.28", _printerDevice);
                    c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.27", _printerDevice);
                    c.Total = c.Mono + c.Color;
                }
            }
        }
    }
}
