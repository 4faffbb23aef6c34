/*
 * Calls the host service's 360 sync endpoints at a fixed loopback address: a GET to IsProcessing
 * whose reply is parsed as a Boolean, and bodiless POSTs to Start and StartFullSync that return
 * the host's StartSyncResultModel. All calls go through one static HttpClient, read the whole
 * reply as text and treat any status other than 200 as failure. HostApiException passes through
 * unchanged; other failures are wrapped in HostApiException, with StartFullSync handing
 * WebExceptions to WebExceptionHandler.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper
{
    public class _360SyncApiService: I360SyncApiService
    {
        private const String SERVER_ADDRESS = "127.0.0.1:56566";
        private const String BASE_URL = "http://{0}/JalvaTec/tormeTro/Host/360/Sync/";

        public async Task<Boolean> IsProcessing()
        {
            try
            {
                // The URL is built from a literal rather than BASE_URL, so editing BASE_URL alone
                // changes no request.
                var finalUrl = String.Format("http://{0}/JalvaTec/tormeTro/Host/360/Sync/IsProcessing/", SERVER_ADDRESS);

                var client = GetHttpClient();

                var result = await client.GetAsync(finalUrl);
                // The body is read before the status check so it can go into the error message.
                var json = await result.Content.ReadAsStringAsync();

                // HttpClient does not throw on error statuses, so a 404 also lands here as a
                // message exception rather than HostApiNotFound.
                if (result.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in HostApi 360/Sync/IsProcessing: " + json);
                }

                // Boolean.Parse takes "true" or "false" in any letter case; a quoted JSON string
                // or an empty body throws FormatException, which the last catch wraps.
                return Boolean.Parse(json);
            }
            catch (HostApiException)
            {
                // This catch comes before the general catch, so the non-200 exception above keeps
                // its message instead of being nested inside another.
                throw;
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
                    var responseString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                    throw new HostApiException("Error in HostApi 360/Sync/IsProcessing: " + webException.Message + " \r\n Response: " + responseString, webException);
                }
                throw new HostApiException("Error in HostApi 360/Sync/IsProcessing: " + webException.Message, webException);
            }
            catch (Exception ex)
            {
                throw new HostApiException("Error in HostApi 360/Sync/IsProcessing: " + ex.Message, ex);
            }
        }

        public async Task<StartSyncResultModel> StartSync()
        {
            try
            {
                var finalUrl = String.Format("http://{0}/JalvaTec/tormeTro/Host/360/Sync/Start/", SERVER_ADDRESS);

                var client = GetHttpClient();

                // A null content sends the POST with an empty body, so only the path selects the
                // Start endpoint.
                var result = await client.PostAsync(finalUrl, null);
                var json = await result.Content.ReadAsStringAsync();

                if (result.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in HostApi 360/Sync/Start: " + json);
                }

                // The reply is deserialized as StartSyncResultModel; JSON that does not fit it
                // raises an exception that the general catch wraps.
                return JsonHelper.Deserialize<StartSyncResultModel>(json);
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
                    var responseString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                    throw new HostApiException("Error in HostApi 360/Sync/Start: " + webException.Message + " \r\n Response: " + responseString, webException);
                }
                throw new HostApiException("Error in HostApi 360/Sync/Start: " + webException.Message, webException);
            }
            catch (HostApiException)
            {
                // Although listed after the WebException catch, this still catches the non-200
                // exception thrown in the try, because a HostApiException is not a WebException;
                // catch order only matters between related types.
                throw;
            }
            catch (Exception ex)
            {
                throw new HostApiException("Error in HostApi 360/Sync/Start: " + ex.Message, ex);
            }
        }

        public async Task<StartSyncResultModel> StartFullSync()
        {
            try
            {
                var finalUrl = String.Format("http://{0}/JalvaTec/tormeTro/Host/360/Sync/StartFullSync/", SERVER_ADDRESS);

                var client = GetHttpClient();

                // Same request as StartSync except for the path.
                var result = await client.PostAsync(finalUrl, null);
                var json = await result.Content.ReadAsStringAsync();

                if (result.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in HostApi 360/Sync/StartFullSync: " + json);
                }

                return JsonHelper.Deserialize<StartSyncResultModel>(json);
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
                }

                // Every WebException that is not a 404, including one with no response, is passed
                // to WebExceptionHandler with "HostApi" and the route as labels, and the
                // HostApiException it returns is thrown here.
                throw WebExceptionHandler.GetHandledApiException<HostApiException>(webException, "HostApi", "360/Sync/StartFullSync");
            }
            catch (HostApiException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new HostApiException("Error in HostApi 360/Sync/StartFullSync: " + ex.Message, ex);
            }            
        }

        /// <summary>
        /// Built once when the type is first used and shared by all instances, with the Accept
        /// header fixed at creation so no call edits DefaultRequestHeaders.
        /// </summary>
        private static readonly HttpClient SharedHttpClient = new HttpClient()
        {
            DefaultRequestHeaders =
            {
                { "Accept", "application/json" }
            }
        };

        /// <summary>
        /// Returns one client shared by all calls.
        /// </summary>
        private HttpClient GetHttpClient()
        {
            return SharedHttpClient;
        }
    }
}
