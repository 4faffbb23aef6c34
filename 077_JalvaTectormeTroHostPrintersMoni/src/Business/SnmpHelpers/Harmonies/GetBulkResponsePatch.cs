/*
 * Harmony prefix that sends SnmpHelper.GetBulkResponse calls to the ISnmpHelper in the static
 * helper field, which must be assigned before the patched method runs.
 */
using HarmonyLib;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    [HarmonyPatch(typeof(SnmpHelper), "GetBulkResponse")]
    public class GetBulkResponsePatch
    {
        public static ISnmpHelper helper;
        static bool Prefix(ref object __result, string[] oids, int nonRepeaters, int maxRepetitions, PrinterDevice printerDevice)
        {
            // Only oids and maxRepetitions are passed on; nonRepeaters and printerDevice are
            // ignored.
            __result = helper.GetBulkResponse(oids, maxRepetitions);
            return false;
        }
    }
}
