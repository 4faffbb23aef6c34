/*
 * Harmony prefix that answers SnmpHelper.GetResponseArray from the static helper field, which must
 * be assigned before the patched method runs.
 */
using HarmonyLib;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    [HarmonyPatch(typeof(SnmpHelper), "GetResponseArray")]
    public class GetResponseArrayPatch
    {
        public static ISnmpHelper helper;
        static bool Prefix(ref object __result, string oid, PrinterDevice printerDevice)
        {
            // printerDevice is dropped, so the result depends only on oid.
            __result = helper.GetResponseArray(oid);
            return false;
        }
    }
}
