namespace JalvaTec.tormeTro.Host.Tools.DBManager
{
    /// <summary>
    /// The database a password dialog is about; the Host 360 tab passes its value as the number 1.
    /// </summary>
    public enum DataBaseType
    {
        Host = 0,
        Host360 = 1,
        Cache = 2,
        LdapSync = 3
    }
}
