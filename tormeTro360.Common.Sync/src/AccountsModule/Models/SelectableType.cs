namespace tormeTro360.Common.Sync.Domain.AccountsModule.Models
{
    /// <summary>
    /// Who may select an account: anyone, or only the users listed on it.
    /// </summary>
    public enum SelectableType
    {
        Anyone = 1,
        PerUsers = 2
    }
}
