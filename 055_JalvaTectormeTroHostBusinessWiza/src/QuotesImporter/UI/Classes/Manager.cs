/*
 * Gives the wizard the quotes folder and install path read from Settings, and restarts the host
 * Windows service through ServiceControl while showing the wait cursor. Failures are reported by
 * returning false with a text in MsgError.
 */
using JalvaTec.Core.Globalization;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter.UI.Classes
{
    public class Manager
    {
        private string _quotesFolder;
        private string _pathInstall;
        private string _msgError;
        private bool _isEnterprises;

        public Manager()
        {
            // Both paths are fixed at construction, so later changes to Settings are not seen by
            // this instance.
            _quotesFolder = Settings.WorkFolder + @"\Importer\Quotas";
            _pathInstall = Settings.PathInstall;
        }

        public string QuotesFolder
        {
            get
            {
                return _quotesFolder;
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

        public bool IsEnterprises
        {
            get
            {
                return _isEnterprises;
            }
        }

        /// <summary>
        /// Reinicializa o serviço do Host
        /// </summary>
        /// <returns>true se o serviço foi reiniciado; caso contrário false, com a mensagem em MsgError</returns>
        public bool RestartService()
        {
            Cursor.Current = Cursors.WaitCursor;
            ServiceControl service = new ServiceControl();
            // Stop returns NotInstalled only when the service status cannot be read. A stopped
            // service gives NotStarted and still goes on to be started. Any start result other
            // than Success fails, and MsgError then holds the resource key, not the localized
            // text.
            if (service.StopService("tormeTro.Host") == ServiceControl.ActionServiceStatus.NotInstalled)
            {
                _msgError = "TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore";
                return false;
            }
            if(service.StartService("tormeTro.Host") != ServiceControl.ActionServiceStatus.Success)
            {
                _msgError = "TheJalvaTecnHostServiceNotInstalledPleaseInstallBefore";
                return false;
            }

            Cursor.Current = Cursors.Default;

            return true;
        }
    }
}
