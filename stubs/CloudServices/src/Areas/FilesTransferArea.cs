// Stand-in for the cloud services the host calls: the data center's FilesTransfer SOAP services
// (054's WsNsl/WsNpa proxies, 044's and 045's connection and key tests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// POST nHWS_5/FilesTransfer.asmx (print, status, import and credential files) and POST
    /// nAWS_5/Filestransfer.asmx (event files): SOAP 1.1 document/literal, the request either plain
    /// text/xml or application/dime (first record the envelope, then one record per attached file,
    /// as WSE 2.0 sends them). Operations:
    /// IsItWorking, IsItWorkingAttach: true.
    /// ExistsEnterprise(enterpriseKey): false for every key. Enterprise keys are checked by the
    /// data center alone, so this stand-in knows none.
    /// UploadFilesToInput(files, enterpriseKey, fileType): keeps attachment i under the name
    /// files[i] as DATA/filestransfer/received/{service}/{fileType}/{name}; false when the number of
    /// attachments and names differ.
    /// ConfirmUploadedFiles(files, enterpriseKey): the names of files not kept (none when all
    /// arrived).
    /// </summary>
    public class FilesTransferArea : ICloudArea
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        public string Name => "filestransfer";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "POST", "nHWS_5/FilesTransfer.asmx", request => Serve(server, "nHWS_5", request));
            routes.Add(this, "POST", "nAWS_5/Filestransfer.asmx", request => Serve(server, "nAWS_5", request));
        }

        private static CloudResponse Serve(CloudServer server, string service, CloudRequest request)
        {
            byte[] envelope = request.RawBody;
            List<byte[]> attachments = new List<byte[]>();
            if ((request.Header("content-type") ?? string.Empty).StartsWith("application/dime", StringComparison.OrdinalIgnoreCase))
            {
                List<byte[]> records = ReadDime(request.RawBody);
                envelope = records[0];
                attachments.AddRange(records.Skip(1));
            }

            XElement operation;
            using (MemoryStream stream = new MemoryStream(envelope))
                operation = XDocument.Load(stream).Root.Element(XName.Get("Body", SoapNamespace)).Elements().First();
            XNamespace ns = operation.Name.Namespace;
            string[] files = operation.Element(ns + "files") == null
                ? new string[0]
                : operation.Element(ns + "files").Elements(ns + "string").Select(e => e.Value).ToArray();

            switch (operation.Name.LocalName)
            {
                case "IsItWorking":
                case "IsItWorkingAttach":
                    return Result(operation, "true");
                case "ExistsEnterprise":
                    return Result(operation, "false");
                case "UploadFilesToInput":
                    if (attachments.Count != files.Length)
                        return Result(operation, "false");
                    string fileType = (string)operation.Element(ns + "fileType");
                    for (int i = 0; i < files.Length; i++)
                    {
                        string path = server.DataPath("filestransfer", "received", service, fileType, Path.GetFileName(files[i]));
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        File.WriteAllBytes(path, attachments[i]);
                    }
                    return Result(operation, "true");
                case "ConfirmUploadedFiles":
                    string folder = server.DataPath("filestransfer", "received", service);
                    string[] missing = files.Where(name => !Directory.Exists(folder)
                        || Directory.GetFiles(folder, Path.GetFileName(name), SearchOption.AllDirectories).Length == 0).ToArray();
                    return Result(operation, missing.Select(name => new XElement(ns + "string", name)));
                default:
                    return Fault("Unknown operation " + operation.Name.LocalName);
            }
        }

        private static CloudResponse Result(XElement operation, object content)
        {
            XNamespace ns = operation.Name.Namespace;
            string name = operation.Name.LocalName;
            return Envelope(new XElement(ns + (name + "Response"), new XElement(ns + (name + "Result"), content)), 200);
        }

        private static CloudResponse Fault(string message)
        {
            return Envelope(new XElement(XName.Get("Fault", SoapNamespace),
                new XElement("faultcode", "soap:Client"),
                new XElement("faultstring", message)), 500);
        }

        private static CloudResponse Envelope(XElement body, int status)
        {
            XDocument document = new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XElement(XName.Get("Envelope", SoapNamespace),
                    new XAttribute(XNamespace.Xmlns + "soap", SoapNamespace),
                    new XAttribute(XNamespace.Xmlns + "xsi", XsiNamespace),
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
        private static List<byte[]> ReadDime(byte[] message)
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
