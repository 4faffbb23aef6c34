using System.Text;

namespace JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule
{
    /// <summary>
    /// LDAP search options; zero in Timeout or PageSize means "use the default".
    /// </summary>
    public class SearchSettings
    {
        private int _timeout;

        private int _pageSize;

        public int SearchSettingsID { get; set; }

        /// <summary>
        /// Tempo-limite da busca de informações no Diretório ativo. (tempo em segundos).
        /// </summary>
        public int Timeout
        {
            get
            {
                // A stored 0 reads back as 60 seconds.
                if (_timeout == 0)
                    return 60;
                else
                    return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }

        /// <summary>
        /// Tamanho da pagina que será retornada a busca de informações no Diretório Ativo.
        /// </summary>
        public int PageSize
        {
            get
            {
                // A stored 0 reads back as 500 entries per page.
                if (_pageSize == 0)
                    return 500;
                else
                    return _pageSize;
            }
            set
            {
                _pageSize = value;
            }
        }

        /// <summary>
        /// Tamanho máximo da busca de informações no Diretório Ativo.
        /// </summary>
        public int SizeLimit { get; set; }
        
        /// <summary>
        /// Habilitar Paginação da busca server side (lado do servidor).
        /// </summary>
        public bool PageControlServerSide { get; set; }
        
        /// <summary>
        /// Habilitar Flag de controle de busca de página.
        /// </summary>
        public bool PageControlIsCritical { get; set; }

        /// <summary>
        /// Flag de controle de opções de busca.
        /// </summary>
        public bool SearchOptionsControlIsCritical { get; set; }

        /// <summary>
        /// Habilitar opção de busca server side (lado do servidor).
        /// </summary>
        public bool SearchOptionsControlServerSide { get; set; }

        /// <summary>
        /// Paging and search-option controls default to server-side and critical; SizeLimit stays
        /// 0.
        /// </summary>
        public SearchSettings()
        {
            PageControlServerSide = true;
            PageControlIsCritical = true;
            SearchOptionsControlIsCritical = true;
            SearchOptionsControlServerSide = true;
        }

        public override string ToString()
        {
            StringBuilder strSearchInfoToStatusLog = new StringBuilder();
            strSearchInfoToStatusLog.AppendFormat("Timeout: {0}\r\n", this.Timeout);
            strSearchInfoToStatusLog.AppendFormat("PageSize: {0}\r\n", this.PageSize);
            strSearchInfoToStatusLog.AppendFormat("SizeLimit: {0}\r\n", this.SizeLimit);
            strSearchInfoToStatusLog.AppendFormat("PageControlServerSide: {0}\r\n", this.PageControlServerSide);
            strSearchInfoToStatusLog.AppendFormat("PageControlIsCritical: {0}\r\n", this.PageControlIsCritical);
            strSearchInfoToStatusLog.AppendFormat("SearchOptionsControlIsCritical: {0}\r\n", this.SearchOptionsControlIsCritical);
            // This last line has no CRLF, so a caller that appends after it has to add its own
            // line break.
            strSearchInfoToStatusLog.AppendFormat("SearchOptionsControlServerSide: {0}", this.SearchOptionsControlServerSide);
            return strSearchInfoToStatusLog.ToString();
        }
    }
}
