/*
 * Asks the local host service to install a certificate by POSTing the certificate's path as plain
 * text, and returns the host's answer deserialized as a Result. The HttpClient comes from the
 * caller and only gets an Accept header added; failures reach the caller as HostApiException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using tormeTro.Host.Domain.ResultModule;

namespace JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper
{
    public class CertificateApiService: ICertificateApiService
    {
        private const String SERVER_ADDRESS = "127.0.0.1:56566";
        private const String BASE_URL = "http://{0}/JalvaTec/tormeTro/Host/Certificates/";

        private readonly HttpClient _httpClient;

        public CertificateApiService(HttpClient httpClient)
        {
            _httpClient = httpClient;
            // The header goes onto the injected client itself, so it applies to every request sent
            // through that client, and building a second service over the same client adds the
            // value again.
            _httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
        }

        public async Task<Result<Exception, String>> Install(String certificatePath)
        {
            try
            {
                // Only the path string is sent, not the certificate's bytes.
                var httpContent = new StringContent(certificatePath, Encoding.UTF8, "text/plain");

                string finalUrl = String.Format("http://{0}/JalvaTec/tormeTro/Host/Certificates/Install/", SERVER_ADDRESS);

                var response = await _httpClient.PostAsync(finalUrl, httpContent);

                if (!response.IsSuccessStatusCode)
                {
                    // A non-success status is reported as an exception.
                    throw new HostApiException("Error in HostApi Certificate/Install: " + (int)response.StatusCode + " " + response.ReasonPhrase, null);
                }

                var content = await response.Content.ReadAsStringAsync();

                // On a 2xx status the body is deserialized as Result<Exception, String>, so the
                // outcome comes from what the host put in that Result.
                return JsonHelper.Deserialize<Result<Exception, String>>(content);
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

                throw WebExceptionHandler.GetHandledApiException<HostApiException>(webException, "HostApi", "Certificate/Install");
            }
            catch (HostApiException)
            {
                // Rethrown unchanged so the non-success exception thrown above is not wrapped
                // again by the general catch.
                throw;
            }
            catch (Exception ex)
            {
                // HttpClient reports connection failures as HttpRequestException rather than
                // WebException, so those, like a body that fails to deserialize, are wrapped here.
                throw new HostApiException("Error in HostApi Certificate/Install: " + ex.Message, ex);
            }            
        }
    }
}
