/*
 * Fetches the status of every sync execution from the host's Sync/Status route with one GET, and
 * deserializes the returned JSON into a list of SyncExecutionInfo. The body is read in full before
 * the status is checked. Any failure leaves the method as a HostApiException, with a 404 mapped to
 * HostApiNotFound.
 */
using System.Net;
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;

namespace JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper
{
    public class SyncExecutionInfoApiService : ISyncExecutionInfoApiService
    {

        #region Fields

        private const string SERVER_ADDRESS = "127.0.0.1:56566";
        private const string BASE_URL = "http://{0}/JalvaTec/tormeTro/Host/Sync/";

        #endregion

        #region Methods

        public List<SyncExecutionInfo> GetAllSyncExecutionsInfo()
        {
            try
            {
                // The address is written out in full rather than built from BASE_URL. No Method is
                // set, so HttpWebRequest uses its default, GET.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(
                    string.Format("http://{0}/JalvaTec/tormeTro/Host/Sync/Status/", SERVER_ADDRESS));
                request.Accept = "application/json";
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                string responseJson;
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    responseJson = sr.ReadToEnd();
                }

                // An error status such as 500 already raises WebException inside GetResponse, so
                // this check only sees other success codes.
                if(response.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in HostApi GetAllSyncExecutionsInfo: " + responseJson);
                }

                // An exception the helper throws for a body that does not fit the list type is
                // caught by the general catch and wrapped with this method's message prefix.
                return JsonHelper.Deserialize<List<SyncExecutionInfo>>(responseJson, null, true);
            }
            catch (WebException webException)
            {
                if (webException.Response != null)
                {
                    var response = webException.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                    {
                        // A 404 is reported only through the exception type, with no message or
                        // inner exception attached.
                        throw new HostApiException(HostApiExceptionType.HostApiNotFound);
                    }
                    else
                    {
                        string responseData = new System.IO.StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                        throw new HostApiException("Error in HostApi GetAllSyncExecutionsInfo: " + webException.Message, webException);
                    }
                }
                else
                {
                    throw new HostApiException("Error in HostApi GetAllSyncExecutionsInfo: " + webException.Message, webException);
                }
            }
            catch (System.Exception ex)
            {
                throw new HostApiException("Error in HostApi GetAllSyncExecutionsInfo: " + ex.Message, ex);
            }
        }

        #endregion
    }
}
