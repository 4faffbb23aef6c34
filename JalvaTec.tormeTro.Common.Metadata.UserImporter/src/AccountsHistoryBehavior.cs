namespace JalvaTec.tormeTro.Common.Metadata.UserImporter
{
    /// <summary>
    /// What the server does with the jobs already accounted to a user whose account changes in an
    /// import: leave them on the old account, or keep the history and move it to the new one.
    /// Stored by name ("NoHistory" is the setting's default).
    /// </summary>
    public enum AccountsHistoryBehavior
    {
        NoHistory = 0,
        KeepHistory = 1
    }
}
