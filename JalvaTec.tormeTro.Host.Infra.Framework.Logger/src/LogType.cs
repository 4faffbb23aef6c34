/*
 * Names the log files that Logger keeps apart. Logger caches one logger per member and builds its
 * file name from the member's ToString, which is the member name exactly as written here.
 */
namespace JalvaTec.tormeTro.Host.Infra.Framework.Logger
{
    /// <summary>
    /// Each member names its own log file (WorkFolder\Traces\&lt;member&gt;.log), so two members
    /// never share a file.
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// The leading underscore is part of the name, so this member's file is
        /// _360SyncService.log.
        /// </summary>
        _360SyncService,
        Antares,
        Api,
        ApiHelper,
        AuthenticatorHelper,
        CacheSync,
        CallCenter,
        CommandLine,
        Communication,
        ConsolidatedLog,
        CORE,
        Database,
        DataSync,
        Debug,
        EXECUTION,
        File,
        FileEDocument,
        FileLog,
        Flow,
        /// <summary>
        /// Logger.GetLogger() without an argument uses this member.
        /// </summary>
        Host,
        Host360,
        Host360Application,
        Host360Jobs,
        HttpClient,
        INTERNAL,
        LDAP,
        LdapSync,
        LOCALSYNC,
        LogManageService,
        MPS,
        NPS360LdapSync,
        Portal360,
        SaveToner360MemberSync,
        SaveTonerRulesSyncService,
        ScanFlowFtpDestinationService,
        Server,
        ServerConfiguration,
        Service,
        Service360,
        Smart,
        Sync,
        Tray
    }
}
