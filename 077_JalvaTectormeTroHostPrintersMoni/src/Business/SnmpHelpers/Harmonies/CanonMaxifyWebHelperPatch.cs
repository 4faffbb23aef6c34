/*
 * Harmony prefix that replaces CanonMaxifyWebHelper.GetMaxfyCountersXml, returning the bytes held
 * in PhysicalFile as a string instead of running the original method.
 */
using HarmonyLib;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    [HarmonyPatch(typeof(CanonMaxifyWebHelper), "GetMaxfyCountersXml")]
    public class CanonMaxifyWebHelperPatch
    {
        public static byte[] PhysicalFile;

        static bool Prefix(ref string __result)
        {
            // Code page 28591 is Latin-1, so each byte becomes exactly one character.
            __result = Encoding.GetEncoding(28591).GetString(PhysicalFile);
            return false;
        }
    }
}
