/*
 * Wraps two HTTP calls to the ScanFlow OCR endpoints at SERVER_ADDRESS: a POST that starts
 * execution and a GET that asks whether execution is still running. Both methods share one
 * HttpClient built in the constructor. Each reads the body before checking the status, so the
 * server's text can go into the error message. Every exception that leaves either method is a
 * HostApiException, and a 404 arriving as a WebException becomes the HostApiNotFound type.
 */
using System.Net;
using System.Threading.Tasks;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;
using System.Net.Http;

namespace JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper
{
    public class ScanFlowOcrApiService : IScanFlowOcrApiService
    {
        #region Fields

        private const string SERVER_ADDRESS = "127.0.0.1:56566";
        private const string BASE_URL = "http://{0}/JalvaTec/tormeTro/Host/ScanFlow/Ocr/";
        /// <summary>
        /// Created once per instance and reused by both methods, so the Accept header added in
        /// GetHttpClient goes on every request this service sends.
        /// </summary>
        private readonly HttpClient _httpClient;

        #endregion

        #region Constructors

        public ScanFlowOcrApiService()
        {
            _httpClient = GetHttpClient();
        }

        #endregion

        #region Methods

        public async Task Execute()
        {
            try
            {
                // The POST has no body. The URL is built inline, so it does not use BASE_URL.
                HttpResponseMessage result = await _httpClient.PostAsync(
                    string.Format("http://{0}/JalvaTec/tormeTro/Host/ScanFlow/Ocr/Execute/", SERVER_ADDRESS), null);

                // HttpClient does not throw for non-success statuses, so this status test is what
                // turns a reply such as a 500 into an exception carrying the server's text.
                string content = await result.Content.ReadAsStringAsync();
                if(result.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in ScanFlowOcrApi Execute: " + content);
                }
            }
            catch(HostApiException)
            {
                // Rethrown unchanged so the exception built from the status check is not wrapped a
                // second time by the general catch below.
                throw;
            }
            catch(WebException webException)
            {
                // Only a WebException that carries a response has a status: a 404 becomes
                // HostApiNotFound, and any other status gets its response body added to the
                // message.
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
                        throw new HostApiException("Error in ScanFlowOcrApi Execute: " + webException.Message + " \r\n Response: " + responseData, webException);
                    }
                }
                else
                {
                    throw new HostApiException("Error in ScanFlowOcrApi Execute: " + webException.Message, webException);
                }
            }
            catch (System.Exception ex)
            {
                // Any other exception, such as a connection failure or a timeout reported by
                // HttpClient, is wrapped here.
                throw new HostApiException("Error in ScanFlowOcrApi Execute: " + ex.Message, ex);
            }
        }

        public async Task<bool> IsExecuting()
        {
            try
            {
                HttpResponseMessage result = await _httpClient.GetAsync(
                    string.Format("http://{0}/JalvaTec/tormeTro/Host/ScanFlow/Ocr/IsExecuting/", SERVER_ADDRESS));

                string content = await result.Content.ReadAsStringAsync();
                if (result.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in ScanFlowOcrApi IsExecuting: " + content);
                }
                // bool.Parse accepts only true or false, ignoring case and surrounding whitespace,
                // so a body of True gives true. A quoted JSON string such as "true" throws
                // FormatException, which the general catch wraps.
                return bool.Parse(content);
            }
            catch (HostApiException)
            {
                throw;
            }
            catch(WebException webException)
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
                        throw new HostApiException("Error in ScanFlowOcrApi IsExecuting: " + webException.Message + " \r\n Response: " + responseData, webException);
                    }
                }
                else
                {
                    throw new HostApiException("Error in ScanFlowOcrApi IsExecuting: " + webException.Message, webException);
                }
            }
            catch (System.Exception ex)
            {
                throw new HostApiException("Error in ScanFlowOcrApi IsExecuting: " + ex.Message, ex);
            }
        }

        private HttpClient GetHttpClient()
        {
            // The collection initializer adds the Accept header to DefaultRequestHeaders, so no
            // request needs to set it itself.
            return new HttpClient() { DefaultRequestHeaders = { { "Accept", "application/json" } } };
        }

        #endregion
    }
}
