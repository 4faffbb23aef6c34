/*
 * Supplies the 34 port numbers the tool tests. A new list is built on each call, so callers may
 * change it freely.
 */
using System.Collections.Generic;

namespace tormeTro.Host.Tools.TroubleshootTool.PortsModule
{
    public class Ports
    {
        public static List<int> GetPortList()
        {
            return new List<int>()
            {
                80, 161, 162, 163, 427, 443, 445, 1433, 4915, 5211, 5212, 5353, 5432, 5656,
                6001, 6006, 6030, 6031, 6032, 6045, 7070, 7171, 8080, 8081, 14442, 14443,
                14444, 14445, 14446, 49629, 56561, 56562, 56563, 56564
            };
        }
    }
}
