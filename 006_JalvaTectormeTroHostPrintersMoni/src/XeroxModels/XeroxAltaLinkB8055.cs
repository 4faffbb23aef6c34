/*
 * Specializes the Xerox statistics for a multifunction model reported as monochrome. The
 * capability overrides set fixed flags instead of querying the device. The list loaders call the
 * base loaders first and then correct the entries stored in _printerDevice. Supplies are retyped
 * and their descriptions split into name and part number; counters are cleared, filtered and
 * extended with a copy counter read by SNMP.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Statistic.SNMPHelpers;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Linq;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Implementa o objeto para a impressora Xerox Altalink B8055
    /// </summary>
    public class XeroxAltaLinkB8055 : XeroxStatistics
    {
        public XeroxAltaLinkB8055(PrinterDevice printerDevice)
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
            // Color is the only capability reported as false.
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


        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Order matters: a FuserKit mentioning "roller" becomes FuserRoll first, so the
                // "print" test below no longer sees it as a FuserKit.
                if (supply.Type == SupplyType.FuserKit && supply.Description.ToLower().Contains("roller"))
                {
                    supply.Type = SupplyType.FuserRoll;
                }
                // ToLower needs a non-null SerialNumber here; a serial containing "unknown" is
                // cleared.
                if (supply.SerialNumber.ToLower().Contains("unknown"))
                {
                    supply.SerialNumber = string.Empty;
                }

                if (supply.Type == SupplyType.FuserKit && supply.Description.ToLower().Contains("print"))
                {
                    supply.Type = SupplyType.Toner;
                }

                // Plain Fuser entries are also reported as FuserRoll.
                if (supply.Type == SupplyType.Fuser)
                {
                    supply.Type = SupplyType.FuserRoll;
                }

                // The description is trimmed before parsing, so a trailing space is never taken as
                // the last space below.
                supply.Description = supply.Description.Trim();

                // Example: "Drum Cartridge, PN ZZ99" has its last space at 18 and length 23, so
                // iPosTo is 5, PartNumber is "ZZ99" and Description becomes "Drum Cartridge
                // (ZZ99)".
                if (supply.Description.ToLower().IndexOf(", pn") > -1)
                {
                    int iPos;
                    int iPosTo;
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
                        // With "110 v" and a "(", the part number runs from 14 characters before
                        // the last space up to the last "(".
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

        public override void LoadCountersList()
        {
            base.LoadCountersList();


            // Iterating a ToList copy lets Remove change the real list inside the same loop, so
            // every ScanBackOnDevice counter is dropped, not only the first.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type == Counters.CounterType.MetroPrintedPagesPrinter)
                {
                    // The pages counter stays in the list with Mono and Color zeroed.
                    counter.Mono = 0;
                    counter.Color = 0;
                }
                if (counter.Type == Counters.CounterType.ScanBackOnDevice)
                {
                    _printerDevice.CountersList.Remove(counter);
                }
            }

            JalvaTec.tormeTro.Host.Business.Counters.Counter newCounter = new Counter(CounterType.ImpressoesCopiaPrinter);
            // The copy counter carries only a Total, read from one device OID. It is added after
            // the filtering, so the filtering never touches it.
            newCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.11", _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);
        }
    }
}
