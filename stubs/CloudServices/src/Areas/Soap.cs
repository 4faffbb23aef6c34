// Stand-in for the cloud services the host calls: the SOAP 1.1 plumbing the stand-in's ASMX
// services share (envelopes, faults, and WSE 2.0 DIME requests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// SOAP 1.1 document/literal requests and answers of the stand-in's ASMX services.
    /// </summary>
    internal static class Soap
    {
        public const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// The operation element of the request's SOAP body. The request is either plain text/xml
        /// or application/dime: first record the envelope, then one record per attached file, as
        /// WSE 2.0 sends them; <paramref name="attachments"/> gets the attached files.
        /// </summary>
        public static XElement ReadOperation(CloudRequest request, out List<byte[]> attachments)
        {
            byte[] envelope = request.RawBody;
            attachments = new List<byte[]>();
            if ((request.Header("content-type") ?? string.Empty).StartsWith("application/dime", StringComparison.OrdinalIgnoreCase))
            {
                List<byte[]> records = ReadDime(request.RawBody);
                envelope = records[0];
                attachments.AddRange(records.Skip(1));
            }

            using (MemoryStream stream = new MemoryStream(envelope))
                return XDocument.Load(stream).Root.Element(XName.Get("Body", SoapNamespace)).Elements().First();
        }

        /// <summary>
        /// A SOAP fault (status 500) with <paramref name="code"/> and <paramref name="message"/>,
        /// and <paramref name="detail"/> when given.
        /// </summary>
        public static CloudResponse Fault(string code, string message, XElement detail = null)
        {
            return Envelope(new XElement(XName.Get("Fault", SoapNamespace),
                new XElement("faultcode", code),
                new XElement("faultstring", message),
                detail), 500);
        }

        /// <summary>
        /// The SOAP envelope around <paramref name="body"/>, UTF-8 text/xml; the envelope declares
        /// the soap prefix and then any <paramref name="declarations"/>.
        /// </summary>
        public static CloudResponse Envelope(XElement body, int status, params XAttribute[] declarations)
        {
            XDocument document = new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XElement(XName.Get("Envelope", SoapNamespace),
                    new XAttribute(XNamespace.Xmlns + "soap", SoapNamespace),
                    declarations,
                    new XElement(XName.Get("Body", SoapNamespace), body)));
            using (StringWriter writer = new Utf8StringWriter())
            {
                document.Save(writer, SaveOptions.DisableFormatting);
                return CloudResponse.Text(writer.ToString(), "text/xml; charset=utf-8", status);
            }
        }

        /// <summary>
        /// The data of each record of a DIME message (chunked records joined): 12-byte header
        /// (version and flags, TYPE_T, then big-endian OPTIONS, ID and TYPE lengths and DATA
        /// length), then options, id, type and data, each padded to 4 bytes.
        /// </summary>
        public static List<byte[]> ReadDime(byte[] message)
        {
            List<byte[]> records = new List<byte[]>();
            MemoryStream chunks = null;
            int position = 0;
            bool end = false;
            while (!end)
            {
                bool chunked = (message[position] & 0x01) != 0;
                end = (message[position] & 0x02) != 0;
                int optionsLength = (message[position + 2] << 8) | message[position + 3];
                int idLength = (message[position + 4] << 8) | message[position + 5];
                int typeLength = (message[position + 6] << 8) | message[position + 7];
                int dataLength = (message[position + 8] << 24) | (message[position + 9] << 16) | (message[position + 10] << 8) | message[position + 11];
                position += 12 + Padded(optionsLength) + Padded(idLength) + Padded(typeLength);

                if (chunks == null)
                    chunks = new MemoryStream();
                chunks.Write(message, position, dataLength);
                position += Padded(dataLength);
                if (!chunked)
                {
                    records.Add(chunks.ToArray());
                    chunks = null;
                }
            }
            return records;
        }

        /// <summary>
        /// One unchunked DIME record: VERSION 1 with the MB/ME flags, TYPE_T, big-endian lengths of
        /// options (none), id, type and data, then id, type and data padded to 4 bytes.
        /// </summary>
        public static void WriteDimeRecord(Stream output, bool first, bool last, int typeFormat, string type, byte[] data)
        {
            byte[] id = Encoding.ASCII.GetBytes("uuid:" + Guid.NewGuid().ToString("D"));
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            output.WriteByte((byte)(0x08 | (first ? 0x04 : 0) | (last ? 0x02 : 0)));
            output.WriteByte((byte)(typeFormat << 4));
            output.Write(new byte[] { 0, 0, (byte)(id.Length >> 8), (byte)id.Length, (byte)(typeBytes.Length >> 8), (byte)typeBytes.Length }, 0, 6);
            output.Write(new[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length }, 0, 4);
            foreach (byte[] part in new[] { id, typeBytes, data })
            {
                output.Write(part, 0, part.Length);
                output.Write(new byte[Padded(part.Length) - part.Length], 0, Padded(part.Length) - part.Length);
            }
        }

        /// <summary>
        /// <paramref name="length"/> rounded up to a multiple of 4, as DIME pads its fields.
        /// </summary>
        private static int Padded(int length)
        {
            return (length + 3) / 4 * 4;
        }

        private sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => new UTF8Encoding(false);
        }
    }
}
