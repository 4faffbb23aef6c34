namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// Define qual o authentication digest será utilizado pelo Host NETP quando for monitorar os dispositivos.
    /// </summary>
    public enum AuthenticationDigests
    {
        /// <summary>
        /// Não é preciso autenticação
        /// </summary>
        None = 0,

        /// <summary>
        /// Prioriza o uso do MD5
        /// </summary>
        MD5 = 1,

        /// <summary>
        /// Prioriza o uso do SHA1
        /// </summary>
        SHA1 = 2
    }

    /// <summary>
    /// Especifica o tipo de descarte de dispositivos na monitoração
    /// </summary>
    public enum DiscardRuleType
    {
        /// <summary>
        /// Descarta sinalizado um endereço específico
        /// </summary>
        NetworkAddress = 0,
        /// <summary>
        /// Descarta sinalizado Número de Serie da Impressora
        /// </summary>
        SerialNumber = 1
    }

    /// <summary>
    /// Especifica o protocolo do controlador de domínio.
    /// </summary>
    public enum DomainControllerAccessProvider
    {
        /// <summary>
        /// Lightweight Directory Access Protocol.
        /// </summary>
        LDAP = 1,

        /// <summary>
        /// Provers access to the user objects in a domain by using the WinNT provider.
        /// </summary>
        WinNT = 2,

        /// <summary>
        /// Open source LDAP implementation
        /// </summary>
        OpenLDAP = 3
    }

    /// <summary>
    /// Numeric values may be stored or exchanged as integers, so keep Local at 0 and Cloud at 1.
    /// </summary>
    public enum HostMonitoringConfigurationMode
    {
        Local = 0,

        Cloud = 1
    }

    /// <summary>
    /// Define qual o privacy protocol será utilizado pelo Host NETP quando for monitorar os dispositivos.
    /// </summary>
    public enum PrivacyProtocols
    {
        /// <summary>
        /// Não é preciso privacy protocol
        /// </summary>
        None = 0,

        /// <summary>
        /// Data Encryption Standard
        /// </summary>
        DES = 1,

        /// <summary>
        /// Advanced Encryption Standard 128
        /// </summary>
        AES128 = 2,

        /// <summary>
        /// Advanced Encryption Standard 192
        /// </summary>
        AES192 = 3,

        /// <summary>
        /// Advanced Encryption Standard 256
        /// </summary>
        AES256 = 4,

        /// <summary>
        /// Triple Data Encryption Standard
        /// </summary>
        TripleDES = 5,

        /// <summary>
        /// Advanced Encryption Standard 192 with the extended key localization ("C" variant)
        /// </summary>
        AES192C = 6,

        /// <summary>
        /// Advanced Encryption Standard 256 with the extended key localization ("C" variant)
        /// </summary>
        AES256C = 7,
    }

    /// <summary>
    /// Especifica a versão do SNMP que será utilizada na monitoração de dispositivos.
    /// </summary>
    public enum SnmpVersion
    {
        /// <summary>
        /// SNMP versão 1.
        /// </summary>
        Version1 = 1,
        
        /// <summary>
        /// SNMP versão 2.
        /// </summary>
        Version2 = 2,

        /// <summary>
        /// SNMP versão 3.
        /// </summary>
        Version3 = 3
    }
}
