/*
 * Specializes the Xerox statistics for a multifunction model reported as monochrome. The
 * capability flags are fixed constants, and both list loaders adjust what the base loaders stored
 * in _printerDevice. Counters get the same filtering and the same copy and fax OIDs as the B8075
 * class. Supplies are retyped, placeholder serials are cleared and part numbers are split from
 * descriptions.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Statistic.SNMPHelpers;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Linq;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxAltaLinkB8090 : XeroxStatistics
    {
        public XeroxAltaLinkB8090(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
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
            // Color is reported as false without querying the device.
            _printerDevice.IsColor = false;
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
            base.LoadCountersList();

            // Walking a ToList copy allows every ScanBackOnDevice counter to be removed from the
            // live list during the loop.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type == Counters.CounterType.MetroPrintedPagesPrinter)
                {
                    // The pages counter remains in the list with both values zeroed.
                    counter.Mono = 0;
                    counter.Color = 0;
                }
                if (counter.Type == Counters.CounterType.ScanBackOnDevice)
                {
                    _printerDevice.CountersList.Remove(counter);
                }
            }

            // The copy and fax totals are read from OIDs ending .11 and .12 after the filtering,
            // so neither new counter can be removed by it.
            JalvaTec.tormeTro.Host.Business.Counters.Counter newCounter = new Counter(CounterType.ImpressoesCopiaPrinter);
            newCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.11", _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);

            newCounter = new Counter(CounterType.ImpressoesFaxPrinter);
            newCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                // A FuserKit mentioning "print" becomes Toner, but unlike the B8075 rule its
                // ColorantValue is left unchanged.
                if (supply.Type == SupplyType.FuserKit && supply.Description.ToLower().Contains("print"))
                {
                    supply.Type = SupplyType.Toner;
                }

                if (supply.Type == SupplyType.Fuser)
                {
                    // Plain Fuser entries are reported as FuserRoll.
                    supply.Type = SupplyType.FuserRoll;
                }
                // SerialNumber must not be null here; a value containing "unknown" becomes empty.
                if (supply.SerialNumber.ToLower().Contains("unknown"))
                {
                    supply.SerialNumber = string.Empty;
                }
                // Trimming first keeps a trailing space from being taken as the last space below.
                supply.Description = supply.Description.Trim();

                if (supply.Description.ToLower().IndexOf(", pn") > -1)
                {
                    int iPos;
                    int iPosTo;
                    // Example: "Toner, PN AB12" has its last space at 9 and length 14, so iPosTo
                    // is 5, PartNumber is "AB12" and Description becomes "Toner (AB12)".
                    iPos = supply.Description.LastIndexOf(" ");
                    iPosTo = supply.Description.Length;

                    if (supply.Description.IndexOf("(") == -1)
                    {
                        iPosTo = supply.Description.Length - iPos;

                        string strData;
                        strData = supply.Description.Substring(iPos, iPosTo).Trim();
                        supply.PartNumber = strData;
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                    }
                    else if (supply.Description.ToLower().IndexOf("110 v") > -1)
                    {
                        // In the "110 v" case, the part number spans from 14 characters before the
                        // last space to the last "(", and the description is cut at the first
                        // comma as above.
                        iPos = iPos - 14;
                        iPosTo = supply.Description.LastIndexOf("(");
                        supply.PartNumber = supply.Description.Substring(iPos, iPosTo - iPos).Trim();
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                    }
                    else
                    {
                        iPosTo = supply.Description.IndexOf("(") - iPos;
                    }
                }
            }

        }
    }
}
