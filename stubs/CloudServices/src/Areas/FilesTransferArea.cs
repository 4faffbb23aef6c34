// Stand-in for the cloud services the host calls: the data center's FilesTransfer SOAP services
// (054's WsNsl/WsNpa proxies, 044's and 045's connection and key tests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        private const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        public string Name => "filestransfer";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "POST", "nHWS_5/FilesTransfer.asmx", request => Serve(server, "nHWS_5", request));
            routes.Add(this, "POST", "nAWS_5/Filestransfer.asmx", request => Serve(server, "nAWS_5", request));
        }

        private static CloudResponse Serve(CloudServer server, string service, CloudRequest request)
        {
            List<byte[]> attachments;
            XElement operation = Soap.ReadOperation(request, out attachments);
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
                    return Soap.Fault("soap:Client", "Unknown operation " + operation.Name.LocalName);
            }
        }

        private static CloudResponse Result(XElement operation, object content)
        {
            XNamespace ns = operation.Name.Namespace;
            string name = operation.Name.LocalName;
            return Soap.Envelope(new XElement(ns + (name + "Response"), new XElement(ns + (name + "Result"), content)), 200,
                new XAttribute(XNamespace.Xmlns + "xsi", XsiNamespace));
        }
    }
}
