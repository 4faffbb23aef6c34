/*
 * Enumerations for search settings: Parameters values are distinct powers of two, SearchScope
 * picks base, one-level or subtree reach, and AuthType names three authentication types.
 */
namespace JalvaTec.tormeTro.Common.DirectoryHelper
{
    public enum Parameters
    {
        Logon = 1,
        FullName = 2,
        Email = 4,
        GroupName = 8,
        UserObjectClass = 16,
        GroupObjectClass = 32,
        OrganizationalUnitObjectClass = 64,
        AccountName = 128,
        AccountCode = 256,
        PIN = 512,
        SecurePIN = 1024,
        PhysicalIdentifier = 2048,
        UserGroupMemberships = 4096,
        ScanDirectory = 8192
    }

    public enum SearchScope
    {
        Base,
        OneLevel,
        Subtree
    }

    public enum AuthType
    {
        Basic,
        Negotiate,
        External
    }
}
