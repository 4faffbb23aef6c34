namespace JalvaTec.tormeTro.Host.Business.SendFile.Files
{
    /// <summary>
    /// The numeric values must stay as they are, since they identify file types by number.
    /// </summary>
    public enum FileTypes
    {
        NPL = 2,
        NSL = 5,
        QTD = 8,
        ALD = 9,
        NPA = 10,
        NPH = 11,
        NUI = 12,
        NCI = 13,

        // The names the importers, the cache synchronization and the administration use for the
        // same kinds (same numbers, so the service sees the kind above).
        Users = NUI,
        AccountsAD = NUI,
        SelectableAccounts = NUI,
        NUIFiles = NUI,
        CreditImport = QTD,
        Mapper = ALD,
        CredentialsReset = NCI,
        Credential = NCI,
        LOGS = NPA
    }
}
