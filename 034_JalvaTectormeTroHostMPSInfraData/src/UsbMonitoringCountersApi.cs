/*
 * Fetches the list of USB monitoring brand and model pairs from the server. The constructor fixes
 * the server address, a route built from the host key, and one web client that later calls reuse.
 * GetUsbMonitoringModels joins these into a GET URI and deserializes the reply into
 * UsbMonitoringModel items. It wraps every failure in MpsServerMonitoringDcApiException, adding
 * the server's error body when a response came back.
 */
using System;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System.IO;
using System.Net;
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public class UsbMonitoringCountersApi
    {
        private readonly String _usbMonitoringCountersRoute;
        private readonly String _serverDC;
        private readonly CustomWebClient _webClient;
        public UsbMonitoringCountersApi(String serverAddress, String hostKey)
        {
            // The route is built once per instance from the host key, so each instance serves
            // exactly one host.
            _usbMonitoringCountersRoute = BaseApi.GetPrintHostsApiBaseAddress(hostKey) + "usb-monitoring-counters/";
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
        }

        public List<UsbMonitoringModel> GetUsbMonitoringModels()
        {
            // Plain string joining with no separator added, so the server address and the base
            // route must line up as given.
            String uri = _serverDC + _usbMonitoringCountersRoute + "monitoring-models";
            try
            {
                return JsonHelper.Deserialize<List<UsbMonitoringModel>>(_webClient.ExecuteGETOperation(uri));
            }
            catch (WebException e)
            {
                // A WebException can carry the server's error response; when it does, its body is
                // read and added to the message.
                if (e.Response != null)
                {
                    String serverResponse = new StreamReader(e.Response.GetResponseStream()).ReadToEnd();
                    throw new MpsServerMonitoringDcApiException("Error in UsbMonitoringCountersApi GetUsbMonitoringModels: " + e.Message + "\r\n Server response: " + serverResponse, e);
                }
                else {
                    throw new MpsServerMonitoringDcApiException("Error in UsbMonitoringCountersApi GetUsbMonitoringModels: " + e.Message, e);
                }
            }
            catch (Exception e)
            {
                // Catches errors that are not WebExceptions, such as deserialization failures. The
                // exceptions thrown in the WebException handler above are not caught here, because
                // a catch clause does not handle exceptions thrown by another catch of the same
                // try.
                throw new MpsServerMonitoringDcApiException("Error in UsbMonitoringCountersApi GetUsbMonitoringModels: " + e.Message, e);
            }
        }
    }
}
