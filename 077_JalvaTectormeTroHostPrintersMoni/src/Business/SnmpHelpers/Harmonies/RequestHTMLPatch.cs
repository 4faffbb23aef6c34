/*
 * Harmony prefix that makes HttpInspector.RequestHTML return PhysicalFile decoded as Latin-1 (code
 * page 28591) instead of performing a request.
 */
using HarmonyLib;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    [HarmonyPatch(typeof(HttpInspector), "RequestHTML")]
    public class RequestHTMLPatch
    {
        public static byte[] PhysicalFile;

        static bool Prefix(ref string __result)
        {
            __result = Encoding.GetEncoding(28591).GetString(PhysicalFile);
            return false;
        }
    }
}
