/*
 * Keys that identify the parameters read and saved through the parameters repository, covering
 * cloud, hybrid and local server addresses and keys, smart agent, host identity, e-mail, scan
 * flow, physical identifier and database version settings. No member has an explicit value, so
 * each takes its position counted from zero: CloudEnterpriseName is 0, _360PrintersSyncPageSize is
 * 24 and ScanFlowMailNotificationEnabled is 47. Inserting or reordering members therefore changes
 * the number of every later member.
 */
using System;

namespace JalvaTec.tormeTro.Host.Domain.ParametersModule
{
    public enum ParameterType
    {
        // Client Parameters
        CloudEnterpriseName,
        CloudEnterpriseKey,

        // Client Parameters
        HybridEnterpriseNameMPS,
        HybridEnterpriseKeyMPS,

        // Client Parameters
        HybridEnterpriseName360,
        HybridEnterpriseKey360,

        HybridUseHTTPS360,
        HybridUseEnterpriseKeyFor360,

        HybridUseHTTPSMPS,
        HybridOtherAddressMPS,
        HybridOtherAddress360,

        ServerType,
        LocalServerAddress,
        LocalUseHTTPS,

        CloudOtherAddress,
        CloudIsDatacenterJalvaTec,
        CloudUseHTTPS,

        CloudEnterpriseKeyOld,
        CloudEnterpriseNameOld,
        CloudOthertormeTroServerOld,
        CloudIsJalvaTecDataCenterOld,

        // Client Parameters New
        UriDatacenterJalvaTecNsuServer,
        UriDatacenterJalvaTecNplServer,

        // Client Parameters New
        HybridIsDatacenterJalvaTecMPS,

        /// <summary>
        /// The error flag makes any reference to this member fail to compile, yet the member stays
        /// declared; deleting it would lower every later value by one, turning
        /// _360QuotasSyncPageSize from 25 into 24.
        /// </summary>
        [Obsolete("Not in use anymore.", true)]
        _360PrintersSyncPageSize,
        _360QuotasSyncPageSize,

        // Client Parameters
        SmartAgentEnabled,
        SmartAgentApiUseHttps,
        SmartAgentApiUri,
        IsCacheSyncRunning,
        HostUniqueKey,
        HostSecret,
        HostIdentityToken,
        ScanFlowSettings,
        EmailServerAddress,
        EmailServerPort,
        EmailAuthenticationUser,
        EmailAuthenticationPass,
        EmailAuthenticationWithSSL,
        EmailOrigin,
        EmailCopyTo,

        ScanFlowSendCommittedFilesInterval,

        PhysicalIdentifierSetSizeEnabled,
        PhysicalIdentifierSetSizeValue,
        PhysicalIdentifierConverterType,
        AntaresAgentKeys,
        DatabaseVersion,
        ScanFlowMailNotificationEnabled
    }
}
