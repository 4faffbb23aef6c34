/*
 * Drives batch file synchronization with the 360 server's import-files service. The methods map to
 * the start-batch, send, finish-batch and cancel-batch endpoints and to batch/{id}/status. The
 * class holds no batch state, only the shared CustomWebClient, so the caller passes the batch Guid
 * itself. Commands are serialized with the invariant culture and POSTed under
 * import-files/api/files/sync/. Web errors are rethrown as Portal360ServerApiException with the
 * server's response body appended. A few known texts in that body map to typed exceptions or, for
 * CancelBatch, are ignored.
 */
using System;
using System.IO;
using System.Net;

using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using System.Globalization;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api
{
    /// <summary>
    /// Executes sync files POST and GET requests to the 360 server
    /// </summary>
    public class SyncFilesApi
    {
        private const string SYNC_FILES_API_ROUTE = "api/files/sync/";

        private const string FILE_INPUTS_API_ROUTE = "import-files/";

        private readonly string _serverDC;

        private readonly CustomWebClient _webClient;

        public SyncFilesApi(string serverAddress)
        {
            _serverDC = serverAddress + FILE_INPUTS_API_ROUTE;
            _webClient = new CustomWebClient();
        }

        public StartSyncFileBatchResultModel StartBatch(StartSyncFileBatchCommand command)
        {
            try
            {

                string commandSerialized = JsonHelper.Serialize(command, CultureInfo.InvariantCulture);

                string result = _webClient.ExecutePOSTOperation(_serverDC + SYNC_FILES_API_ROUTE + "start-batch", commandSerialized);

                // A body that cannot be parsed into StartSyncFileBatchResultModel ends in the
                // general handler below and is wrapped there.
                return JsonHelper.Deserialize<StartSyncFileBatchResultModel>(result);
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    string responseContent = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();

                    // The response body is appended because WebException.Message carries only the
                    // status text, not the server's explanation.
                    throw new Portal360ServerApiException("Error in SyncFilesDcAPI StartBatch: " + webEx.Message + "\r\n Server response: " + responseContent, webEx);
                }

                throw new Portal360ServerApiException("Error in SyncFilesDcAPI StartBatch: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                throw new Portal360ServerApiException("Error in SyncFilesDcAPI StartBatch: " + ex.Message, ex);
            }
        }

        public void FinishBatch(FinishSyncFileBatchCommand command)
        {
            try
            {
                string commandSerialized = JsonHelper.Serialize(command, CultureInfo.InvariantCulture);

                // The response body is not used; success means only that no exception was raised.
                string result = _webClient.ExecutePOSTOperation(_serverDC + SYNC_FILES_API_ROUTE + "finish-batch", commandSerialized);
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    string responseContent = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();

                    throw new Portal360ServerApiException("Error in SyncFilesDcAPI FinishBatch: " + webEx.Message + "\r\n Server response: " + responseContent, webEx);
                }

                throw new Portal360ServerApiException("Error in SyncFilesDcAPI FinishBatch: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                throw new Portal360ServerApiException("Error in SyncFilesDcAPI FinishBatch: " + ex.Message, ex);
            }
        }

        public void CancelBatch(CancelSyncFileBatchCommand command)
        {
            try
            {
                string commandSerialized = JsonHelper.Serialize(command, CultureInfo.InvariantCulture);

                string result = _webClient.ExecutePOSTOperation(_serverDC + SYNC_FILES_API_ROUTE + "cancel-batch", commandSerialized);
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    string responseContent = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();

                    // Matching is case-insensitive through ToLower and needs the trailing period;
                    // for example, a body containing Invalid Batch ID. yields
                    // InvalidSyncFileBatchID.
                    if (!string.IsNullOrWhiteSpace(responseContent) && responseContent.ToLower().Contains("invalid batch id."))
                        throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncFileBatchID);

                    // An already complete batch leaves nothing to cancel, so the method returns
                    // normally instead of throwing.
                    if (!string.IsNullOrWhiteSpace(responseContent) && responseContent.ToLower().Contains("batch is already complete."))
                        return;

                    // Any other error body, including a blank one, is appended to the message.
                    throw new Portal360ServerApiException("Error in SyncFilesDcAPI CancelBatch: " + webEx.Message + "\r\n Server response: " + responseContent, webEx);
                }

                throw new Portal360ServerApiException("Error in SyncFilesDcAPI CancelBatch: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                throw new Portal360ServerApiException("Error in SyncFilesDcAPI CancelBatch: " + ex.Message, ex);
            }
        }

        public void SendFile(SendSyncFileCommand command)
        {
            try
            {
                string commandSerialized = JsonHelper.Serialize(command, CultureInfo.InvariantCulture);

                string result = _webClient.ExecutePOSTOperation(_serverDC + SYNC_FILES_API_ROUTE + "send", commandSerialized);
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    string responseContent = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();

                    // This marker is matched case-sensitively, unlike the CancelBatch texts, and
                    // becomes DatabaseUnderMaintenance.
                    if (!string.IsNullOrWhiteSpace(responseContent) && responseContent.Contains("@@360DatabaseUnderMaintenance"))
                        throw new Portal360ServerApiException(Portal360ServerApiExceptionType.DatabaseUnderMaintenance);

                    throw new Portal360ServerApiException("Error in SyncFilesDcAPI SendFile: " + webEx.Message + "\r\n Server response: " + responseContent, webEx);
                }

                throw new Portal360ServerApiException("Error in SyncFilesDcAPI SendFile: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                throw new Portal360ServerApiException("Error in SyncFilesDcAPI SendFile: " + ex.Message, ex);
            }
        }

        public SyncFileBatchStatusModel RetrieveBatchStatus(Guid batchID)
        {
            try
            {
                // The Guid's default ToString form, 32 hex digits in hyphen-separated groups, is
                // placed in the path between batch/ and /status.
                string result = _webClient.ExecuteGETOperation(_serverDC + SYNC_FILES_API_ROUTE + "batch/" + batchID.ToString() + "/status");

                return JsonHelper.Deserialize<SyncFileBatchStatusModel>(result);
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    string responseContent = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();

                    throw new Portal360ServerApiException("Error in SyncFilesDcAPI RetrieveBatchStatus: " + webEx.Message + "\r\n Server response: " + responseContent, webEx);
                }

                throw new Portal360ServerApiException("Error in SyncFilesDcAPI RetrieveBatchStatus: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                // Wraps non-web failures, such as an error while deserializing the status.
                throw new Portal360ServerApiException("Error in SyncFilesDcAPI RetrieveBatchStatus: " + ex.Message, ex);
            }
        }
    }
}
