/*
 * Harmony prefix that answers SnmpHelper.GetResponse from the static helper field, which must be
 * assigned first.
 */
using HarmonyLib;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    [HarmonyPatch(typeof(SnmpHelper), "GetResponse")]
    class GetResponsePatch
    {
        public static ISnmpHelper helper;
        static bool Prefix(ref object __result, string oid, PrinterDevice printerDevice)
        {
            // The result depends only on oid; printerDevice is ignored.
            __result = helper.GetResponse(oid);
            return false;
        }
    }
}
