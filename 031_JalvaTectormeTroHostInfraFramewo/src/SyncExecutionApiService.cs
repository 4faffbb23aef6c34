/*
 * Sends sync commands and a status query to the host's Sync API, creating a fresh HttpWebRequest
 * for each call. ForceSyncNow and QueueSync both serialize the connection settings to UTF-8 JSON
 * and POST them. They differ only in the route and in ForceSyncNow carrying its flag in the path.
 * IsProcessing sends a GET and reads back a plain boolean. Each method reads the whole response
 * body before checking the status, and turns every failure into a HostApiException, with a 404
 * reported as the HostApiNotFound type.
 */
using System.Text;
using System.Net;
using System.IO;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper
{
    public class SyncExecutionApiService : ISyncExecutionApiService
    {

        #region Fields

        private const string SERVER_ADDRESS = "127.0.0.1:56566";
        /// <summary>
        /// The {0} placeholder is filled with SERVER_ADDRESS by string.Format after each method
        /// appends its route, so every final address is this prefix plus that route.
        /// </summary>
        private const string BASE_URL = "http://{0}/JalvaTec/tormeTro/Host/Sync/";

        #endregion

        #region Methods

        public void ForceSyncNow(DomainConnectionSettings conSettings, bool forceSync = false)
        {
            try
            {
                // The payload is encoded before the request is created so its byte count is known
                // for ContentLength.
                byte[] data = Encoding.UTF8.GetBytes(JsonHelper.Serialize(conSettings, null, false, false));

                // bool.ToString yields True or False, so a forced call targets
                // Sync/ForceSyncNow/True and a default call targets Sync/ForceSyncNow/False.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(
                    string.Format(BASE_URL + "ForceSyncNow/" + forceSync.ToString(), SERVER_ADDRESS));
                request.Method = "POST";
                request.ContentType = "application/json";
                // These properties must be set before GetRequestStream; HttpWebRequest throws
                // InvalidOperationException if they change after the stream is opened. The length
                // must also match the number of bytes written below.
                request.ContentLength = data.Length;
                request.Accept = "application/json";
                Stream stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                // Closing the stream completes the request body, so GetResponse can send the
                // request and wait for the reply.
                stream.Close();

                // GetResponse throws WebException for error statuses such as 404 or 500, so the
                // status check after reading the body only sees other success codes, for example
                // 204.
                var response = (HttpWebResponse)request.GetResponse();
                string responseJson;
                using (var sr = new StreamReader(response.GetResponseStream()))
                {
                    responseJson = sr.ReadToEnd();
                }

                if(response.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in HostApi ForceSyncNow: " + responseJson);
                }
            }
            catch (WebException webException)
            {
                if (webException.Response != null)
                {
                    var response = webException.Response as HttpWebResponse;
                    // A 404 is reported as HostApiNotFound, with no response text attached.
                    if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                    {
                        throw new HostApiException(HostApiExceptionType.HostApiNotFound);
                    }
                    else
                    {
                        // The error body is read so the server's explanation goes into the
                        // message, and the WebException is kept as the inner exception.
                        string responseData = new System.IO.StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                        throw new HostApiException("Error in HostApi ForceSyncNow: " + webException.Message + " \r\n Response: " + responseData, webException);
                    }
                }
                else
                {
                    throw new HostApiException("Error in HostApi ForceSyncNow: " + webException.Message, webException);
                }
            }
            catch (System.Exception ex)
            {
                // Other failures, such as a serialization error or a malformed URI from
                // WebRequest.Create, are wrapped here, so callers only have to handle
                // HostApiException.
                throw new HostApiException("Error in HostApi ForceSyncNow: " + ex.Message, ex);
            }
        }

        public bool IsProcessing()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(
                    string.Format(BASE_URL + "IsProcessing/", SERVER_ADDRESS));
                request.Method = "GET";
                request.Accept = "application/json";
                // A GET with no body, so unlike the POST methods no content type, length or
                // request stream is set up before the response is fetched.
                var response = (HttpWebResponse)request.GetResponse();
                string responseJson;
                using (var sr = new StreamReader(response.GetResponseStream()))
                {
                    responseJson = sr.ReadToEnd();
                }

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in HostApi IsProcessing: " + responseJson);
                }
                // The body must be a bare true or false, with case and surrounding spaces ignored.
                // Anything else, for example a JSON object, makes bool.Parse throw
                // FormatException, which the general catch wraps.
                return bool.Parse(responseJson);
            }
            catch (WebException webException)
            {
                if (webException.Response != null)
                {
                    var response = webException.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                    {
                        throw new HostApiException(HostApiExceptionType.HostApiNotFound);
                    }
                    else
                    {
                        string responseData = new System.IO.StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                        throw new HostApiException("Error in HostApi IsProcessing: " + webException.Message + " \r\n Response: " + responseData, webException);
                    }
                }
                else
                {
                    throw new HostApiException("Error in HostApi IsProcessing: " + webException.Message, webException);
                }
            }
            catch (System.Exception ex)
            {
                throw new HostApiException("Error in HostApi IsProcessing: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Follows the same steps as ForceSyncNow, but posts to the fixed Sync/TaskQueue route,
        /// with no flag and no trailing slash.
        /// </summary>
        public void QueueSync(DomainConnectionSettings conSettings)
        {
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(JsonHelper.Serialize(conSettings, null, false, false));

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(
                    string.Format(BASE_URL + "TaskQueue", SERVER_ADDRESS));
                request.Method = "POST";
                request.ContentType = "application/json";
                request.ContentLength = data.Length;
                request.Accept = "application/json";
                Stream stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                var response = (HttpWebResponse)request.GetResponse();
                string responseJson;
                using (var sr = new StreamReader(response.GetResponseStream()))
                {
                    responseJson = sr.ReadToEnd();
                }

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in HostApi QueueSync: " + responseJson);
                }
            }
            catch (WebException webException)
            {
                if (webException.Response != null)
                {
                    var response = webException.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                    {
                        throw new HostApiException(HostApiExceptionType.HostApiNotFound);
                    }
                    else
                    {
                        string responseData = new System.IO.StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                        throw new HostApiException("Error in HostApi QueueSync: " + webException.Message + " \r\n Response: " + responseData, webException);
                    }
                }
                else
                {
                    throw new HostApiException("Error in HostApi QueueSync: " + webException.Message, webException);
                }
            }
            catch (System.Exception ex)
            {
                throw new HostApiException("Error in HostApi QueueSync: " + ex.Message, ex);
            }
        }

        #endregion
    }
}
