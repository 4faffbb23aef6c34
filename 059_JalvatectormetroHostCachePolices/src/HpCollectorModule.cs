/*
 * Relays HP collector API calls to an upstream server chosen from server settings. The constructor
 * resolves the accounting and meters-and-supplies addresses once, then registers routes. Each
 * route reads the request body and the EnterpriseKey header, forwards them through
 * HpCollectorApiProxy and returns the upstream body and status as JSON. Accounting and
 * availability calls go to the accounting address. Meters-and-supplies calls go to the MPS
 * address, and a configured key there overrides the header.
 */
using System.Linq;
using Nancy;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.HpCollectorApiProxyUtils;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class HpCollectorModule : NancyModule
    {
        /// <summary>
        /// Set by LoadServerAddress; it stays null when the server type matches no case.
        /// </summary>
        public string AccountingServerAddress { get; set; }
        public string MPSServerAddress { get; set; }
        /// <summary>
        /// Only the Hybrid server type assigns this, so for other types it stays null and the
        /// caller's header is used.
        /// </summary>
        public string MPSEnterpriseKey { get; set; }
        
        public HpCollectorModule()
        {
            // Addresses are resolved once per module instance, before any handler reads them.
            LoadServerAddress();

            #region POST
            Post("/ndd-hp-collector-api/api/accounting", parameters =>
            {
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("accounting/"));

                var reqBody = ByteReaderHelper.ReadFully(Request.Body);
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("accounting/" + reqBody));
                System.Net.HttpStatusCode httpStatusCode;
                // Needs an EnterpriseKey header, since First throws when the header is absent.
                var responseBody = HpCollectorApiProxy.PostAccountingData(AccountingServerAddress, Request.Headers["EnterpriseKey"].First(), reqBody, out httpStatusCode);

                // The System.Net status carries over by its numeric value, so an upstream 404
                // becomes Nancy's NotFound.
                return this.BuildReponse(responseBody, (HttpStatusCode)httpStatusCode.GetHashCode());
            });

            Post("/ndd-hp-collector-api/api/meters-and-supplies", parameters =>
            {
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("meters-and-supplies/"));

                var reqBody = ByteReaderHelper.ReadFully(Request.Body);
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("meters-and-supplies/" + reqBody));
                System.Net.HttpStatusCode httpStatusCode;
                // A blank or whitespace-only configured key falls back to the request's
                // EnterpriseKey header.
                var enterpriseKey = string.IsNullOrWhiteSpace(MPSEnterpriseKey)
                    ? Request.Headers["EnterpriseKey"].First()
                    : MPSEnterpriseKey;
                var responseBody = HpCollectorApiProxy.PostMetersAndSuppliesData(MPSServerAddress, enterpriseKey, reqBody, out httpStatusCode);

                return this.BuildReponse(responseBody, (HttpStatusCode)httpStatusCode.GetHashCode());
            });
            #endregion

            #region GET

            Get("/ndd-hp-collector-api/api/check-availability/", parameters =>
            {
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("/"));

                System.Net.HttpStatusCode httpStatusCode;
                // Availability is probed against the accounting address, not the MPS address.
                var responseBody = HpCollectorApiProxy.GetCheckAvailability(AccountingServerAddress, Request.Headers["EnterpriseKey"].First(), out httpStatusCode);

                return this.BuildReponse(responseBody, (HttpStatusCode)httpStatusCode.GetHashCode());
            });
            #endregion
        }

        /// <summary>
        /// Replaces the context response with the upstream body, converted implicitly from string.
        /// It then sets the status and the JSON content type and logs the body before returning the
        /// same response.
        /// </summary>
        private Response BuildReponse(string responseBody, HttpStatusCode httpStatusCode)
        {
            this.Context.Response = responseBody;
            this.Context.Response.StatusCode = httpStatusCode;
            this.Context.Response.ContentType = "application/json";
            this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine(responseBody));

            return this.Context.Response;
        }

        private void LoadServerAddress()
        {
            switch (Settings.ServerType)
            {
                case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud:
                    var prefixCloud = (ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://");
                    if (ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
                    {
                        AccountingServerAddress = prefixCloud + ServerSettings.URlsDatacenterJalvaTec.NPL_JalvaTec_Server;
                        MPSServerAddress = AccountingServerAddress;
                    }
                    else
                    {
                        AccountingServerAddress = prefixCloud + ServerSettings.CloudTormetro.OtherAddressCloud;
                        MPSServerAddress = AccountingServerAddress;
                    }
                    break;
                case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid:
                    // Hybrid is the only case where the accounting and MPS addresses can differ.
                    // Each has its own HTTPS flag, and the MPS host is either the datacenter NSL
                    // server or a custom address.
                    var prefix360 = (ServerSettings.HybridTormetro.IsUseHTTPS360 ? "https://" : "http://");
                    AccountingServerAddress = prefix360 + ServerSettings.HybridTormetro.OtherAddress360;
                    MPSEnterpriseKey = ServerSettings.HybridTormetro.EnterpriseKeyMPS;
                    var prefixMPS = (ServerSettings.HybridTormetro.IsUseHTTPSMPS ? "https://" : "http://");
                    if (ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS)
                        MPSServerAddress = prefixMPS + ServerSettings.URlsDatacenterJalvaTec.NSL_JalvaTec_Server;
                    else
                        MPSServerAddress = prefixMPS + ServerSettings.HybridTormetro.OtherAddressMPS;
                    break;
                case JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Local:
                    var prefixLocal = (ServerSettings.LocalTormetro.UseHTTPS ? "https://" : "http://");
                    AccountingServerAddress = prefixLocal + ServerSettings.LocalTormetro.ServerAddress;
                    MPSServerAddress = AccountingServerAddress;
                    break;
                // Any other server type leaves all three properties unset.
                default:
                    break;
            }
        }
    }
}
