/*
 * Loads supplies through the base class, then reclassifies entries in the device's SuppliesList by
 * their description. A case-insensitive match on either of two keywords marks a supply as a
 * photoconductor kit, and a match on another pair marks it as a developer unit.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.HttpInspectors;

using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels.LexmarkWebParser;
using JalvaTec.Core.Net.Protocols.SNMP;
using System.Net.Sockets;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    class LexmarkC6160 : LexmarkStatistics
    {
   
        public LexmarkC6160(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("fotocondutor") || s.Description.ToLower().Contains("photoconductor"))
                    s.Type = SupplyType.PhotoconductorKit;

                // The two checks are independent, so a description matching both pairs ends up as
                // DeveloperUnit because this assignment runs second.
                if (s.Description.ToLower().Contains("fotorrevel") || s.Description.ToLower().Contains("developer"))
                    s.Type = SupplyType.DeveloperUnit;
            }
        }
    }
}
