/*
 * Harmony prefix on WebClient.DownloadString(Uri) that returns one of two stored byte arrays,
 * decoded as Latin-1, instead of downloading anything.
 */
using HarmonyLib;
using System.Net;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    [HarmonyPatch(typeof(WebClient), "DownloadString", typeof(System.Uri))]
    public class WebClientPatch
    {
        public static byte[] WebCounters;
        public static byte[] WebSupplies;

        static bool Prefix(ref string __result, System.Uri address)
        {
            // A path containing _equpadm in any letter case gets WebCounters; every other address,
            // for example /supplies, gets WebSupplies.
            if (address.AbsolutePath.ToLower().Contains("_equpadm"))
            {
                __result = Encoding.GetEncoding(28591).GetString(WebCounters);
            }
            else
            {
                __result = Encoding.GetEncoding(28591).GetString(WebSupplies);
            }
            return false;
        }
    }
}
