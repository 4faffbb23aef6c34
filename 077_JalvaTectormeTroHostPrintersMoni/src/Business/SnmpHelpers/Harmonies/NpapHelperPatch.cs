/*
 * Harmony prefix that replaces NpapHelper.SendPacket with one of two stored byte arrays, chosen by
 * the packet being sent.
 */
using HarmonyLib;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    [HarmonyPatch(typeof(NpapHelper), "SendPacket")]
    public class NpapHelperPatch
    {
        public static byte[] fullpacketsupplies;
        public static byte[] npapsuppliesbytes;
        static bool Prefix(ref byte[] __result, byte[] packet)
        {
            // A packet equal byte for byte to NpapHelper.CMDSupplyInformation() gets
            // fullpacketsupplies; any other packet gets npapsuppliesbytes.
            if (packet.SequenceEqual(NpapHelper.CMDSupplyInformation()))
            {
                __result = fullpacketsupplies;
            }
            else
            {
                __result = npapsuppliesbytes;
            }
            return false;
        }
    }
}
