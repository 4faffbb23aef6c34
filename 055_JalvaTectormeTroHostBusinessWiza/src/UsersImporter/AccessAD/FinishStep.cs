using System;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.IO;
using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.Tracer;
using Action = JalvaTec.Core.Components.UI.ActionControl.Action;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD
{
    /// <summary>
    /// Classe com informações do passo final da importação.
    /// </summary>
    public class FinishStep
    {
        #region Atributos
        /// <summary>
        /// Gerente de seleção dos tipos de parâmetros a serem importados.
        /// </summary>
        private Manager _objMgr;

        /// <summary>
        /// NDDWisardControl Página que é chamada a classe.
        /// </summary>
        private ActionControl _nddWizardControl;

        /// <summary>
        /// Arrau que guarda as ações do importador.
        /// </summary>
        private List<Action> _actions;

        /// <summary>
        /// Indica se o processo terminou ou não.
        /// </summary>
        private bool _processFinished;

        /// <summary>
        /// Indica se ocorreu erro no processo.
        /// </summary>
        private bool _hasError;

        /// <summary>
        /// Mensagem de erro para ser colocada o waiting.
        /// </summary>
        private string _msgError;

        /// <summary>
        /// Mensagem de erro de exception para ser colocada no waiting.
        /// </summary>
        private string _msgException;

        /// <summary>
        /// Indica se vai executar a importação agora ou não.
        /// </summary>
        private bool _executeNow;
        #endregion Atributos

        #region Propriedades
        /// <summary>
        /// Indica se o processo terminou ou não.
        /// </summary>
        public bool ProcessFinished
        {
            get { return _processFinished;}
        }

        /// <summary>
        /// Indica se ocorreu erro no processo.
        /// </summary>
        public bool HasError
        {
            get { return _hasError;}
        }
        #endregion Propriedades

        #region Métodos
        /// <summary>
        /// Construtor default da classe.
        /// </summary>
        /// <param name="executeNow">Indica se vai executar a importação agora.</param>
        /// <param name="objMgr">Gerente de seleção dos parâmetros.</param>
        /// <param name="nddWizardControl">Controle de ações do wizard.</param>
        public FinishStep(bool executeNow, Manager objMgr, ActionControl nddWizardControl)
        {
            _executeNow = executeNow;
            _objMgr = objMgr;
            _nddWizardControl = nddWizardControl;
            _actions = new List<Action>();
        }

        /// <summary>
        /// Método responsável por vincular as ações no waiting control.
        /// </summary>
        private delegate void DelAddActions(List<Action> actions);

        /// <summary>
        /// Método responsável por atualizar as ações no waiting control.
        /// </summary>
        private delegate void DelUpdateActions(string type, string actionName, string msg, string fullMsg);

        /// <summary>
        /// Método responsável por vincular as ações no waiting control.
        /// </summary>
        /// <param name="actions">Array of actions to load.</param>
        private void AddActions(List<Action> actions)
        {
            _nddWizardControl.LoadActions(actions);
        }

        /// <summary>
        /// Método responsável por atualizar as ações no waiting control.
        /// </summary>
        /// <param name="type">Tipo da ação.</param>
        /// <param name="actionName">Nome da ação.</param>
        /// <param name="msg">Mensagem.</param>
        /// <param name="fullMsg">Mensagem completa.</param>
        private void UpdateActions(string type, string actionName, string msg, string fullMsg)
        {
            // Type names are matched case-insensitively; an unknown type updates nothing.
            if( type.ToLower() == "processing")
            {
                _nddWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Processing, msg, fullMsg);
                return;
            }

            if ( type.ToLower() == "success")
            {
                _nddWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Success, msg, fullMsg);
                return;
            }

            if( type.ToLower() == "error")
            {
                _nddWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Error, msg, fullMsg);
                return;
            }

            if( type.ToLower() == "canceled")
            {
                _nddWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Canceled, msg, fullMsg);
            }
        }

        /// <summary>
        /// Método para start the process.
        /// </summary>
        public void StartProcess()
        {
            // The work runs on a background thread so the wizard stays responsive and the thread
            // does not keep the process alive on exit.
            Thread tEnd = new Thread(Process);
            tEnd.IsBackground = true;
            tEnd.Start();
        }

        /// <summary>
        /// Método chamado na trade responsável por fazer o processo.
        /// </summary>
        private void Process()
        {
            // A new thread does not inherit the UI culture, so it is set again before any resource
            // strings are read.
            GlobalizationSettings.InitializeCulture();
            this.LoadActions();

            Thread.Sleep(500);
            // All control updates go through Invoke because the control belongs to the UI thread.
            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), new object[] { "processing", "1", "", "" });

            if (!Directory.Exists(_objMgr.AccountsADFolder))
            {
                try
                {
                    Directory.CreateDirectory(_objMgr.AccountsADFolder);
                }
                catch (Exception except)
                {
                    // Failing to create the folder ends the run: step 1 is marked as error and the
                    // rest as canceled.
                    _hasError = true;
                    _processFinished = true;
                    _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "1", ResourceHelper.GetString("Canceled"), except.Message + "\r\n\r\n" + except);
                    _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "2", ResourceHelper.GetString("Canceled"), except.Message + "\r\n\r\n" + except);
                    _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), except.Message + "\r\n\r\n" + except);
                    return;
                }
            }

            Thread.Sleep(250);
            
            // If saving the settings fails, the import and sending are not attempted.
            if(! WriteConfig())
            {
                _hasError = true;
                _processFinished = true;
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "1", ResourceHelper.GetString("Failure"), _msgError + "\r\n\r\n" + _msgException);
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "2", ResourceHelper.GetString("Canceled"), _msgError + "\r\n\r\n" + _msgException);
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), _msgError + "\r\n\r\n" + _msgException);
                return;
            }

            try
            {
                // When not executing now, only the settings are saved and both steps still report
                // success.
                if (_executeNow)
                {
                    UsersProcess UPro = new UsersProcess();
                    UPro.CheckedOUs = _objMgr.CheckedListOUFilter;
                    UPro.Execute();
                }
            }
            catch (Exception ex)
            {
                // The messages shown are taken from the exception, which is also written to the
                // event log.
                _msgError = ex.Message;
                _msgException = ex.ToString();
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "1", ResourceHelper.GetString("Failure"), _msgError + "\r\n\r\n" + _msgException);
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "2", ResourceHelper.GetString("Canceled"), _msgError + "\r\n\r\n" + _msgException);
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), _msgError + "\r\n\r\n" + _msgException);
                _hasError = true;
                _processFinished = true;
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorExecuteMethod") + " " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
                return;
            }

            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "success", "1", "", "");

			Thread.Sleep(500);
			System.Diagnostics.Process objectProcess = new System.Diagnostics.Process();
			try 
			{
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "processing", "2", "", "");
                if (_executeNow)
                {
                    // The AD accounts file is sent only when the import ran in this session.
                    SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(SendFile.Files.FileTypes.AccountsAD, false)).Send(true, 15);
                }
			}
			catch(Exception ex) 
			{
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "2", ResourceHelper.GetString("Failure"), ex.Message + "\r\n\r\n" + ex);
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), ex.Message + "\r\n\r\n" + ex);
                _hasError = true;
                _processFinished = true;
                return;
            }
			finally
			{
				objectProcess.Close();	
			}

            // Step 2 is marked success only when the send above did not fail.
            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "success", "2", "", "");
            Thread.Sleep(500);
            // Flags are set last so a poller sees the finished state only after every update was
            // sent.
            _hasError = false;
            _processFinished = true;
        }

        /// <summary>
        /// Cria a lista de ações do importer.
        /// </summary>
        /// <returns>Verdadeiro se as ações foram carregadas.</returns>
        private bool LoadActions()
        {
            try
            {
                // Action ids "1" and "2" are the names later passed to UpdateActions; renaming
                // them breaks those updates.
                _actions.Add(new Action("1", ResourceHelper.GetString("ProcessNuiFile")));
                _actions.Add(new Action("2", ResourceHelper.GetString("SendFiles")));
            }
            catch
            {
                return false;
            }
            try
            {
                _nddWizardControl.Invoke(new DelAddActions(AddActions), new object[] { _actions });
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Write the config file.
        /// </summary>
        /// <returns>Verdadeiro se as configurações foram gravadas.</returns>
        private bool WriteConfig()
        {
            // The culture is set again since this runs on the worker thread.
            GlobalizationSettings.InitializeCulture();

            try
            {
                UserImporterSettings.AdImportType = _objMgr.ADImportType;
                UserImporterSettings.AdAccessProvider = _objMgr.ADAccessProvider;
                UserImporterSettings.AdServerAddress = _objMgr.ADServerAddress;
                UserImporterSettings.AdDomain = _objMgr.ADDomain;
                UserImporterSettings.AdUsername = _objMgr.ADUsername;
                UserImporterSettings.AdPassword = _objMgr.ADPassword;
                UserImporterSettings.AdDirectoryEntryPath = _objMgr.ADDirectoryEntryPath;
                UserImporterSettings.AdPropertyName = _objMgr.ADPropertyName;
                UserImporterSettings.AdImportUsersWithoutProperty = _objMgr.ADImportUsersWithoutProperty;
                UserImporterSettings.AdPageSize = _objMgr.ADPageSize;
                UserImporterSettings.AdSizeLimit = _objMgr.ADSizeLimit;
                UserImporterSettings.AdFullNameOrigin = _objMgr.ADFullNameOrigin;
                UserImporterSettings.AdPropertyFullName = _objMgr.ADPropertyFullName;
                UserImporterSettings.AdIntervalType = _objMgr.ADSyncInterval;
                UserImporterSettings.AdDay = _objMgr.ADSyncSendDay;
                UserImporterSettings.AdHour = _objMgr.AdSyncSendHour;
                UserImporterSettings.ADCodePropertie = _objMgr.ADCodePropertie;
                UserImporterSettings.AdHistoryAccounting = _objMgr.ADAssingJobs.ToString();
                UserImporterSettings.ADIsToImportAccounts = _objMgr.ADIsToImportAccount;

                UserImporterSettings.AdBaseDN = _objMgr.ADBaseDN;
                UserImporterSettings.ADPort = _objMgr.ADPort;
                UserImporterSettings.ADUseSSL = _objMgr.ADUseSSL;
                UserImporterSettings.ADValidateCertificate = _objMgr.ADValidateCertificate;

                // The OU filter file is written only when a selection exists; an earlier file is
                // left as is otherwise.
                if (_objMgr.CheckedListOUFilter != null)
                {
                    _objMgr.CheckedListOUFilter.ToBinary(Settings.WorkFolder + @"\Importer\Users\ListOUFilter.dat");
                }
            }
            catch (Exception exception)
            {
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorSavingSettingsInDataBase") + " " + exception.Message, System.Diagnostics.EventLogEntryType.Error);
                this._msgException = exception.ToString();
                this._msgError = exception.Message;
                return false;
            }
            return true;
        }
        #endregion Métodos
    }
}
