/*
 * Supplies default settings: GetParameter maps each ParameterType to a new Parameter whose
 * ParameterName is one of the private key constants below and whose ParameterValue is the default
 * written as text. Booleans come from bool.ToString or equal literals, giving "True" or "False",
 * numbers are decimal strings, and most text settings default to an empty string. A type with no
 * case throws, so each ParameterType a caller requests needs a case in the switch. Every call
 * builds a new Parameter, so changing a returned object does not alter later results.
 */
using JalvaTec.tormeTro.Host.Domain.AccessControlConfigurationModule;
using System;

namespace JalvaTec.tormeTro.Host.Domain.ParametersModule
{
    /// <summary>
    /// Has no instance members and GetParameter is static, so callers use it without creating an
    /// instance.
    /// </summary>
    public class ParameterFactory
    {
        //CLOUD
        private const string SERVER_TYPE_PARAMETER_NAME = "ServerType";
        /// <summary>
        /// Each constant's text becomes ParameterName exactly, including case, so editing one
        /// changes the name carried by every default returned for that setting.
        /// </summary>
        private const string LOCAL_SERVER_ADDRESS_PARAMETER_NAME = "LocalTormeTroServerAddress";
        private const string LOCAL_USE_HTTPS_PARAMETER_NAME = "UseHTTPSTormeTroLocal";
        /// <summary>
        /// Cloud keys end in "Cloud" while the hybrid keys below end in "MPS" or "360", so the
        /// names of the three groups never collide.
        /// </summary>
        private const string CLOUD_ENTERPRISE_NAME_PARAMETER_NAME = "EnterpriseNameCloud";
        private const string CLOUD_ENTERPRISE_KEY_PARAMETER_NAME = "EnterpriseKeyCloud";
        private const string CLOUD_OTHER_ADDRESS_PARAMETER_NAME = "OtherAddressCloud";
        private const string CLOUD_IS_DATACENTER_JALVATEC_PARAMETER_NAME = "IsDatacenterJalvaTecCloud";
        private const string CLOUD_IS_USE_HTTPS_PARAMETER_NAME = "IsUseHTTPSCloud"; 
        //CLOUD OLD
        private const string CLOUD_ENTERPRISE_KEY_OLD_PARAMETER_NAME = "EnterpriseKey";
        /// <summary>
        /// The keys grouped as old are separate names from the cloud keys above: "EnterpriseName"
        /// and "EnterpriseNameCloud" are different ParameterName values, and each has its own
        /// ParameterType case.
        /// </summary>
        private const string CLOUD_ENTERPRISE_NAME_OLD_PARAMETER_NAME = "EnterpriseName";
        private const string CLOUD_OTHER_TORMETRO_SERVER_OLD_PARAMETER_NAME = "OthertormeTroServer";
        /// <summary>
        /// DatacenterType gets True.ToString() as its default in the switch, so its value is
        /// boolean text rather than a type name.
        /// </summary>
        private const string CLOUD_IS_JALVATEC_DATACENTER_OLD_PARAMETER_NAME = "DatacenterType";
        //HYBRID
        private const string HYBRID_MPS_ENTERPRISE_NAME_PARAMETER_NAME = "EnterpriseNameMPS";
        /// <summary>
        /// Hybrid keys come in MPS and 360 pairs for enterprise name, enterprise key, HTTPS and
        /// other address; the enterprise-key flag exists only for 360 and the datacenter flag only
        /// for MPS.
        /// </summary>
        private const string HYBRID_MPS_ENTERPRISE_KEY_PARAMETER_NAME = "EnterpriseKeyMPS";
        private const string HYBRID_360_ENTERPRISE_NAME_PARAMETER_NAME = "EnterpriseName360";
        private const string HYBRID_360_ENTERPRISE_KEY_PARAMETER_NAME = "EnterpriseKey360";
        private const string HYBRID_IS_USE_HTTPS_360_PARAMETER_NAME = "IsUseHTTPS360";
        private const string HYBRID_IS_USE_ENTERPRISE_KEY_FOR_360_PARAMETER_NAME = "IsUseEnterpriseKeyFor360";
        private const string HYBRID_IS_USE_HTTPS_MPS_PARAMETER_NAME = "IsUseHTTPSMPS";
        private const string HYBRID_OTHER_ADDRESS_360_PARAMETER_NAME = "OtherAddress360";
        private const string HYBRID_OTHER_ADDRESS_MPS_PARAMETER_NAME = "OtherAddressMPS";
        private const string HYBRID_IS_DATACENTER_JALVATEC_MPS_PARAMETER_NAME = "IsDatacenterJalvaTecMPS";

        //DATACENTER JALVATEC
        private const string URI_DATACENTER_JALVATEC_NSU_SERVER_PARAMETER_NAME = "NsuJalvaTecServer";
        /// <summary>
        /// Both datacenter server keys get their host defaults from the first two cases of the
        /// switch, each independently of the other.
        /// </summary>
        private const string URI_DATACENTER_JALVATEC_NPL_SERVER_PARAMETER_NAME = "NplJalvaTecServer";

        //360
        private const string _360_PRINTERS_SYNC_PAGE_SIZE = "360PrintersSyncPageSize";
        /// <summary>
        /// A C# identifier cannot begin with a digit, so these constant names start with an
        /// underscore while the stored key text still starts with "360".
        /// </summary>
        private const string _360_QUOTAS_SYNC_PAGE_SIZE = "360QuotasSyncPageSize";

        //Cache
        private const string IS_CACHE_SYNC_RUNNING_PARAMETER_NAME = "IsCacheSyncRunning";

        //Smart Agent API
        private const string SMART_AGENT_ENABLED = "SmartAgentEnabled";
        /// <summary>
        /// The Smart Agent URI default is a bare host with no scheme, and the separate HTTPS key
        /// for it defaults to True.
        /// </summary>
        private const string SMART_AGENT_API_URI = "SmartAgentsApiServer";
        private const string SMART_AGENT_API_USE_HTTPS = "IsSmartAgentsApiServerHttps";
        //Identity
        private const string IDENTITY_HOST_UNIQUE_KEY_PARAMETERS_NAME = "HostUniqueKey";
        /// <summary>
        /// Unique key, secret and identity token all default to an empty string rather than null.
        /// </summary>
        private const string IDENTITY_HOST_SECRET_PARAMETER_NAME = "HostSecret";
        private const string IDENTITY_HOST_IDENTITY_TOKEN_PARAMETER_NAME = "HostIdentityToken";

        //Scan Flow
        private const string SCAN_FLOW_SETTINGS_PARAMETER_NAME = "ScanFlowSettings";
        /// <summary>
        /// The committed-files interval defaults to the text "1", which readers must parse to get a
        /// number.
        /// </summary>
        private const string SCAN_FLOW_SEND_COMMITTED_FILES_INTERVAL_PARAMETER_NAME = "ScanFlowSendCommittedFilesInterval";

        //Mail
        private const string MAIL_SERVER_ADDRESS_PARAMETER_NAME = "EmailServerAddress";
        private const string MAIL_SERVER_PORT_PARAMETER_NAME = "EmailServerPort";        
        /// <summary>
        /// All seven mail keys default to an empty string, the SSL flag included, so none of them
        /// has a boolean or numeric default.
        /// </summary>
        private const string MAIL_AUTHENTICATION_USER_PARAMETER_NAME = "EmailAuthenticationUser";
        private const string MAIL_AUTHENTICATION_PASS_PARAMETER_NAME = "EmailAuthenticationPass";
        private const string MAIL_AUTHENTICATION_SSL_PARAMETER_NAME = "EmailAuthenticationWithSSL";
        private const string MAIL_ORIGIN_PARAMETER_NAME = "EmailOrigin";
        private const string MAIL_COPY_PARAMETER_NAME = "EmailCopyTo";
        //Physical Identifier
        private const string PHYSICAL_IDENTIFIER_SET_SIZE_ENABLED_PARAMETER_NAME = "PhysicalIdentifierSetSizeEnabled";
        /// <summary>
        /// Set-size enabled defaults to "False" and the set-size value to "1", literals matching
        /// false.ToString() and a decimal integer.
        /// </summary>
        private const string PHYSICAL_IDENTIFIER_SET_SIZE_VALUE_PARAMETER_NAME = "PhysicalIdentifierSetSizeValue";
        private const string PHYSICAL_IDENTIFIER_CONVERTER_TYPE_PARAMETER_NAME = "PhysicalIdentifierConverterType";

        //Antares Keys
        private const string ANTARES_AGENT_KEYS_PARAMETER_NAME = "AntaresAgentKeys";

        //Other
        private const string DATABASE_VERSION = "DatabaseVersion";


        // Scan Flow
        private const string SCAN_FLOW_MAIL_NOTIFICATION_ENABLED = "ScanFlowMailNotificationEnabled";
        /// <summary>
        /// Returns the default for one setting by matching parameterType in the switch; for example
        /// ParameterType._360QuotasSyncPageSize yields ParameterName "360QuotasSyncPageSize" with
        /// ParameterValue "500".
        /// </summary>
        public static Parameter GetParameter(ParameterType parameterType)
        {
            switch (parameterType)
            {
                case ParameterType.UriDatacenterJalvaTecNsuServer:
                    // The two JalvaTec datacenter defaults are host names with no scheme; whether
                    // HTTP or HTTPS is used comes from the separate UseHTTPS settings.
                    return new Parameter { ParameterName = URI_DATACENTER_JALVATEC_NSU_SERVER_PARAMETER_NAME, ParameterValue = "wsnsu.printcloud.example" };
                case ParameterType.UriDatacenterJalvaTecNplServer:
                    return new Parameter { ParameterName = URI_DATACENTER_JALVATEC_NPL_SERVER_PARAMETER_NAME, ParameterValue = "wsnpl.printcloud.example" };
                // Cloud enterprise key, name and other address all start empty, so no enterprise
                // or alternative address is set by default.
                case ParameterType.CloudEnterpriseKey:
                    return new Parameter { ParameterName = CLOUD_ENTERPRISE_KEY_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.CloudEnterpriseName:
                    return new Parameter { ParameterName = CLOUD_ENTERPRISE_NAME_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.CloudOtherAddress:
                    return new Parameter { ParameterName = CLOUD_OTHER_ADDRESS_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.CloudIsDatacenterJalvaTec:
                    // The cloud connection defaults to the JalvaTec datacenter over HTTPS, so the
                    // other-address and enterprise values stay empty until configured.
                    return new Parameter { ParameterName = CLOUD_IS_DATACENTER_JALVATEC_PARAMETER_NAME, ParameterValue = true.ToString() };
                case ParameterType.CloudUseHTTPS:
                    return new Parameter { ParameterName = CLOUD_IS_USE_HTTPS_PARAMETER_NAME, ParameterValue = true.ToString() };
                // Old-named settings get the same defaults as their newer cloud counterparts:
                // empty key and name, True for the datacenter flag and an empty other server.
                case ParameterType.CloudEnterpriseKeyOld:
                    return new Parameter { ParameterName = CLOUD_ENTERPRISE_KEY_OLD_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.CloudEnterpriseNameOld:
                    return new Parameter { ParameterName = CLOUD_ENTERPRISE_NAME_OLD_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.CloudIsJalvaTecDataCenterOld:
                    return new Parameter { ParameterName = CLOUD_IS_JALVATEC_DATACENTER_OLD_PARAMETER_NAME, ParameterValue = true.ToString() };
                case ParameterType.CloudOthertormeTroServerOld:
                    return new Parameter { ParameterName = CLOUD_OTHER_TORMETRO_SERVER_OLD_PARAMETER_NAME, ParameterValue = string.Empty };
                // Hybrid names, keys and other addresses default to empty, while every hybrid flag
                // (HTTPS for 360 and MPS, enterprise key for 360, MPS datacenter) defaults to
                // True.
                case ParameterType.HybridEnterpriseNameMPS:
                    return new Parameter { ParameterName = HYBRID_MPS_ENTERPRISE_NAME_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.HybridEnterpriseKeyMPS:
                    return new Parameter { ParameterName = HYBRID_MPS_ENTERPRISE_KEY_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.HybridEnterpriseName360:
                    return new Parameter { ParameterName = HYBRID_360_ENTERPRISE_NAME_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.HybridEnterpriseKey360:
                    return new Parameter { ParameterName = HYBRID_360_ENTERPRISE_KEY_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.HybridUseHTTPS360:
                    return new Parameter { ParameterName = HYBRID_IS_USE_HTTPS_360_PARAMETER_NAME, ParameterValue = true.ToString() };
                case ParameterType.HybridUseEnterpriseKeyFor360:
                    return new Parameter { ParameterName = HYBRID_IS_USE_ENTERPRISE_KEY_FOR_360_PARAMETER_NAME, ParameterValue = true.ToString() };
                case ParameterType.HybridUseHTTPSMPS:
                    return new Parameter { ParameterName = HYBRID_IS_USE_HTTPS_MPS_PARAMETER_NAME, ParameterValue = true.ToString() };
                case ParameterType.HybridOtherAddress360:
                    return new Parameter { ParameterName = HYBRID_OTHER_ADDRESS_360_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.HybridOtherAddressMPS:
                    return new Parameter { ParameterName = HYBRID_OTHER_ADDRESS_MPS_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.ServerType:
                    // ServerType defaults to the literal name "Cloud", text rather than a number,
                    // unlike PhysicalIdentifierConverterType, which is stored as an integer.
                    return new Parameter { ParameterName = SERVER_TYPE_PARAMETER_NAME, ParameterValue = "Cloud" };
                case ParameterType.LocalServerAddress:
                    return new Parameter { ParameterName = LOCAL_SERVER_ADDRESS_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.LocalUseHTTPS:
                    // Local HTTPS defaults to False, the opposite of the cloud, hybrid and Smart
                    // Agent HTTPS flags, which all default to True.
                    return new Parameter { ParameterName = LOCAL_USE_HTTPS_PARAMETER_NAME, ParameterValue = false.ToString() };
                case ParameterType._360QuotasSyncPageSize:
                    return new Parameter { ParameterName = _360_QUOTAS_SYNC_PAGE_SIZE, ParameterValue = "500" };
                case ParameterType.HybridIsDatacenterJalvaTecMPS:
                    return new Parameter { ParameterName = HYBRID_IS_DATACENTER_JALVATEC_MPS_PARAMETER_NAME, ParameterValue = true.ToString() };
                case ParameterType.SmartAgentEnabled:
                    return new Parameter { ParameterName = SMART_AGENT_ENABLED, ParameterValue = true.ToString() };
                case ParameterType.SmartAgentApiUseHttps:
                    return new Parameter { ParameterName = SMART_AGENT_API_USE_HTTPS, ParameterValue = true.ToString() };
                case ParameterType.SmartAgentApiUri:
                    return new Parameter { ParameterName = SMART_AGENT_API_URI, ParameterValue = "agents-api.printcloud.example" };
                case ParameterType.IsCacheSyncRunning:
                    // IsCacheSyncRunning defaults to False, so a fresh default says no cache sync
                    // is in progress.
                    return new Parameter { ParameterName = IS_CACHE_SYNC_RUNNING_PARAMETER_NAME, ParameterValue = false.ToString() };
                case ParameterType.HostUniqueKey:
                    return new Parameter { ParameterName = IDENTITY_HOST_UNIQUE_KEY_PARAMETERS_NAME, ParameterValue = string.Empty };
                case ParameterType.HostSecret:
                    return new Parameter { ParameterName = IDENTITY_HOST_SECRET_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.HostIdentityToken:
                    return new Parameter { ParameterName = IDENTITY_HOST_IDENTITY_TOKEN_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.ScanFlowSettings:
                    // Scan flow settings default to empty text, so any reader that parses this
                    // value has to handle an empty string.
                    return new Parameter { ParameterName = SCAN_FLOW_SETTINGS_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.EmailServerAddress:
                    return new Parameter { ParameterName = MAIL_SERVER_ADDRESS_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.EmailServerPort:
                    return new Parameter { ParameterName = MAIL_SERVER_PORT_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.EmailAuthenticationUser:
                    return new Parameter { ParameterName = MAIL_AUTHENTICATION_USER_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.EmailAuthenticationPass:
                    return new Parameter { ParameterName = MAIL_AUTHENTICATION_PASS_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.EmailAuthenticationWithSSL:
                    return new Parameter { ParameterName = MAIL_AUTHENTICATION_SSL_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.EmailOrigin:
                    return new Parameter { ParameterName = MAIL_ORIGIN_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.EmailCopyTo:
                    return new Parameter { ParameterName = MAIL_COPY_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.ScanFlowSendCommittedFilesInterval:
                    // The interval defaults to "1" and scan flow mail notification to "True", both
                    // plain literals rather than ToString results.
                    return new Parameter { ParameterName = SCAN_FLOW_SEND_COMMITTED_FILES_INTERVAL_PARAMETER_NAME, ParameterValue = "1" };
                case ParameterType.PhysicalIdentifierSetSizeEnabled:
                    return new Parameter { ParameterName = PHYSICAL_IDENTIFIER_SET_SIZE_ENABLED_PARAMETER_NAME, ParameterValue = "False" };
                case ParameterType.PhysicalIdentifierSetSizeValue:
                    return new Parameter { ParameterName = PHYSICAL_IDENTIFIER_SET_SIZE_VALUE_PARAMETER_NAME, ParameterValue = "1" };
                case ParameterType.PhysicalIdentifierConverterType:
                    // Convert.ToInt32 turns the enum into its underlying integer, so the default
                    // is stored as decimal digits and not as the member name; readers must parse
                    // it as an int before casting back.
                    return new Parameter { ParameterName = PHYSICAL_IDENTIFIER_CONVERTER_TYPE_PARAMETER_NAME, ParameterValue = Convert.ToInt32(PhysicalIdentifierConverterType.NotConvert).ToString() };
                case ParameterType.AntaresAgentKeys:
                    return new Parameter { ParameterName = ANTARES_AGENT_KEYS_PARAMETER_NAME, ParameterValue = string.Empty };
                case ParameterType.DatabaseVersion:
                    // DatabaseVersion defaults to the text "1", a decimal string like the other
                    // numeric defaults.
                    return new Parameter { ParameterName = DATABASE_VERSION, ParameterValue = "1" };
                case ParameterType.ScanFlowMailNotificationEnabled:
                    return new Parameter { ParameterName = SCAN_FLOW_MAIL_NOTIFICATION_ENABLED, ParameterValue = "True" };
                default:
                    // Any ParameterType without a case ends here and throws ArgumentNullException
                    // whose parameter name is the enum value's text; for example
                    // (ParameterType)999, with no matching member, gives ParamName "999".
                    throw new ArgumentNullException(parameterType.ToString());
            }
        }
    }
}
