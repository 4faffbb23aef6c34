/*
 * Holds the byte helpers the privacy protocols share. One writes a 32-bit integer into a buffer,
 * most significant byte first, and the other compares two byte arrays for exact equality.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security
{
    /// <summary>
    /// Byte helpers shared by the privacy protocols.
    /// </summary>
    internal static class PrivacyMath
    {
        /// <summary>
        /// Writes value big-endian at offset.
        /// </summary>
        internal static void WriteInt32(byte[] target, int offset, int value)
        {
            // Each shift moves the wanted byte to the low eight bits, and the cast keeps only
            // those. For example, 0x01020304 at offset 0 writes 01 02 03 04, and -1 writes FF FF
            // FF FF.
            target[offset] = (byte)(value >> 24);
            target[offset + 1] = (byte)(value >> 16);
            target[offset + 2] = (byte)(value >> 8);
            target[offset + 3] = (byte)value;
        }

        internal static bool SameBytes(byte[] a, byte[] b)
        {
            // A null on either side gives false, even when both are null. Arrays of different
            // lengths also give false, and two empty arrays give true.
            if (a == null || b == null || a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
