/*
 * Calls the host service's scan-flow endpoints at a fixed loopback address: bodiless POSTs to
 * ClearObsoleteFiles and SendCommittedFiles, and a GET to IsExecuting whose reply is parsed as a
 * Boolean. All three share one static HttpClient, read the whole reply as text and treat any
 * status other than 200 as failure, throwing HostApiException with the reply body.
 * HostApiException is rethrown as is; everything else is wrapped in a new HostApiException.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;

namespace JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper
{
    public class ScanFlowApiService : IScanFlowApiService
    {
        private const String SERVER_ADDRESS = "127.0.0.1:56566";
        private const String BASE_URL = "http://{0}/JalvaTec/tormeTro/Host/ScanFlow/";

        public async Task ClearObsoleteFiles()
        {
            try
            {
                // URLs are built from literals, as in the sync service; BASE_URL is not read.
                var finalUrl = String.Format("http://{0}/JalvaTec/tormeTro/Host/ScanFlow/ClearObsoleteFiles/", SERVER_ADDRESS);

                var client = GetHttpClient();

                // A null content sends the POST with an empty body.
                var result = await client.PostAsync(finalUrl, null);
                var json = await result.Content.ReadAsStringAsync();

                // HttpClient returns error statuses instead of throwing, so every non-200 reply
                // lands here, a 404 included, giving a message with the reply body rather than
                // HostApiNotFound; a success code other than 200, such as 204, fails too.
                if (result.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in ScanFlowApi ClearObsoleteFiles: " + json);
                }
            }
            catch (HostApiException)
            {
                // This catch comes before the WebException and general catches, so the exception
                // thrown above for a bad status leaves unchanged instead of being wrapped again.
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
                    throw new HostApiException("Error in ScanFlowApi ScanFlow ClearObsoleteFiles: " + webException.Message + " \r\n Response: " + responseString, webException);
                }
                throw new HostApiException("Error in ScanFlowApi ClearObsoleteFiles: " + webException.Message, webException);
            }
            catch (Exception ex)
            {
                // HttpClient reports connection failures as HttpRequestException, so an
                // unreachable host service is wrapped here.
                throw new HostApiException("Error in ScanFlowApi ClearObsoleteFiles: " + ex.Message, ex);
            }
        }

        public async Task SendCommittedFiles()
        {
            try
            {
                var finalUrl = String.Format("http://{0}/JalvaTec/tormeTro/Host/ScanFlow/SendCommittedFiles/", SERVER_ADDRESS);

                var client = GetHttpClient();

                // Same flow as ClearObsoleteFiles; only the path and message text differ.
                var result = await client.PostAsync(finalUrl, null);
                var json = await result.Content.ReadAsStringAsync();

                if (result.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in ScanFlowApi SendCommittedFiles: " + json);
                }
            }
            catch (HostApiException)
            {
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
                    throw new HostApiException("Error in ScanFlowApi SendCommittedFiles: " + webException.Message + " \r\n Response: " + responseString, webException);
                }
                throw new HostApiException("Error in ScanFlowApi SendCommittedFiles: " + webException.Message, webException);
            }
            catch (Exception ex)
            {
                throw new HostApiException("Error in ScanFlowApi SendCommittedFiles: " + ex.Message, ex);
            }
        }

        public async Task<Boolean> IsExecuting()
        {
            try
            {
                var finalUrl = String.Format("http://{0}/JalvaTec/tormeTro/Host/ScanFlow/IsExecuting/", SERVER_ADDRESS);

                var client = GetHttpClient();

                // A GET with no body; the answer is the reply body itself.
                var result = await client.GetAsync(finalUrl);
                var json = await result.Content.ReadAsStringAsync();

                if (result.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in ScanFlowApi IsExecuting: " + json);
                }

                // Boolean.Parse accepts "true" or "false" in any letter case, with surrounding
                // whitespace; a JSON-quoted "\"true\"" or an empty body throws FormatException,
                // which the general catch wraps.
                return Boolean.Parse(json);

            }
            catch (HostApiException)
            {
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
                    throw new HostApiException("ErroError in ScanFlowApi IsExecuting: " + webException.Message + " \r\n Response: " + responseString, webException);
                }
                throw new HostApiException("Error in ScanFlowApi IsExecuting: " + webException.Message, webException);
            }
            catch (Exception ex)
            {
                throw new HostApiException("Error in ScanFlowApi IsExecuting: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Created once when the type is first used and reused by every call of every instance, so
        /// connections stay pooled instead of a new client being built per call. The Accept header
        /// is set here only, so DefaultRequestHeaders is never changed while requests run.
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
