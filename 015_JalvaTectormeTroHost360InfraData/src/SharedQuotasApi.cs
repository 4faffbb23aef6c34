/*
 * Sends shared account quota requests to the 360 server: a balance lookup, a debit and a debit
 * update. Each method serializes its command with the invariant culture rather than the machine
 * culture and POSTs it under quotas-api/api/quotas/account/. Each returns the raw response body as
 * a string for the caller to interpret. Unlike the quota classes that take an enterprise key, this
 * one adds no EnterpriseKey header. A server error body is read as JSON, and its Message becomes
 * the text of the exception thrown.
 */
using System;
using System.IO;
using System.Net;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using System.Globalization;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api
{
    /// <summary>
    /// Executes Shared Quotas POST requests to the 360 server
    /// </summary>
    public class SharedQuotasApi
    {
        private const string SHARED_QUOTA_API_ROUTE = "/quotas-api/api/quotas/account/";

        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public SharedQuotasApi(string serverAddress)
        {
            _serverDC = serverAddress + SHARED_QUOTA_API_ROUTE;
            _webClient = new CustomWebClient();
        }

        public string GetAccountQuota(SharedQuotaGetBalanceCommand command)
        {
            try
            {
                string commandSerialized = JsonHelper.Serialize(command, CultureInfo.InvariantCulture);

                // The body is returned unparsed.
                return _webClient.ExecutePOSTOperation(_serverDC + "balance", commandSerialized);
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    string responseContent = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();

                    // Only the server's Message is kept; the thrown Exception carries no inner
                    // exception and no status code.
                    var errorResult = JsonHelper.Deserialize<SharedQuotaResultMessageModel>(responseContent);
                    // This Exception is raised inside the WebException handler, so the catch
                    // (Exception) clause below does not wrap it, and it reaches the caller as a
                    // plain Exception.
                    throw new Exception(errorResult.Message);
                }

                // Reached when no response arrived, for example on a connection failure or a
                // timeout.
                throw new Portal360ServerApiException("Error in SharedQuotasApi GetAccountQuota: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                // Wraps failures outside the web call, such as serialization.
                throw new Portal360ServerApiException("Error in SharedQuotasApi GetAccountQuota: " + ex.Message, ex);
            }
        }

        public string SendDebit(SharedQuotasDebitCommand command)
        {
            try
            {
                string commandSerialized = JsonHelper.Serialize(command, CultureInfo.InvariantCulture);

                return _webClient.ExecutePOSTOperation(_serverDC + "debit", commandSerialized);
            }
            catch (WebException webEx)
            {
                // Same handling as GetAccountQuota: a server error body becomes a plain Exception
                // that carries its Message, unwrapped.
                if (webEx.Response != null)
                {
                    string responseContent = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();

                    var errorResult = JsonHelper.Deserialize<SharedQuotaResultMessageModel>(responseContent);
                    throw new Exception(errorResult.Message);
                }

                throw new Portal360ServerApiException("Error in SharedQuotasApi SendDebit: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                throw new Portal360ServerApiException("Error in SharedQuotasApi SendDebit: " + ex.Message, ex);
            }
        }

        public string UpdateDebit(AccountUpdateDebitCommand command)
        {
            try
            {
                string commandSerialized = JsonHelper.Serialize(command, CultureInfo.InvariantCulture);

                return _webClient.ExecutePOSTOperation(_serverDC + "update-debit", commandSerialized);
            }
            catch (WebException webEx)
            {
                // Same handling as the other two methods: the server's Message is thrown as a
                // plain Exception.
                if (webEx.Response != null)
                {
                    string responseContent = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();

                    var errorResult = JsonHelper.Deserialize<SharedQuotaResultMessageModel>(responseContent);
                    throw new Exception(errorResult.Message);
                }

                throw new Portal360ServerApiException("Error in SharedQuotasApi UpdateDebit: " + webEx.Message, webEx);
            }
            catch (Exception ex)
            {
                throw new Portal360ServerApiException("Error in SharedQuotasApi UpdateDebit: " + ex.Message, ex);
            }
        }
    }
}
