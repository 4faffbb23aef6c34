/*
 * Harmony prefix that makes Statistic.DoPing return true for every address; returning false skips
 * the original, so description is left unchanged.
 */
using HarmonyLib;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    [HarmonyPatch(typeof(Statistic), "DoPing")]
    class DoPingPatch
    {
        static bool Prefix(ref bool __result, string ipAddress, ref string description)
        {
            __result = true;
            return false;
        }
    }
}
