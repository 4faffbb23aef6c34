namespace JalvaTec.tormeTro.Host.Tools.DBManager
{
    /// <summary>
    /// The database a password dialog is about.
    /// </summary>
    public enum DataBaseType
    {
        Host = 0,
        Host360 = 1,
        Cache = 2,
        LdapSync = 3
    }
}
