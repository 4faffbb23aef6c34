using System;

namespace JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule
{
    #region // Nova Versão 3.0 //

    /// <summary>
    /// Parâmetros de configuração do Domínio LDAP.
    /// </summary>
    [Flags]
    public enum AdvancedParameters
    {
        /// <summary>
        /// Identificador de busca para o Logon de usuário (sAMAccountName).
        /// </summary>
        Logon = 1,

        /// <summary>
        /// Identificador de busca para o nome do Usuário.
        /// </summary>
        FullName = 2,

        /// <summary>
        /// Identificador de busca para o E-mail do usuário.
        /// </summary>
        Email = 4,

        /// <summary>
        /// Identificador de busca para o nome do grupo.
        /// </summary>
        GroupName = 8,

        /// <summary>
        /// Identificador de busca para o tipo de Objeto Usuário.
        /// </summary>
        UserObjectClass = 16,

        /// <summary>
        /// Identificador de busca para o tipo de Objeto Grupo.
        /// </summary>
        GroupObjectClass = 32,

        /// <summary>
        /// Identificador de busca para o tipo de Objeto Unidade Organizacional.
        /// </summary>
        OrganizationalUnitObjectClass = 64,

        /// <summary>
        /// Identificador de busca para Conta de usuário.
        /// </summary>
        AccountName = 128,

        /// <summary>
        /// Identificador de busca para o Código da Conta.
        /// </summary>
        AccountCode = 256,

        /// <summary>
        /// Identificador de busca para o PIN do usuário.
        /// </summary>
        PIN = 512,

        /// <summary>
        /// Identificador de busca para o PIN seguro do usuário.
        /// </summary>
        SecurePIN = 1024,

        /// <summary>
        /// Identificador de busca para o Código de identificação do Usuário.
        /// </summary>
        PhysicalIdentifier = 2048,

        /// <summary>
        /// Identificador de busca para o nome da Unidade Organizacional.
        /// </summary>
        OrganizationalUnitName = 4096,

        /// <summary>
        /// Identificador de busca para o Filtro de pesquisa de contas.
        /// </summary>
        AccountsSearchFilter = 8192,

        /// <summary>
        /// Identificador de busca para o Filtro de pesquisa de usuários.
        /// </summary>
        UsersSearchFilter = 16384,

        /// <summary>
        /// Identificador de busca para o Filtro de pesquisa de grupos.
        /// </summary>
        GroupsSearchFilter = 32768,

        /// <summary>
        /// Identificador de busca para o parâmetro memberOf.
        /// </summary>
        UserGroupMemberships = 65536,

        /// <summary>
        /// Identificador de Base de pesquisa para outros sistemas.
        /// </summary>
        ScanDirectory = 131072
    }
    #endregion
}
