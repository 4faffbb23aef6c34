using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Links values read from the Lexmark web pages to the supplies read over SNMP.
    /// </summary>
    public static class LexmarkWebWrapper
    {
        /// <summary>
        /// First supply whose description contains the key, ignoring case; null when none does.
        /// </summary>
        public static Supply GetTarget(List<Supply> supplies, string key)
        {
            if (supplies == null)
                return null;

            foreach (Supply supply in supplies)
            {
                if (supply.Description != null && supply.Description.ToLower().Contains(key.ToLower()))
                    return supply;
            }

            return null;
        }
    }
}
