namespace JalvaTec.tormeTro.Host.Tools.DBManager.DataAcessBusiness
{
    /// <summary>
    /// o tipo do provedor.
    /// </summary>
    public enum ProviderType
    {
        /// <summary>
        /// o SQL server.
        /// </summary>
        SQLServer,

        /// <summary>
        /// o OLEDB.
        /// </summary>
        OLEDB
    }
}
