/*
 * Loads the settings that every integration plugin shares: install path, forced job title, host
 * version, the folder for outgoing log packages, and an enterprise key chosen by server type.
 * Derived classes read these protected fields after this constructor has run and set the folder
 * fields themselves.
 */
using System;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Business.ErpSettings;
using JalvaTec.Core.Logs;

namespace JalvaTec.tormeTro.Host.Business.Integrations
{
    /// <summary>
    /// Base Class for plug-in integration
    /// </summary>
    public abstract class IntegrationBase
    {
        #region Properties

        /// <summary>
        /// Variáveis de controle do tormeTro
        /// </summary>
        protected bool _isEnabled = false;
        protected string _filesFolder;
        protected string _errorFolder;
        protected string _historicFolder;
        protected string _domain;
        protected string _hostPathInstall;
        protected string _nplFolderPath;
        protected string _enterpriseKey;
        protected string _hostVersion;
        protected string _forcedTitle;
        protected string[] _usersBlocked;

        #endregion

        #region Constructor
        /// <summary>
        /// Construtor da Classe
        /// </summary>
        protected IntegrationBase()
        {
            _hostPathInstall = Settings.PathInstall;
            _forcedTitle = Settings.ForcedTitle;

            // Cloud uses the cloud key, Hybrid uses the 360 key only when that option is on, and
            // Local uses none; any other server type leaves _enterpriseKey null.
            switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    _enterpriseKey = CloudTormetro.EnterpriseKeyCloud;
                    break;
                case ServerSettings.ServerType.Hybrid:
                    _enterpriseKey = HybridTormetro.IsUseEnterpriseKeyFor360 ? HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case ServerSettings.ServerType.Local:
                    _enterpriseKey = string.Empty;
                    break;
            }

            _hostVersion = Settings.Version;

            // No trailing backslash; GenericJobs appends \FilesToSend\ to this path.
            _nplFolderPath = Settings.WorkFolder + @"\Logs";
        }

        #endregion
    }
}
