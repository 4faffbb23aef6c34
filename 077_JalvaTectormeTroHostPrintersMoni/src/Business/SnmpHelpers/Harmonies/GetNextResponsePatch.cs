/*
 * Harmony prefix that routes SnmpHelper.GetNextResponse to the static helper field, which must be
 * assigned before the patch fires.
 */
using HarmonyLib;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    [HarmonyPatch(typeof(SnmpHelper), "GetNextResponse")]
    public class GetNextResponsePatch
    {
        public static ISnmpHelper helper;
        static bool Prefix(ref object __result, ref string oid, PrinterDevice printerDevice)
        {
            // oid is passed by ref, so whatever the helper writes to it reaches the caller of the
            // patched method.
            __result = helper.GetNextResponse(ref oid);
            return false;
        }
    }
}
