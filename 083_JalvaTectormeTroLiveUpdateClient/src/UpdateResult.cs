using System;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Business
{
    /// <summary>
    /// Classe com os dados do resultado final da atualização aplicada.
    /// </summary>
    public class UpdateResult
    {
        /// <summary>
        /// Each record keeps the installed and requested versions, the action and the time of one
        /// update, so the history can show what changed.
        /// </summary>
        private string _installedVersion;
        private string _requestedVersion;
        private ActionType _actionType;
        private DateTime _updateTime;
        private string _description;

        /// <summary>
        /// Obtém ou define a versão instalada.
        /// </summary>
        public string InstalledVersion
        {
            get
            {
                return _installedVersion;
            }

            set
            {
                _installedVersion = value;
            }
        }

        /// <summary>
        /// Obtém ou define a versão requisitada para instalação.
        /// </summary>
        public string RequestedVersion
        {
            get
            {
                return _requestedVersion;
            }

            set
            {
                _requestedVersion = value;
            }
        }

        /// <summary>
        /// Obtém ou define qual foi a ação realizada na versão de update desejada (Upgrade ou DownGrade).
        /// </summary>
        public ActionType ActionType
        {
            get
            {
                return _actionType;
            }

            set
            {
                _actionType = value;
            }
        }

        /// <summary>
        /// Obtém ou define o horário de validração da solicitação.
        /// </summary>
        public DateTime UpdateTime
        {
            get
            {
                return _updateTime;
            }

            set
            {
                _updateTime = value;
            }
        }

        /// <summary>
        /// Obtém ou define a descrição do resultado.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="UpdateResult"/>.
        /// </summary>
        public UpdateResult()
        {
            // Defaults are empty strings rather than null, so a record built this way never holds
            // null text.
            _installedVersion = String.Empty;
            _requestedVersion = String.Empty;
            // DateTime.MinValue stands for "no time recorded yet".
            _updateTime = DateTime.MinValue;
            _description = String.Empty;
            _actionType = ActionType.NoAction;
        }

        /// <summary>
        /// Stores the arguments as given, so null values are kept rather than turned into empty
        /// strings.
        /// </summary>
        public UpdateResult(string installedVersion, string requestedVersion, DateTime updateTime, string description, ActionType actionType)
        {
            _installedVersion = installedVersion;
            _requestedVersion = requestedVersion;
            _updateTime = updateTime;
            _description = description;
            _actionType = actionType;
        }
    }
}
