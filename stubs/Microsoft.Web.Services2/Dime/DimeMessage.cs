// Stand-in for Microsoft.Web.Services2 (WSE 2.0): DIME framing of a SOAP message with attachments.
//
// Wire form (DIME, draft-nielsen-dime-02, as WSE 2.0 sends it): an HTTP POST (or response) with
// "Content-Type: application/dime" whose body is a sequence of records. The first record holds the
// SOAP envelope (TYPE_T 0x02 absolute URI, type "http://schemas.xmlsoap.org/soap/envelope/"), each
// further record one attachment (TYPE_T 0x01 media type, e.g. "text/plain"), in the order of
// SoapContext.Attachments; ids are "uuid:<guid>". Each record is:
//   byte 0      VERSION (5 bits, = 1) | MB (message begin) | ME (message end) | CF (chunked)
//               i.e. 0x08 | MB << 2 | ME << 1 | CF
//   byte 1      TYPE_T << 4 (low 4 bits reserved, 0)
//   bytes 2-3   OPTIONS_LENGTH, bytes 4-5 ID_LENGTH, bytes 6-7 TYPE_LENGTH (big-endian UInt16)
//   bytes 8-11  DATA_LENGTH (big-endian UInt32)
//   OPTIONS, ID (ASCII), TYPE (ASCII), DATA, each padded with zero bytes to a multiple of 4.
// This stand-in writes unchunked records; it reads chunked ones too (the chunks after the first
// carry TYPE_T 0x00 and no id or type). A message without attachments is sent as plain SOAP
// ("text/xml").
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Web.Services2.Dime
{
    internal sealed class DimeRecord
    {
        internal const string SoapEnvelopeType = "http://schemas.xmlsoap.org/soap/envelope/";

        public string Id;
        public string Type;
        public int TypeFormat;
        public byte[] Data;
    }

    internal static class DimeMessage
    {
        internal const string ContentType = "application/dime";

        public static void Write(Stream output, IList<DimeRecord> records)
        {
            for (int i = 0; i < records.Count; i++)
            {
                DimeRecord record = records[i];
                byte[] id = Encoding.ASCII.GetBytes(record.Id ?? string.Empty);
                byte[] type = Encoding.ASCII.GetBytes(record.Type ?? string.Empty);
                byte[] data = record.Data ?? new byte[0];

                int flags = 0x08;
                if (i == 0)
                    flags |= 0x04;
                if (i == records.Count - 1)
                    flags |= 0x02;
                output.WriteByte((byte)flags);
                output.WriteByte((byte)(record.TypeFormat << 4));
                WriteUInt16(output, 0);
                WriteUInt16(output, id.Length);
                WriteUInt16(output, type.Length);
                WriteUInt32(output, data.Length);
                WritePadded(output, id);
                WritePadded(output, type);
                WritePadded(output, data);
            }
        }

        public static List<DimeRecord> Read(Stream input)
        {
            List<DimeRecord> records = new List<DimeRecord>();
            DimeRecord chunked = null;
            MemoryStream chunks = null;
            bool end = false;
            while (!end)
            {
                byte[] header = ReadExactly(input, 12);
                if ((header[0] >> 3) != 1)
                    throw new InvalidDataException("Unsupported DIME version " + (header[0] >> 3) + ".");
                bool chunk = (header[0] & 0x01) != 0;
                end = (header[0] & 0x02) != 0;
                int typeFormat = header[1] >> 4;
                int optionsLength = (header[2] << 8) | header[3];
                int idLength = (header[4] << 8) | header[5];
                int typeLength = (header[6] << 8) | header[7];
                long dataLength = ((long)header[8] << 24) | ((long)header[9] << 16) | ((long)header[10] << 8) | header[11];
                if (dataLength > int.MaxValue)
                    throw new InvalidDataException("DIME record too large.");

                ReadPadded(input, optionsLength);
                string id = Encoding.ASCII.GetString(ReadPadded(input, idLength));
                string type = Encoding.ASCII.GetString(ReadPadded(input, typeLength));
                byte[] data = ReadPadded(input, (int)dataLength);

                if (chunked == null)
                {
                    chunked = new DimeRecord { Id = id, Type = type, TypeFormat = typeFormat };
                    chunks = new MemoryStream();
                }
                chunks.Write(data, 0, data.Length);
                if (!chunk)
                {
                    chunked.Data = chunks.ToArray();
                    records.Add(chunked);
                    chunked = null;
                }
            }
            if (chunked != null)
                throw new InvalidDataException("The DIME message ends inside a chunked record.");
            return records;
        }

        private static void WriteUInt16(Stream output, int value)
        {
            output.WriteByte((byte)(value >> 8));
            output.WriteByte((byte)value);
        }

        private static void WriteUInt32(Stream output, int value)
        {
            output.WriteByte((byte)(value >> 24));
            output.WriteByte((byte)(value >> 16));
            output.WriteByte((byte)(value >> 8));
            output.WriteByte((byte)value);
        }

        private static void WritePadded(Stream output, byte[] bytes)
        {
            output.Write(bytes, 0, bytes.Length);
            for (int pad = (4 - bytes.Length % 4) % 4; pad > 0; pad--)
                output.WriteByte(0);
        }

        private static byte[] ReadPadded(Stream input, int length)
        {
            byte[] value = ReadExactly(input, length);
            ReadExactly(input, (4 - length % 4) % 4);
            return value;
        }

        private static byte[] ReadExactly(Stream input, int length)
        {
            byte[] buffer = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = input.Read(buffer, read, length - read);
                if (n == 0)
                    throw new InvalidDataException("The DIME message is truncated.");
                read += n;
            }
            return buffer;
        }
    }
}
