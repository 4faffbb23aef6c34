/*
 * Routes each scan flow request to one of four versioned API services, chosen by the ApiVersion
 * flags the caller passes. Every method tests the flags from newest to oldest, so the highest
 * version present wins: a value carrying both v4 and v5 goes to the V5 service. Where an operation
 * has no older implementation, the method logs an info message and either returns an empty list
 * or, for the send, does nothing, instead of calling a service. The services and the logger are
 * set once in the constructor and never reassigned.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class ScanFlowsApiController : IScanFlowsApiController
    {
        /// <summary>
        /// There is no V2 service; where a V1 fallback exists, calls fall from V3 straight to V1.
        /// </summary>
        private readonly IScanFlowsApiServiceV1 _scanFlowsApiServiceV1;
        private readonly IScanFlowsApiServiceV3 _scanFlowsApiServiceV3;
        private readonly IScanFlowsApiServiceV4 _scanFlowsApiServiceV4;
        private readonly IScanFlowsApiServiceV5 _scanFlowsApiServiceV5;
        private readonly Logger _logger;

        #region Ctor.

        public ScanFlowsApiController(
            IScanFlowsApiServiceV1 scanFlowsApiServiceV1, 
            IScanFlowsApiServiceV3 scanFlowsApiServiceV3,
            IScanFlowsApiServiceV4 scanFlowsApiServiceV4,
            IScanFlowsApiServiceV5 scanFlowsApiServiceV5)
        {
            _scanFlowsApiServiceV1 = scanFlowsApiServiceV1;
            _scanFlowsApiServiceV3 = scanFlowsApiServiceV3;
            _scanFlowsApiServiceV4 = scanFlowsApiServiceV4;
            _scanFlowsApiServiceV5 = scanFlowsApiServiceV5;
            _logger = Logger.GetLogger(LogType.Host360);
        }

        #endregion

        #region Methods.

        /// <summary>
        /// Defaults to v3. Only v3, v4 and v5 are served; with none of those flags set, for example
        /// v1 alone, the caller gets an empty list rather than a V1 call.
        /// </summary>
        public IEnumerable<ScanFlowFtpSettings> GetScanFlowFtpSettings(string identityToken, ApiVersion apiVersion = ApiVersion.v3)
        {
            if (apiVersion.HasFlag(ApiVersion.v5))
                return _scanFlowsApiServiceV5.GetScanFlowFtpSettings(identityToken);

            if (apiVersion.HasFlag(ApiVersion.v4))
                return _scanFlowsApiServiceV4.GetScanFlowFtpSettings(identityToken);

            if (apiVersion.HasFlag(ApiVersion.v3))
                return _scanFlowsApiServiceV3.GetScanFlowFtpSettings(identityToken);

            _logger.Info("Chamada disponivel apenas na versão 3, 4 e 5 da api do sync-host.");
            return new List<ScanFlowFtpSettings>();
        }

        /// <summary>
        /// Unlike the FTP settings, no version is turned away here: any value without the v3, v4 or
        /// v5 flag falls through to the V1 service with the same three arguments.
        /// </summary>
        public ServerChangesReport<ScanFlowMember, int> GetScanFlowMembers(DateTime lastSyncDate, int syncPageSize, 
            string identityToken, ApiVersion apiVersion)
        {
            if (apiVersion.HasFlag(ApiVersion.v5))
                return _scanFlowsApiServiceV5.GetScanFlowMembers(lastSyncDate, syncPageSize, identityToken);

            if (apiVersion.HasFlag(ApiVersion.v4))
                return _scanFlowsApiServiceV4.GetScanFlowMembers(lastSyncDate, syncPageSize, identityToken);

            if (apiVersion.HasFlag(ApiVersion.v3))
                return _scanFlowsApiServiceV3.GetScanFlowMembers(lastSyncDate, syncPageSize, identityToken);

            return _scanFlowsApiServiceV1.GetScanFlowMembers(lastSyncDate, syncPageSize, identityToken);
        }

        /// <summary>
        /// Uses the same v5, v4, v3, then V1 cascade as GetScanFlowMembers.
        /// </summary>
        public List<ScanFlow> GetScanFlows(string identityToken, ApiVersion apiVersion)
        {
            if (apiVersion.HasFlag(ApiVersion.v5))
                return _scanFlowsApiServiceV5.GetScanFlows(identityToken);

            if (apiVersion.HasFlag(ApiVersion.v4))
                return _scanFlowsApiServiceV4.GetScanFlows(identityToken);

            if (apiVersion.HasFlag(ApiVersion.v3))
                return _scanFlowsApiServiceV3.GetScanFlows(identityToken);

            return _scanFlowsApiServiceV1.GetScanFlows(identityToken);
        }

        /// <summary>
        /// Defaults to v4. SharePoint settings are served only from v4, so a v3-only value logs and
        /// returns an empty list.
        /// </summary>
        public IEnumerable<ScanFlowSharePointSettings> GetScanFlowSharePointSettings(string identityToken, ApiVersion apiVersion = ApiVersion.v4)
        {
            if (apiVersion.HasFlag(ApiVersion.v5))
                return _scanFlowsApiServiceV5.GetScanFlowSharePointSettings(identityToken);

            if (apiVersion.HasFlag(ApiVersion.v4))
                return _scanFlowsApiServiceV4.GetScanFlowSharePointSettings(identityToken);

            _logger.Info("Chamada disponivel apenas na versão 4 e 5 da api do sync-host.");
            return new List<ScanFlowSharePointSettings>();
        }

        /// <summary>
        /// Only the V3 service sends license devices, and only when the v3 flag is set. A value
        /// carrying v4 or v5 without v3 logs and returns without sending anything.
        /// </summary>
        public void SendLicenseDevices(string identityToken, ApiVersion apiVersion, List<ScanFlowDevice> devicesToSend)
        {
            if (apiVersion.HasFlag(ApiVersion.v3))
            {
                _scanFlowsApiServiceV3.SendLicenseDevices(identityToken, devicesToSend);
            }
            else
            {
                _logger.Info("Chamada disponivel apenas na versão 3 da api do sync-host.");
                return;
            }
        }

        #endregion
    }
}
