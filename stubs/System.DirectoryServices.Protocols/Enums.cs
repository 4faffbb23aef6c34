// Stand-in for System.DirectoryServices.Protocols (over Mono's Novell.Directory.Ldap): the enums
// that 009, 055, 056 and 078 use (AuthType, SearchScope, SearchOption) and the LDAP result codes
// that responses and exceptions carry (022 tests for ResultCode.NoSuchObject).
namespace System.DirectoryServices.Protocols
{
    /// <summary>
    /// How LdapConnection.Bind authenticates.
    /// </summary>
    public enum AuthType
    {
        /// <summary>Simple bind with "domain\user" (or "user" when no domain is given) and the password.</summary>
        Basic = 1,

        /// <summary>Windows Negotiate (Kerberos or NTLM); not available on this platform.</summary>
        Negotiate = 2,

        /// <summary>SASL EXTERNAL with the client certificate; not available on this platform.</summary>
        External = 8
    }

    /// <summary>
    /// Depth of a search below its base entry.
    /// </summary>
    public enum SearchScope
    {
        Base = 0,
        OneLevel = 1,
        Subtree = 2
    }

    /// <summary>
    /// Flags of the search options control.
    /// </summary>
    public enum SearchOption
    {
        DomainScope = 1
    }

    /// <summary>
    /// LDAP result codes (RFC 4511 and the Active Directory additions).
    /// </summary>
    public enum ResultCode
    {
        Success = 0,
        OperationsError = 1,
        ProtocolError = 2,
        TimeLimitExceeded = 3,
        SizeLimitExceeded = 4,
        CompareFalse = 5,
        CompareTrue = 6,
        AuthMethodNotSupported = 7,
        StrongAuthRequired = 8,
        ReferralV2 = 9,
        Referral = 10,
        AdminLimitExceeded = 11,
        UnavailableCriticalExtension = 12,
        ConfidentialityRequired = 13,
        SaslBindInProgress = 14,
        NoSuchAttribute = 16,
        UndefinedAttributeType = 17,
        InappropriateMatching = 18,
        ConstraintViolation = 19,
        AttributeOrValueExists = 20,
        InvalidAttributeSyntax = 21,
        NoSuchObject = 32,
        AliasProblem = 33,
        InvalidDNSyntax = 34,
        AliasDereferencingProblem = 36,
        InappropriateAuthentication = 48,
        InsufficientAccessRights = 50,
        Busy = 51,
        Unavailable = 52,
        UnwillingToPerform = 53,
        LoopDetect = 54,
        SortControlMissing = 60,
        OffsetRangeError = 61,
        NamingViolation = 64,
        ObjectClassViolation = 65,
        NotAllowedOnNonLeaf = 66,
        NotAllowedOnRdn = 67,
        EntryAlreadyExists = 68,
        ObjectClassModificationsProhibited = 69,
        ResultsTooLarge = 70,
        AffectsMultipleDsas = 71,
        VirtualListViewError = 76,
        Other = 80
    }
}
