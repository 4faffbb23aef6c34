/*
 * Sets this model's capability flags to fixed values and derives its supplies from the HL5340D
 * loader. It removes the first ink entry described as toner/ink and the first fuser kit whose
 * description contains " unit". It also refreshes MaxCapacity on belt and drum entries from two
 * SNMP values. The constructor creates a trace helper tagged with the device's address name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class MFC8912DW : BrotherStatistics
    {
        private Host.Business.Tracer.TraceHelper _trace;

        public MFC8912DW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _trace = new Host.Business.Tracer.TraceHelper("Monitoration", _printerDevice.AddressName);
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
            new HL5340D(_printerDevice).LoadSuppliesList();

            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                // Both the type and the text must match, and the break after Remove keeps the
                // foreach enumerator valid.
                if (sup.Type == SupplyType.Ink && sup.Description.ToLower().Contains("toner/ink"))
                {
                    _printerDevice.SuppliesList.Remove(sup);
                    break;
                }
            }

            // This pass ends at the removal, so belt and drum entries that come after the removed
            // fuser kit keep their existing MaxCapacity.
            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                if (sup.Type == SupplyType.FuserKit && sup.Description.ToLower().Contains(" unit"))                    
                {
                    _printerDevice.SuppliesList.Remove(sup);
                    break;
                }

                if (sup.Description.ToLower().Contains("belt"))
                {
                    // A reply that Convert.ToInt32 cannot handle is swallowed, which leaves that
                    // entry's MaxCapacity unchanged.
                    try
                    {
                        sup.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(@".1.3.6.1.2.1.43.11.1.1.8.1.6",PrinterDevice));
                    }
                    catch
                    {
                    }
                }

                if (sup.Description.ToLower().Contains("drum"))
                {
                    try
                    {
                        sup.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(@".1.3.6.1.2.1.43.11.1.1.8.1.7", PrinterDevice));
                    }
                    catch
                    {
                    }
                }
            }
        }        
    }
}
