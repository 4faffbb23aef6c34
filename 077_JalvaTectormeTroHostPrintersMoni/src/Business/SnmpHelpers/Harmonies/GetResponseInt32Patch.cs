/*
 * Harmony prefix that answers SnmpHelper.GetResponseInt32 from the static helper field, which must
 * be assigned before use.
 */
using HarmonyLib;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    /// <summary>
    /// The parameter types pick the GetResponseInt32 overload taking a string and a PrinterDevice,
    /// so other overloads stay unpatched.
    /// </summary>
    [HarmonyPatch(typeof(SnmpHelper), "GetResponseInt32", typeof(string), typeof(PrinterDevice))]
    public class GetResponseInt32Patch
    {
        public static ISnmpHelper helper;
        static bool Prefix(ref int __result, string oid, PrinterDevice printerDevice)
        {
            __result = helper.GetResponseInt32(oid);
            return false;
        }
    }
}
