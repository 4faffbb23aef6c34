/*
 * Fetches account records changed after a given time from a remote sync API and collects them in a
 * ServerChangesReportModel. Both public methods put a bearer token on the shared CustomWebClient
 * and build an OData URL filtered on UpdatedDate. They then request pages, advancing $skip by
 * pageSize, until a page returns fewer items than pageSize. The report's SyncDateTime comes from
 * the Date header of the last response read. A 401 reply becomes IdentityUnauthorizedException,
 * and every other exception, including the one raised for a bad Date header, is passed to
 * WebExceptionHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule
{
    public class AccountsApi
    {
        /// <summary>
        /// Base address used as a plain prefix: each endpoint path is appended with no separator
        /// added.
        /// </summary>
        private readonly string _serverDC;
        /// <summary>
        /// One client per instance whose headers persist between calls, so the Authorization header
        /// set by one call stays until the next call overwrites it.
        /// </summary>
        private readonly CustomWebClient _webClient;

        public AccountsApi(string serverAddress, string enterpriseKey)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            // Added once here, so every request this instance makes carries the EnterpriseKey
            // header.
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }

        public virtual ServerChangesReportModel<AccountModel> GetAccounts(DateTime lastSyncDateTime, int pageSize, string identityToken)
        {
            //Inclui o token no cabeçalho da requisição
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            var reportModel = new ServerChangesReportModel<AccountModel>();

            // Despite its name, pageNo holds the item offset sent as $skip, not a page index.
            int pageNo = 0;
            int readCount = 0;

            try
            {
                // Example with pageSize 50 and 120 matching items: requests with skip 0, 50 and
                // 100 return 50, 50 and 20 items, and the short last page ends the loop. With
                // exactly 100 items, a third request returns 0 items before the loop stops.
                do
                {
                    var uri = new StringBuilder(_serverDC + "sync-host-api/odata/v1/accounts");
                    // The DateTime is formatted as given, to milliseconds, with T and Z written as
                    // literal characters.
                    uri.Append("?$filter=UpdatedDate gt " + lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
                    uri.Append(string.Format("&$skip={0}", pageNo));
                    uri.Append(string.Format("&$top={0}", pageSize));

                    var response = _webClient.ExecuteGETOperation(uri.ToString());

                    var queryResult = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<AccountModel>>(response);

                    // Items from every page accumulate in the one report, and nothing here removes
                    // duplicates.
                    reportModel.ChangedItems.AddRange(queryResult.Items);

                    //Incrementa o número de paginas já lidas
                    pageNo += pageSize;
                    readCount = queryResult.Items.Count;

                } while (pageSize == readCount);

                //Obtém a data de sincronização da resposta da solicitação anterior e converte para DateTime
                var syncDateTime = _webClient.ResponseHeaders["Date"];

                // ResponseHeaders reflects the last request made, which is the page that ended the
                // loop.
                if (!String.IsNullOrWhiteSpace(syncDateTime) && DateTime.TryParse(syncDateTime, out var syncDate))
                {
                    reportModel.SyncDateTime = syncDate;
                }
                else
                {
                    // This throw sits inside the try, so the catch below receives it and passes it
                    // through WebExceptionHandler.
                    throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
                }

                return reportModel;
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    // Response is null when no HTTP reply arrived, for example on a connection
                    // failure, and the check below then falls through to the generic handler.
                    var response = (ex as WebException).Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "AccountsApi", "GetAccounts");
            }
        }


        /// <summary>
        /// Same paging, sync-date and error handling as GetAccounts, but against the
        /// accounts-selectables endpoint and with a converter for the nested users.
        /// </summary>
        public virtual ServerChangesReportModel<SelectableAccountModel> GetSelectableAccounts(DateTime lastSyncDateTime, int pageSize, string identityToken)
        {
            //Inclui o token no cabeçalho da requisição
            _webClient.Headers[HttpRequestHeader.Authorization] = "Bearer " + identityToken;

            var reportModel = new ServerChangesReportModel<SelectableAccountModel>();

            // Passed to the deserializer so the Users entries, declared only as
            // IUserSelectableAccount, can be built as SelectableAccountUserModel.
            var selectableUserConverter = new List<ConcreteTypeConverter>()
            {
                new ConcreteTypeConverter<SelectableAccountUserModel>()
            };

            int pageNo = 0;
            int readCount = 0;

            try
            {
                do
                {
                    var uri = new StringBuilder(_serverDC + "sync-host-api/odata/v1/accounts-selectables");
                    uri.Append("?$filter=UpdatedDate gt " + lastSyncDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
                    uri.Append(string.Format("&$skip={0}", pageNo));
                    uri.Append(string.Format("&$top={0}", pageSize));

                    var response = _webClient.ExecuteGETOperation(uri.ToString());

                    var queryResult = JsonHelper.Deserialize<SyncHostODataCollectionResponseModel<SelectableAccountModel>>(response, selectableUserConverter);

                    reportModel.ChangedItems.AddRange(queryResult.Items);

                    //Incrementa o número de paginas já lidas (multiplica o número da pagina * a quantidade de itens em cada pagina = a partir aonde o servidor deve recuperar os registros)
                    pageNo += pageSize;
                    readCount = queryResult.Items.Count;

                } while (pageSize == readCount);

                //Obtém a data de sincronização da resposta da solicitação anterior e converte para DateTime
                var syncDateTime = _webClient.ResponseHeaders["Date"];

                if (!String.IsNullOrWhiteSpace(syncDateTime) && DateTime.TryParse(syncDateTime, out var syncDate))
                {
                    reportModel.SyncDateTime = syncDate;
                }
                else
                {
                    throw new Portal360ServerApiException(Portal360ServerApiExceptionType.InvalidSyncDateTime);
                }

                return reportModel;
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    var response = (ex as WebException).Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                        throw new IdentityUnauthorizedException();
                }

                throw WebExceptionHandler.GetHandledApiException<Portal360ServerApiException>(ex, "AccountsApi", "GetSelectableAccounts");
            }
        }
    }
}
