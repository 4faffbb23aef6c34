/*
 * How an account may be selected. NonSelectable is 0, the default value, and AllowedUsers works
 * with Account.SelectionAllowedUsers.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.AccountsModule
{
    public enum AccountSelectionType
    {
        NonSelectable = 0,
        Everyone = 1,
        AllowedUsers = 2,
    }
}
