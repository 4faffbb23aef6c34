// Stand-in for Xceed.Compression (Xceed Compression for .NET): XceedCompressedStream's one-shot
// Compress/Decompress of a byte range, handing the deflate work on to System.IO.Compression.
//
// Block layout written by Compress and read by Decompress (all integers little-endian):
//   bytes 0-2  'X' 'C' 'S'            marker
//   byte  3    method                 8 = Deflated (CompressionMethod)
//   bytes 4-7  uncompressed length    Int32
//   bytes 8-11 CRC-32 (IEEE) of the uncompressed bytes
//   bytes 12-  raw deflate data (RFC 1951)
// Decompress rejects data that does not carry this header, whose deflate data is damaged, or whose
// length or CRC does not match, with InvalidDataException; 040's Manager relies on such a failure
// to try its second decryption.
using System;
using System.IO;
using System.IO.Compression;

namespace Xceed.Compression
{
    /// <summary>
    /// Compresses and decompresses whole byte ranges.
    /// </summary>
    public sealed class XceedCompressedStream
    {
        private const int HeaderLength = 12;

        private XceedCompressedStream()
        {
        }

        /// <summary>
        /// Compresses <paramref name="count"/> bytes of <paramref name="buffer"/> from
        /// <paramref name="offset"/> and returns the compressed block.
        /// </summary>
        public static byte[] Compress(byte[] buffer, int offset, int count, CompressionMethod method, CompressionLevel level)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (offset < 0 || count < 0 || offset + count > buffer.Length)
                throw new ArgumentOutOfRangeException("count");
            if (method != CompressionMethod.Deflated)
                throw new NotSupportedException("Compression method " + method + " is not supported.");

            using (MemoryStream output = new MemoryStream())
            {
                output.WriteByte((byte)'X');
                output.WriteByte((byte)'C');
                output.WriteByte((byte)'S');
                output.WriteByte((byte)method);
                WriteInt32(output, count);
                WriteInt32(output, (int)Crc32.Compute(buffer, offset, count));

                System.IO.Compression.CompressionLevel deflateLevel = level == CompressionLevel.Highest
                    ? System.IO.Compression.CompressionLevel.Optimal
                    : System.IO.Compression.CompressionLevel.Fastest;
                using (DeflateStream deflate = new DeflateStream(output, deflateLevel, true))
                {
                    deflate.Write(buffer, offset, count);
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// Decompresses the block held in <paramref name="count"/> bytes of
        /// <paramref name="buffer"/> from <paramref name="offset"/>.
        /// </summary>
        public static byte[] Decompress(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (offset < 0 || count < 0 || offset + count > buffer.Length)
                throw new ArgumentOutOfRangeException("count");
            if (count < HeaderLength || buffer[offset] != 'X' || buffer[offset + 1] != 'C' || buffer[offset + 2] != 'S')
                throw new InvalidDataException("The data is not a compressed block.");
            if (buffer[offset + 3] != (byte)CompressionMethod.Deflated)
                throw new InvalidDataException("Unknown compression method " + buffer[offset + 3] + ".");

            int length = ReadInt32(buffer, offset + 4);
            uint crc = (uint)ReadInt32(buffer, offset + 8);
            if (length < 0)
                throw new InvalidDataException("The compressed block header is damaged.");

            byte[] result = new byte[length];
            try
            {
                using (MemoryStream input = new MemoryStream(buffer, offset + HeaderLength, count - HeaderLength))
                using (DeflateStream inflate = new DeflateStream(input, CompressionMode.Decompress))
                {
                    int read = 0;
                    while (read < length)
                    {
                        int n = inflate.Read(result, read, length - read);
                        if (n == 0)
                            break;
                        read += n;
                    }
                    if (read != length || inflate.ReadByte() != -1)
                        throw new InvalidDataException("The compressed block length does not match its data.");
                }
            }
            catch (InvalidDataException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new InvalidDataException("The compressed data is damaged.", e);
            }

            if (Crc32.Compute(result, 0, result.Length) != crc)
                throw new InvalidDataException("The compressed block checksum does not match its data.");
            return result;
        }

        private static void WriteInt32(Stream stream, int value)
        {
            for (int i = 0; i < 4; i++)
                stream.WriteByte((byte)(value >> (8 * i)));
        }

        private static int ReadInt32(byte[] buffer, int index)
        {
            return buffer[index] | (buffer[index + 1] << 8) | (buffer[index + 2] << 16) | (buffer[index + 3] << 24);
        }

        private static class Crc32
        {
            private static readonly uint[] Table = BuildTable();

            private static uint[] BuildTable()
            {
                uint[] table = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[i] = c;
                }
                return table;
            }

            public static uint Compute(byte[] data, int offset, int count)
            {
                uint crc = 0xFFFFFFFFu;
                for (int i = offset; i < offset + count; i++)
                    crc = Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
                return crc ^ 0xFFFFFFFFu;
            }
        }
    }
}
