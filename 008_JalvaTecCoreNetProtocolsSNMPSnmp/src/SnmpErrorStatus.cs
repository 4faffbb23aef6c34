/*
 * Numeric codes carried in the error-status field; the member values are the numbers sent on the
 * wire, so they must not be renumbered.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// error-status field of a PDU (RFC 1157 and RFC 3416).
    /// </summary>
    public enum SnmpErrorStatus {
        NoError = 0,
        TooBig = 1,
        NoSuchName = 2,
        BadValue = 3,
        ReadOnly = 4,
        GenErr = 5,
        /// <summary>
        /// Version 1 defines only codes 0 to 5; codes 6 to 18 come from RFC 3416.
        /// </summary>
        NoAccess = 6,
        WrongType = 7,
        WrongLength = 8,
        WrongEncoding = 9,
        WrongValue = 10,
        NoCreation = 11,
        InconsistentValue = 12,
        ResourceUnavailable = 13,
        CommitFailed = 14,
        UndoFailed = 15,
        AuthorizationError = 16,
        NotWritable = 17,
        InconsistentName = 18
    }
}
