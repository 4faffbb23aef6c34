/*
 * Holds the importer's folder paths, read once from Settings at construction. It restarts the host
 * Windows service through ServiceControl by stopping it and then starting it. AccountsFolder is
 * the working folder that IntermediateStep3 uses. When a restart fails, MsgError holds a resource
 * key.
 */
using System;
using JalvaTec.Core.Session;
using System.Windows.Forms;
using System.ServiceProcess;
using JalvaTec.Core.Globalization;
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter
{
    public class Manager
    {
        private String _accountsFolder;
        private String _pathInstall;
        private string _msgError;
        public Manager()
        {
            // Built as WorkFolder + "\\Importer\\Users"; the value stays fixed for the life of
            // this Manager.
            _accountsFolder = Settings.WorkFolder + "\\Importer\\Users";
            _pathInstall = Settings.PathInstall;
        }
        #region << Properties >>
        public String AccountsFolder
        {
            get
            {
                return _accountsFolder;
            }
        }
        public string PathInstall
        {
            get
            {
                return _pathInstall;
            }
        }
        public string MsgError
        {
            get
            {
                return _msgError;
            }
        }
        #endregion
        /// <summary>
        /// Returns false unless the stop returns Success. A service that is installed but not
        /// running therefore counts as a failure and is not started. MsgError gets the same key on
        /// either failure.
        /// </summary>
        public bool RestartService()
        {
            Cursor.Current = Cursors.WaitCursor;
            ServiceControl control = new ServiceControl();
            ServiceControl.ActionServiceStatus status = control.StopService("tormeTroHostService");
            if (status != ServiceControl.ActionServiceStatus.Success)
            {
                _msgError = "TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore";
                return false;
            }
            status = control.StartService("tormeTroHostService");
            if (status != ServiceControl.ActionServiceStatus.Success)
            {
                _msgError = "TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore";
                return false;
            }
            Cursor.Current = Cursors.Default;
            return true;
        }
    }
}
