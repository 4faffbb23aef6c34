/*
 * Asks a host service on the local machine, over HTTP at a fixed loopback address and port, to
 * synchronize a cache of a given type, either at once (ForceSyncNow) or through its task queue
 * (QueueSync). Both methods build a blocking HttpWebRequest, POST the cache type's name as the
 * body, read the whole reply and treat any status other than 200 as failure. Transport errors
 * become HostApiException, with a 404 reply mapped to the HostApiNotFound type.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using tormeTro.Host.CacheSyncManager.Contracts;
using JalvaTec.tormeTro.Host.Domain.Exceptions;

namespace JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper
{

    public class CacheSyncExecutionApiService : ICacheSyncExecutionApiService
    {

        private const String SERVER_ADDRESS = "127.0.0.1:56566";
        private const String BASE_URL = "http://{0}/JalvaTec/tormeTro/Host/CacheSync/";

        public void ForceSyncNow(CacheSyncType cacheType, bool forceSync = false)
        {
            try
            {
                // The body is the enum member's name as UTF-8 text, without JSON quoting even
                // though the content type says JSON; a value with no named member would send its
                // number instead.
                var data = Encoding.UTF8.GetBytes(cacheType.ToString());

                // forceSync is concatenated into the format string before formatting, so its text
                // becomes the last path segment: true gives .../CacheSync/ForceSyncNow/True.
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format("http://{0}/JalvaTec/tormeTro/Host/CacheSync/ForceSyncNow/" + forceSync, SERVER_ADDRESS));
                httpWebRequest.Method = WebRequestMethods.Http.Post;
                httpWebRequest.ContentType = "application/json";

                // ContentLength is the UTF-8 byte count and is set before the request stream is
                // opened; the bytes written below must match it.
                httpWebRequest.ContentLength = data.Length;
                httpWebRequest.Accept = "application/json";

                var dataStream = httpWebRequest.GetRequestStream();
                dataStream.Write(data, 0, data.Length);
                dataStream.Close();

                // HttpWebRequest throws WebException for error statuses such as 404 or 500, so the
                // check below only sees other non-200 codes, for example 204.
                var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                String json;

                using (var sr = new StreamReader(httpWebResponse.GetResponseStream()))
                {
                    json = sr.ReadToEnd();
                }
                
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in HostCache ForceSyncNow: " + json);
                }
            }
            catch (WebException webException)
            {
                // Response is null when no HTTP reply arrived at all, for example when nothing
                // listens on the port or the request timed out.
                if (webException.Response != null)
                {
                    var response = webException.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                    {
                        throw new HostApiException(HostApiExceptionType.HostApiNotFound);
                    }
                    var responseString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                    throw new HostApiException("Error in HostApi ForceSyncNow: " + webException.Message, webException);
                }
                throw new HostApiException("Error in HostApi ForceSyncNow: " + webException.Message, webException);
            }
            catch (Exception ex)
            {
                // Any other exception from the try block lands here, including the
                // HostApiException thrown above for a non-200 status, which is wrapped again under
                // this message with the first one as inner exception.
                throw new HostApiException("Error in Cache ForceSyncNow: " + ex.Message, ex);
            }
        }

        public void QueueSync(CacheSyncType cacheType)
        {
            try
            {
                var data = Encoding.UTF8.GetBytes(cacheType.ToString());

                // Same body and headers as ForceSyncNow, but the path has no flag segment and ends
                // at TaskQueue.
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format("http://{0}/JalvaTec/tormeTro/Host/CacheSync/TaskQueue", SERVER_ADDRESS));
                httpWebRequest.Method = WebRequestMethods.Http.Post;
                httpWebRequest.ContentType = "application/json";

                httpWebRequest.ContentLength = data.Length;
                httpWebRequest.Accept = "application/json";

                var dataStream = httpWebRequest.GetRequestStream();
                dataStream.Write(data, 0, data.Length);
                dataStream.Close();

                var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                String json;

                using (var sr = new StreamReader(httpWebResponse.GetResponseStream()))
                {
                    json = sr.ReadToEnd();
                }

                // QueueSync has no general catch, so the exception thrown here, and any non-web
                // exception such as an IOException while reading the reply, reach the caller as
                // they are.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                {
                    throw new HostApiException("Error in HostApi QueueSync: " + json);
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
                    var responseString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                    throw new HostApiException("Error in HostApi QueueSync: " + webException.Message, webException);
                }
                throw new HostApiException("Error in HostApi QueueSync: " + webException.Message, webException);
            }
        }

    }

}
