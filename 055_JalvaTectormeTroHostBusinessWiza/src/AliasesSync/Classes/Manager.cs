/*
 * Holds the importer's folder paths and restarts a Windows service. The constructor derives the
 * aliases work folder from Settings.WorkFolder and copies the install path, and both are exposed
 * read-only. RestartService leaves a localized message in MsgError when it fails.
 */
using System.Windows.Forms;

using JalvaTec.Core.Globalization;


namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync.Classes
{
    public class Manager
    {
        #region Variables and Atributes

        private string _aliasesFolder;
        private string _pathInstall;

        private string _msgError;
        #endregion Variables and Atributes

        #region Getters and Setters

        public string AliasesFolder
        {
            get
            {
                return _aliasesFolder;
            }
        }

        public string MsgError
        {
            get
            {
                return _msgError;
            }
        }

        public string PathInstall
        {
            get
            {
                return _pathInstall;
            }
        }
        #endregion Getters and Setters

        #region Constructors

        public Manager()
        {
            // For example, a WorkFolder of C:\Work gives C:\Work\Importer\Aliases.
            _aliasesFolder = Settings.WorkFolder + "\\Importer\\Aliases";
            _pathInstall = Settings.PathInstall;
        }
        #endregion Constructors

        /// <summary>
        /// Stops and then starts nHService. If the stop does not report Success, the start is never
        /// attempted. Either failure sets the same message and returns false.
        /// </summary>
        public bool RestartService()
        {
            Cursor.Current = Cursors.WaitCursor;
            ServiceControl sc = new ServiceControl();
            
            if (sc.StopService("nHService") != ServiceControl.ActionServiceStatus.Success)
            {
                _msgError = ResourceHelper.GetString("TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore");
                return false;
            }
            if (sc.StartService("nHService") != ServiceControl.ActionServiceStatus.Success)
            {
                _msgError = ResourceHelper.GetString("TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore");
                return false;
            }

            Cursor.Current = Cursors.Default;
            return true;
        }

    }
}
