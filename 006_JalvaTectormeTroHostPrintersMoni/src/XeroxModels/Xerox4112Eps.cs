/*
 * Adapts the generic Xerox statistics for one press model. The inherited loaders run first, and
 * their results in the shared _printerDevice lists are then adjusted. Supplies get extra
 * capacities and three appended tray and paper entries, all read by SNMP at fixed OIDs. Counters
 * have one value cleared.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Implementa o objeto para a impressora Xerox 4112 EPS
    /// </summary>
    public class Xerox4112Eps : XeroxStatistics
    {

        public Xerox4112Eps(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Reads the value at the inherited OIDModel and removes the model prefix wherever it
            // occurs, so a reply of "Xerox 4112 EPS 1.0" yields "1.0"; a reply without the prefix
            // comes back unchanged.
            return SnmpHelper.GetResponse(OIDModel, _printerDevice).ToString().Replace("Xerox 4112 EPS ", "");
        }
        public override void LoadSuppliesList()
        {
            // Must run first, because the loop below only retypes and resizes entries that are
            // already in SuppliesList.
            base.LoadSuppliesList();


            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The match is case-insensitive, and a retyped entry still goes through the two
                // type checks below.
                if (supply.Description.ToLower().Contains("cleaning cartridge"))
                {
                    supply.Type = SupplyType.Cleanup;
                }

                if (supply.Type == SupplyType.Fuser)
                {
                    // The fuser and waste toner capacities come from fixed table rows, ending .5
                    // and .6, and not from the row of the supply being visited, so every Fuser
                    // entry gets the same value.
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.5", _printerDevice);
                }

                if (supply.Type == SupplyType.WasteToner)
                {
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.6", _printerDevice);
                }

            }


            // Three entries are appended from rows 1, 2 and 5 of a second table; each row's
            // description, capacity and remaining amount come from three different columns of that
            // row.
            Supply newSupply = new Supply();

            newSupply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.31.1.1.5.1.1", _printerDevice).ToString();
            newSupply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.31.1.1.7.1.1", _printerDevice);
            newSupply.Type = SupplyType.InputTray;
            newSupply.ColorantValue = "NoApply";
            newSupply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.31.1.1.8.1.1", _printerDevice);

            _printerDevice.SuppliesList.Add(newSupply);


            // Row 2 is typed Paper, while rows 1 and 5 are typed InputTray.
            newSupply = new Supply();

            newSupply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.31.1.1.5.1.2", _printerDevice).ToString();
            newSupply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.31.1.1.7.1.2", _printerDevice);
            newSupply.Type = SupplyType.Paper;
            newSupply.ColorantValue = "NoApply";
            newSupply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.31.1.1.8.1.2", _printerDevice);

            _printerDevice.SuppliesList.Add(newSupply);

            newSupply = new Supply();

            newSupply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.31.1.1.5.1.5", _printerDevice).ToString();
            newSupply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.31.1.1.7.1.5", _printerDevice);
            newSupply.Type = SupplyType.InputTray;
            newSupply.ColorantValue = "NoApply";
            newSupply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.31.1.1.8.1.5", _printerDevice);

            _printerDevice.SuppliesList.Add(newSupply);


        }
        public override void LoadCountersList()
        {
            base.LoadCountersList();


            foreach (var counter in _printerDevice.CountersList)
            {
                // Only the mono count of this counter is cleared; its Color value stays as the
                // base loader set it.
                if (counter.Type == Counters.CounterType.MetroPrintedPagesPrinter)
                {
                    counter.Mono = 0;
                }
            }
        }

    }
}
