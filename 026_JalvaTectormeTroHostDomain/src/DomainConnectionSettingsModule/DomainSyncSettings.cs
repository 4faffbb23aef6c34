using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule
{
    /// <summary>
    /// Sync options for a domain, all set to usable defaults by the constructor so the nested
    /// objects are never null after creation.
    /// </summary>
    public class DomainSyncSettings
    {
        public DomainSyncSettings()
        {
            AccountsSettings = new AccountsSyncSettings();
            GroupsSettings = new GroupsSyncSettings();
            UsersSettings = new UsersSyncSettings();
            BasesOfSearch = new List<string>();
            // Default of 60 minutes between user syncs.
            SyncInterval = 60;
        }

        /// <summary>
        /// Intervalo entre sincronização dos usuários, em minutos.
        /// </summary>
        public int SyncInterval { get; set; }

        /// <summary>
        /// Flag de uso de Base de pesquisa personalizada.
        /// </summary>
        public bool UseCustomBaseOfSearchFilter { get; set; }

        /// <summary>
        /// Identificadores de objeto, ou unidades organizacionais personalizadas para pesquisa.
        /// </summary>
        public List<string> BasesOfSearch { get; set; }
        
        /// <summary>
        /// Parâmetros de configuração de contas em domínio.
        /// </summary>
        public AccountsSyncSettings AccountsSettings { get; set; }

        /// <summary>
        /// Parâmetros de configuração de Grupos em domínio.
        /// </summary>
        public GroupsSyncSettings GroupsSettings { get; set; }

        /// <summary>
        /// Parâmetros de configuração de Usuários em domínio.
        /// </summary>
        public UsersSyncSettings UsersSettings { get; set; }
    }
}
