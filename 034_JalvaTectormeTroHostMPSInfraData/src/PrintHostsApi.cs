/*
 * Calls the print-hosts endpoints that are not scoped by a host key in the base route: validating,
 * creating, updating, migrating and removing a key, and checking whether a key is deactivated. The
 * POST methods serialize a command to JSON, post it with the shared CustomWebClient and read one
 * field of the reply; the deactivation check is a GET. Error handling differs per method: some
 * wrap only the exception message, others add the server's error body and the data sent.
 * MigrateToCloud and RemoveKey switch the client to UTF-8, which stays in effect for later calls
 * on this instance.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class PrintHostsApi
    {
        private readonly string _printHostsRoute;
        private readonly string _serverDC;
        private readonly CustomWebClient _webClient;

        public PrintHostsApi(string serverAddress)
        {
            // Without a key the prefix is /PrintHosts/api/print-hosts/, so for server address S
            // routes read S/PrintHosts/api/print-hosts/validate-key and the like.
            _printHostsRoute = BaseApi.GetPrintHostsApiBaseAddress();
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        public virtual bool ValidateKey(ValidateKeyCommand validateKeyCommand)
        {
            var route = _serverDC + _printHostsRoute + "validate-key";
            var serializedCommand = string.Empty;

            try
            {
                serializedCommand = JsonHelper.Serialize(validateKeyCommand, CultureInfo.InvariantCulture, true, false);
                var result = _webClient.ExecutePOSTOperation(route, serializedCommand);
                // Only the Result flag of the server's OperationResultModel reaches the caller.
                return JsonHelper.Deserialize<OperationResultModel>(result).Result;
            }
            catch (WebException webEx)
            {
                // No response means the request never got an HTTP reply, for example a refused
                // connection or a timeout, so there is no body to read and the transport message
                // is used.
                if (webEx.Response == null)
                {
                    throw new MpsServerMonitoringDcApiException("Error in DcAPI ValidateKey: " + webEx.Message, webEx);
                }
                // An HTTP error reply carries a JSON error body; its Message replaces the
                // transport text so the caller sees the server's own reason, while the
                // WebException stays as the inner exception.
                ErrorResultModel error = JsonHelper.Deserialize<ErrorResultModel>(new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd());
                throw new MpsServerMonitoringDcApiException("Error in DcAPI ValidateKey: " + error.Message, webEx);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI ValidateKey: " + ex.Message, ex);
            }
        }

        public virtual string CreateNewKey(CreateHostKeyCommand createHostKeyCommand)
        {
            var route = _serverDC + _printHostsRoute + "new-key";
            var serializedCommand = string.Empty;

            try
            {
                serializedCommand = JsonHelper.Serialize(createHostKeyCommand, CultureInfo.InvariantCulture, true, false);
                var result = _webClient.ExecutePOSTOperation(route, serializedCommand);
                // The reply's PrintHostKey is the newly issued key string handed back to the
                // caller.
                return JsonHelper.Deserialize<HostKeyModel>(result).PrintHostKey;
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI CreateNewKey: " + ex.Message, ex);
            }
        }

        public virtual bool UpdateKey(UpdateHostKeyCommand updateHostKeyCommand)
        {
            var route = _serverDC + _printHostsRoute + "update-key";
            var serializedCommand = string.Empty;

            try
            {
                serializedCommand = JsonHelper.Serialize(updateHostKeyCommand, CultureInfo.InvariantCulture, true, false);
                var result = _webClient.ExecutePOSTOperation(route, serializedCommand);
                return JsonHelper.Deserialize<OperationResultModel>(result).Result;
            }
            catch (Exception ex)
            {
                // Update errors are wrapped with the exception message alone; the server's error
                // body is not read here.
                throw new MpsServerMonitoringDcApiException("Error in DcAPI UpdateKey: " + ex.Message, ex);
            }
        }

        public virtual bool MigrateToCloud(MigrateToCloudCommand migrateToCloudCommand)
        {
            var route = _serverDC + _printHostsRoute + "migrate-to-cloud";
            // Declared before the try so both catch blocks can report the JSON that was sent; if
            // serialization itself throws it is still empty.
            string data = "";
            try
            {
                data = JsonHelper.Serialize(migrateToCloudCommand, CultureInfo.InvariantCulture, true, false);
                // Set before posting so the body is encoded as UTF-8; the client keeps this
                // encoding for later calls on this instance.
                _webClient.Encoding = Encoding.UTF8;                
                var result = _webClient.ExecutePOSTOperation(route, data);
                return JsonHelper.Deserialize<OperationResultModel>(result).Result;
            }
            catch (WebException webEx)
            {
                // When there was an HTTP reply its body is read, so the exception message holds
                // the transport message, the server response and the sent JSON on separate lines.
                var serverResponse = webEx.Response != null ? new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd() : string.Empty;
                throw new MpsServerMonitoringDcApiException("Error in MigrateToCloud StartBatch: " + webEx.Message + "\r\n Server response: " + serverResponse + "\r\nData Sent: " + data, webEx);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI MigrateToCloud: " + ex.Message + "\r\nData Sent: " + data, ex);
            }
        }

        public virtual bool RemoveKey(RemoveHostKeyCommand removeHostKeyCommand)
        {
            var route = _serverDC + _printHostsRoute + "uninstall-key";
            string data = "";
            try
            {
                data = JsonHelper.Serialize(removeHostKeyCommand, CultureInfo.InstalledUICulture, true, false);
                _webClient.Encoding = Encoding.UTF8;                
                var result = _webClient.ExecutePOSTOperation(route, data);
                return JsonHelper.Deserialize<OperationResultModel>(result).Result;
            }
            catch (WebException webEx)
            {
                // Same message layout as MigrateToCloud, labelled UninstallKey to match the
                // uninstall-key route.
                var serverResponse = webEx.Response != null ? new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd() : string.Empty;
                throw new MpsServerMonitoringDcApiException("Error in UninstallKey: " + webEx.Message + "\r\n Server response: " + serverResponse + "\r\nData Sent: " + data, webEx);
            }
            catch (Exception ex)
            {
                throw new MpsServerMonitoringDcApiException("Error in DcAPI UninstallKey: " + ex.Message + "\r\nData Sent: " + data, ex);
            }
        }

        public virtual HostDeactivatedModel DisabledKey(string printHostKey)
        {
            // The key goes into the path, so key K gives
            // S/PrintHosts/api/print-hosts/K/is-key-deactivated with no trailing slash.
            var route = _serverDC + _printHostsRoute + printHostKey + "/is-key-deactivated";
            try
            {
                var result = _webClient.ExecuteGETOperation(route);
                return JsonHelper.Deserialize<HostDeactivatedModel>(result);
            }
            catch(WebException webEx)
            {
                // The key is reported as the data sent, since this GET carries no request body.
                if (webEx.Response != null)
                {
                    var serverResponse = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();
                    throw new MpsServerMonitoringDcApiException("Error in DisabledKey: " + webEx.Message + "\r\n Server response: " + serverResponse + "\r\nData Sent: " + printHostKey, webEx);
                }
                else
                {
                    throw new MpsServerMonitoringDcApiException("Error in DcAPI DisabledKey: " + webEx.Message + "\r\nData Sent: " + printHostKey, webEx);
                }
            }
            catch (Exception ex)
            {
                // Reached by failures that are not WebException, such as an exception while
                // deserializing the reply.
                throw new MpsServerMonitoringDcApiException("Error in DcAPI DisabledKey: " + ex.Message + "\r\nData Sent: " + printHostKey, ex);
            }
        }
    }
}
