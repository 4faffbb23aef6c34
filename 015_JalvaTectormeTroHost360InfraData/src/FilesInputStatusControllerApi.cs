/*
 * Probes the 360 server's import-files status endpoints: whether the service answers at all, and
 * whether a given enterprise key is known. Both calls GET a route under import-files/api/status/,
 * parse the body as a boolean, and wrap failures in Portal360ServerApiException. IsWorking reports
 * an unreachable host or a 404 as a plain false. EnterpriseExists turns every failure into an
 * exception and appends the server's response body when one was received.
 */
using System;
using System.IO;
using System.Net;
using JalvaTec.tormeTro.Host.Domain.Exceptions;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api
{
    /// <summary>
    /// Executes file input status GET requests to the 360 server
    /// </summary>
    public class FilesInputStatusControllerApi
    {
        private const string STATUS_CONTROLLER_ROUTE = "api/status/";

        private const string FILE_INPUTS_API_ROUTE = "import-files/";

        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public FilesInputStatusControllerApi(string serverAddress)
        {
            _serverDC = serverAddress + FILE_INPUTS_API_ROUTE;
            _webClient = new CustomWebClient();
        }

        public bool IsWorking()
        {
            try
            {
                string result = this._webClient.ExecuteGETOperation(_serverDC + STATUS_CONTROLLER_ROUTE + "is-working");

                // bool.Parse accepts only true or false, ignoring case; any other body throws
                // FormatException, which the general handler below wraps.
                return bool.Parse(result);
            }
            catch (WebException ex)
            {
                // Connection and DNS failures mean the server cannot be reached, which this method
                // reports as false rather than as an error.
                if (ex.Status == WebExceptionStatus.ConnectFailure || ex.Status == WebExceptionStatus.NameResolutionFailure) return false;

                HttpWebResponse response = ex.Response as HttpWebResponse;

                // A 404 also counts as not working; other HTTP statuses and other failures such as
                // timeouts fall through to the exception.
                if (response != null && response.StatusCode == HttpStatusCode.NotFound) return false;

                throw new Portal360ServerApiException("Error in FilesInputStatusControllerApi IsWorking: " + ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw new Portal360ServerApiException("Error in FilesInputStatusControllerApi IsWorking: " + ex.Message, ex);
            }
        }

        public bool EnterpriseExists(string enterpriseKey)
        {
            try
            {
                // The key is inserted into the path unescaped; for example key ABC gives
                // .../api/status/enterprise-exists/ABC.
                string enterpriseExistsResult = this._webClient.ExecuteGETOperation(_serverDC + STATUS_CONTROLLER_ROUTE + $"enterprise-exists/{enterpriseKey}");

                return bool.Parse(enterpriseExistsResult);
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    // Reading the error body puts the server's own explanation into the exception
                    // text, next to WebException's status message.
                    string responseContent = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();

                    throw new Portal360ServerApiException("Error in FilesInputStatusControllerApi EnterpriseExists: " + webEx.Message + "\r\n Server response: " + responseContent, webEx);
                }

                throw new Portal360ServerApiException("Error in FilesInputStatusControllerApi EnterpriseExists: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                throw new Portal360ServerApiException("Error in FilesInputStatusControllerApi EnterpriseExists: " + ex.Message, ex);
            }
        }
    }
}
