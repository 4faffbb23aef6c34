/*
 * Names the kinds of data a synchronization file carries; each value is a distinct power of two,
 * so values can be combined bitwise.
 */
namespace JalvaTec.tormeTro.Common.Metadata.UsersSync
{
    public enum SynchronizationType
    {
        Accounts = 0x00000001,
        Groups = 0x00000002,
        Users = 0x00000004,
        UsersIncludePIN = 0x00000008,
        UsersIncludeSecurePIN = 0x00000010,
        UsersIncludePhysicalIdentifier = 0x00000020,
        UsersIncludeEmail = 0x00000040,
        UsersIncludeAccount = 0x00000080,
        UsersIncludeGroups = 0x00000100

    }
}
