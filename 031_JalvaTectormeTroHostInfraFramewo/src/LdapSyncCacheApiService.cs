/*
 * Blocking HTTP client for the host service's LDAP cache endpoints at a fixed loopback address.
 * RemoveDomain sends a DELETE with the domain name in the path and only checks for a 200 reply;
 * the other three methods POST a DomainConnectionSettings object serialized to JSON and
 * deserialize the reply body into a Result whose success type differs per call. Every method
 * shares the same error path: 404 becomes HostApiNotFound, other HTTP errors carry the reply body
 * in the message, and any other exception is wrapped in HostApiException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using tormeTro.Host.Domain.ResultModule;

namespace JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper
{
	/// <summary>
	/// Synchronous client for the LDAP cache endpoints.
	/// </summary>
	public class LdapSyncCacheApiService: ILdapSyncCacheApiService
	{
		private const String SERVER_ADDRESS = "127.0.0.1:56566";
		private const String BASE_URL = "http://{0}/JalvaTec/tormeTro/Host/Sync/LdapCache/";
		
		public void RemoveDomain(String domainName)
		{
			try
			{
				// domainName is appended without URL escaping and before String.Format runs:
				// "corp.local" yields .../LdapCache/RemoveDomain/corp.local, null yields a URL
				// ending in RemoveDomain/, and a name containing a brace makes String.Format throw
				// FormatException, which the general catch wraps.
				var httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format("http://{0}/JalvaTec/tormeTro/Host/Sync/LdapCache/RemoveDomain/" + domainName, SERVER_ADDRESS));
				// DELETE with no body, so no ContentLength or request stream is set up.
				httpWebRequest.Method = "DELETE";
				httpWebRequest.Accept = "application/json";

				// A 404 from the host arrives as a WebException and is mapped to HostApiNotFound
				// below.
				var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				String json;

				using (var sr = new StreamReader(httpWebResponse.GetResponseStream()))
				{
					json = sr.ReadToEnd();
				}

				// GetResponse already threw for 4xx and 5xx, so this only fires for other non-200
				// codes; the exception it throws is caught by the general catch below and wrapped
				// a second time.
				if (httpWebResponse.StatusCode != HttpStatusCode.OK)
				{
					throw new HostApiException("Error in HostApi RemoveDomain: " + json);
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
					// The error reply's body is read and appended after the exception message, so
					// the thrown message holds both the transport message and the host's own error
					// text.
					var responseString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
					throw new HostApiException("Error in HostApi RemoveDomain: " + webException.Message + " \r\n Response: " + responseString, webException);
				}
				throw new HostApiException("Error in HostApi RemoveDomain: " + webException.Message, webException);
			}
			catch (Exception ex)
			{
				throw new HostApiException("Error in HostApi RemoveDomain: " + ex.Message, ex);
			}
		}

		public Result<Exception, Boolean> TestConnection(DomainConnectionSettings domainConnectionSettings)
		{
			try
			{
				var jsonData = JsonHelper.Serialize(domainConnectionSettings, null, camelCase: false);
				// data.Length counts UTF-8 bytes, not characters: a setting value containing "é"
				// adds two bytes for that one character, and the byte count is what ContentLength
				// needs.
				var data = Encoding.UTF8.GetBytes(jsonData);

				var httpWebRequest = (HttpWebRequest) WebRequest.Create(String.Format("http://{0}/JalvaTec/tormeTro/Host/Sync/LdapCache/TestConnection/", SERVER_ADDRESS));
				httpWebRequest.Method = WebRequestMethods.Http.Post;
				httpWebRequest.Accept = "application/json";
				httpWebRequest.ContentType = "application/json";
				httpWebRequest.ContentLength = data.Length;

				// The stream is closed before GetResponse so the whole body has been sent; the
				// using block then disposes it again, which has no further effect.
				using (var stream = httpWebRequest.GetRequestStream())
				{
					stream.Write(data, 0, data.Length);
					stream.Close();
				}

				var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				String json;

				using (var sr = new StreamReader(httpWebResponse.GetResponseStream()))
				{
					json = sr.ReadToEnd();
				}

				// There is no status check here: error statuses already threw WebException, and
				// any 2xx body is deserialized as Result<Exception, Boolean>; a body that does not
				// fit that type raises an exception wrapped by the general catch.
				return JsonHelper.Deserialize<Result<Exception, Boolean>>(json);
			}
			catch (WebException webException)
			{
				if (webException.Response != null)
				{
					// The cast yields null for a non-HTTP response, which skips the 404 check and
					// falls through to reading the body.
					var response = webException.Response as HttpWebResponse;
					if (response != null && response.StatusCode == HttpStatusCode.NotFound)
					{
						throw new HostApiException(HostApiExceptionType.HostApiNotFound);
					}
					var responseString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
					throw new HostApiException("Error in HostApi TestConnection: " + webException.Message + " \r\n Response: " + responseString, webException);
				}
				throw new HostApiException("Error in HostApi TestConnection: " + webException.Message, webException);
			}
			catch (Exception ex)
			{
				throw new HostApiException("Error in HostApi TestConnection: " + ex.Message, ex);
			}
		}

		public Result<Exception, List<String>> FetchDomainDNs(DomainConnectionSettings domainConnectionSettings)
		{
			try
			{
				var jsonData = JsonHelper.Serialize(domainConnectionSettings, null, camelCase: false);
				var data = Encoding.UTF8.GetBytes(jsonData);

				// Same request shape as TestConnection; only the path and the deserialized result
				// type differ.
				var httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format("http://{0}/JalvaTec/tormeTro/Host/Sync/LdapCache/FetchDomainDNs/", SERVER_ADDRESS));
				httpWebRequest.Method = WebRequestMethods.Http.Post;
				httpWebRequest.Accept = "application/json";
				httpWebRequest.ContentType = "application/json";
				httpWebRequest.ContentLength = data.Length;

				using (var stream = httpWebRequest.GetRequestStream())
				{
					stream.Write(data, 0, data.Length);
					stream.Close();
				}

				var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				String json;

				using (var sr = new StreamReader(httpWebResponse.GetResponseStream()))
				{
					json = sr.ReadToEnd();
				}

				return JsonHelper.Deserialize<Result<Exception, List<String>>>(json);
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
					throw new HostApiException("Error in HostApi FetchDomainDNs: " + webException.Message + " \r\n Response: " + responseString, webException);
				}
				throw new HostApiException("Error in HostApi FetchDomainDNs: " + webException.Message, webException);
			}
			catch (Exception ex)
			{
				throw new HostApiException("Error in HostApi FetchDomainDNs: " + ex.Message, ex);
			}
		}

		public Result<Exception, Dictionary<String, Account>> SearchAccountsByOuWithLdapDistinguishedNames(DomainConnectionSettings domainConnectionSettings)
		{
			try
			{
				var jsonData = JsonHelper.Serialize(domainConnectionSettings, null, camelCase: false);
				var data = Encoding.UTF8.GetBytes(jsonData);

				// Same request shape again; the whole reply is read into one string before it is
				// deserialized into the dictionary, so its size is bounded only by memory.
				var httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format("http://{0}/JalvaTec/tormeTro/Host/Sync/LdapCache/SearchAccountsByOuWithLdapDistinguishedNames/", SERVER_ADDRESS));
				httpWebRequest.Method = WebRequestMethods.Http.Post;
				httpWebRequest.Accept = "application/json";
				httpWebRequest.ContentType = "application/json";
				httpWebRequest.ContentLength = data.Length;

				using (var stream = httpWebRequest.GetRequestStream())
				{
					stream.Write(data, 0, data.Length);
					stream.Close();
				}

				var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				String json;

				using (var sr = new StreamReader(httpWebResponse.GetResponseStream()))
				{
					json = sr.ReadToEnd();
				}

				return JsonHelper.Deserialize<Result<Exception, Dictionary<String, Account>>>(json);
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
					throw new HostApiException("Error in HostApi SearchAccountsByOuWithLdapDistinguishedNames: " + webException.Message + " \r\n Response: " + responseString, webException);
				}
				throw new HostApiException("Error in HostApi SearchAccountsByOuWithLdapDistinguishedNames: " + webException.Message, webException);
			}
			catch (Exception ex)
			{
				throw new HostApiException("Error in HostApi SearchAccountsByOuWithLdapDistinguishedNames: " + ex.Message, ex);
			}
		}
	}
}
