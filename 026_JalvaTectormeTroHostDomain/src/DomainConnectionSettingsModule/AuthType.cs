namespace JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule
{
    #region // Nova Versão 3.0 //

    /// <summary>
    /// Nível de autenticação do servidor LDAP.
    /// </summary>
    public enum AuthType
    {
        /// <summary>
        /// Autenticação básica.
        /// 
        /// Equivalente do None do HostApi.
        /// </summary>
        Basic = 0,

        /// <summary>
        /// Autenticação Integrada com servidor Windows.
        /// 
        /// Equivalente do NTLM do HostApi.
        /// </summary>
        Negotiate = 1,

        /// <summary>
        /// Autenticação Externa por Certificado Autenticado.
        /// Equivalente do External do HostApi.
        /// </summary>
        External = 2
    }
    #endregion
}
