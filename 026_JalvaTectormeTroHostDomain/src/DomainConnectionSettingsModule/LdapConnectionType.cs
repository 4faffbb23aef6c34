namespace JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule
{
    #region // Nova Versão 3.0 //

    /// <summary>
    /// Tipo da conexão de rede do servidor LDAP.
    /// </summary>
    public enum LdapConnectionType
    {
        /// <summary>
        /// Tipo de conexão LDAP.
        /// </summary>
        LDAP = 0,

        /// <summary>
        /// Tipo de conexão Google Cloud Identity.
        /// 
        /// Não utilizado em versões do HostApi.
        /// </summary>
        GoogleCloudIdentity = 1,

        /// <summary>
        /// Tipo de conexão Microsoft Azure AD Domain.
        /// 
        /// Não utilizado em versões do HostApi.
        /// </summary>
        AzureADDS = 2
    }
    #endregion
}
