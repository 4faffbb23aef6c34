// Stand-in for the cloud services the host calls: the NSU import API (015 SyncFilesApi and
// FilesInputStatusControllerApi, base {server}import-files/) that receives the directory sync
// files (.nsu) of the LDAP sync.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// The NSU import API under import-files/. Data: DATA/nsu/enterprises.json, the JSON array of
    /// the enterprise keys the server knows. A batch lives in DATA/nsu/batches/{id}/: batch.json
    /// (EnterpriseKey, HostStrongName, FilesCount, Status) and the files sent to it under files/.
    /// Status numbers are the server's: 0 created, 1 files received, 2 files processed, 8
    /// canceled, 16 failed. Finishing a batch processes it at once: it is processed when every
    /// announced file arrived and failed otherwise. Errors answer 400 with the server's messages
    /// ("Invalid batch id.", "Batch is already complete.").
    /// </summary>
    public class NsuArea : ICloudArea
    {
        private const string Root = "import-files/api/";
        private const int Created = 0;
        private const int FilesReceived = 1;
        private const int FilesProcessed = 2;
        private const int Canceled = 8;
        private const int Failed = 16;
        private static readonly object BatchesSync = new object();

        public string Name => "nsu";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "GET", Root + "status/is-working", request => CloudResponse.Text("true", "application/json; charset=utf-8"));
            routes.Add(this, "GET", Root + "status/enterprise-exists/{key}", request =>
                CloudResponse.Text(EnterpriseExists(server, request.RouteValues["key"]) ? "true" : "false", "application/json; charset=utf-8"));

            routes.Add(this, "POST", Root + "files/sync/start-batch", request =>
            {
                JObject command = request.BodyAsObject();
                string enterpriseKey = command.Value<string>("EnterpriseKey");
                if (!EnterpriseExists(server, enterpriseKey))
                    return CloudResponse.Error(400, "400", "Enterprise not found.");

                Guid batchID = Guid.NewGuid();
                JObject batch = new JObject
                {
                    ["EnterpriseKey"] = enterpriseKey,
                    ["HostStrongName"] = command.Value<string>("HostStrongName"),
                    ["FilesCount"] = command.Value<int?>("FilesCount") ?? 0,
                    ["Status"] = Created
                };
                lock (BatchesSync)
                    WriteBatch(server, batchID.ToString(), batch);
                return CloudResponse.Json(new { BatchID = batchID });
            });

            routes.Add(this, "POST", Root + "files/sync/send", request => OnBatch(server, request, (id, batch, command) =>
            {
                int status = batch.Value<int>("Status");
                if (status != Created && status != FilesReceived)
                    return CloudResponse.Error(400, "400", "Batch is already complete.");

                string fileName = Path.GetFileName(command.Value<string>("FileName") ?? string.Empty);
                string content = command.Value<string>("File");
                if (fileName.Length == 0 || content == null)
                    return CloudResponse.Error(400, "400", "File name and content are required.");

                string path = server.DataPath("nsu", "batches", id, "files", fileName);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, Convert.FromBase64String(content));
                batch["Status"] = FilesReceived;
                WriteBatch(server, id, batch);
                return CloudResponse.Json(new { });
            }));

            routes.Add(this, "POST", Root + "files/sync/finish-batch", request => OnBatch(server, request, (id, batch, command) =>
            {
                int status = batch.Value<int>("Status");
                if (status != Created && status != FilesReceived)
                    return CloudResponse.Error(400, "400", "Batch is already complete.");

                batch["Status"] = ReceivedFiles(server, id) == batch.Value<int>("FilesCount") ? FilesProcessed : Failed;
                WriteBatch(server, id, batch);
                return CloudResponse.Json(new { });
            }));

            routes.Add(this, "POST", Root + "files/sync/cancel-batch", request => OnBatch(server, request, (id, batch, command) =>
            {
                int status = batch.Value<int>("Status");
                if (status != Created && status != FilesReceived)
                    return CloudResponse.Error(400, "400", "Batch is already complete.");

                batch["Status"] = Canceled;
                WriteBatch(server, id, batch);
                return CloudResponse.Json(new { });
            }));

            routes.Add(this, "GET", Root + "files/sync/batch/{id}/status", request =>
            {
                Guid batchID;
                JObject batch = null;
                lock (BatchesSync)
                {
                    if (Guid.TryParse(request.RouteValues["id"], out batchID))
                        batch = ReadBatch(server, batchID.ToString());
                }
                return batch == null
                    ? CloudResponse.Error(404, "404", "Invalid batch id.")
                    : CloudResponse.Json(new { Status = batch.Value<int>("Status") });
            });
        }

        /// <summary>
        /// Runs a batch command: the body's BatchID must name a batch of the body's EnterpriseKey.
        /// </summary>
        private static CloudResponse OnBatch(CloudServer server, CloudRequest request, Func<string, JObject, JObject, CloudResponse> action)
        {
            JObject command = request.BodyAsObject();
            Guid batchID;
            lock (BatchesSync)
            {
                JObject batch = Guid.TryParse(command.Value<string>("BatchID"), out batchID) ? ReadBatch(server, batchID.ToString()) : null;
                if (batch == null || batch.Value<string>("EnterpriseKey") != command.Value<string>("EnterpriseKey"))
                    return CloudResponse.Error(400, "400", "Invalid batch id.");
                return action(batchID.ToString(), batch, command);
            }
        }

        private static bool EnterpriseExists(CloudServer server, string enterpriseKey)
        {
            string enterprises = server.ReadData("nsu", "enterprises.json");
            return !string.IsNullOrEmpty(enterpriseKey) && enterprises != null
                && JArray.Parse(enterprises).Values<string>().Contains(enterpriseKey);
        }

        private static int ReceivedFiles(CloudServer server, string id)
        {
            string folder = server.DataPath("nsu", "batches", id, "files");
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Length : 0;
        }

        private static JObject ReadBatch(CloudServer server, string id)
        {
            string batch = server.ReadData("nsu", "batches", id, "batch.json");
            return batch == null ? null : JObject.Parse(batch);
        }

        private static void WriteBatch(CloudServer server, string id, JObject batch)
        {
            server.WriteData(batch.ToString(Formatting.Indented), "nsu", "batches", id, "batch.json");
        }
    }
}
