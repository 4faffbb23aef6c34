/*
 * Runs the last stage of the quotas import wizard on a background thread and reports progress as
 * numbered actions on an action control. ValidateStep starts the thread, which first registers
 * actions "1" and "2" on the control. It then copies the chosen CSV into the quotes folder,
 * optionally runs the import and sends a credit-import notification, and saves the mapping and
 * choices to QuotasImporterSettings. Finally it writes the recurrence settings. Each control
 * update goes through the control's Invoke with the matching delegate, and callers learn the
 * outcome by polling ProcessFinished and HasError.
 */
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2;
using JalvaTec.tormeTro.Host.Business.SendFile;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Timers;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter.UI.Classes
{
    public class IntermediateStep3
    {
        private int _sendType;
        private QuotasImporterSettings.Type _typeSync;

        private RecurrenceProperties _recurrenceProperties;

        /// <summary>
        /// Signatures passed to _nddWizardControl.Invoke, so that AddActions and UpdateActions run
        /// through the control rather than being called directly from the worker thread.
        /// </summary>
        private delegate void DelAddActions(List<Core.Components.UI.ActionControl.Action> actions);
        private delegate void DelUpdateActions(string type, string actionName, string msg, string fullMsg);

        private int _idxCbo;
        private int _idxDateCbo;
        private int _quoteType;
        private ObjectsQuotaTypes _importType;
        private string _txtCbo;
        private string _txtDateCbo;
        private string _msgError;
        private string _filePath;
        private FileCharacteristics _fileCharacteristics;
        private List<Core.Components.UI.ActionControl.Action> _actions;
        private Core.Components.UI.ActionControl.ActionControl _nddWizardControl;
        private bool _hasError;
        private bool _processFinished;
        private DateTime _hour;
        private bool _enableRecurrence;
        private int _creditsRecurrenceInterval;
        private int _creditsRecurrenceUnit;
        private int _recurrenceDay, _recurrenceTimes;
        /// <summary>
        /// Localized day names, Sunday first, resolved when the instance is created and therefore
        /// with the culture current at that time.
        /// </summary>
        private string[] _days = new string[]
        {
            ResourceHelper.GetString("Sunday"),
            ResourceHelper.GetString("Monday.FullName"),
            ResourceHelper.GetString("Tuesday.FullName"),
            ResourceHelper.GetString("Wednesday.FullName"),
            ResourceHelper.GetString("Thursday.FullName"),
            ResourceHelper.GetString("Friday.FullName"),
            ResourceHelper.GetString("Saturday")
        };
        private bool _isToExecute;

        /// <summary>
        /// Only stores the wizard choices; nothing is read or validated until ValidateStep.
        /// </summary>
        public IntermediateStep3(Core.Components.UI.ActionControl.ActionControl nddWizardControl, string filePath,
            FileCharacteristics fileCharacteristics, int sendType, int idxCbo, string txtCbo, int idxDateCbo, string txtDateCbo, DateTime hour, int quoteType,
            ObjectsQuotaTypes importType, bool enableRecurrence, int recurrenceInterval, int recurrenceUnit, int recurrenceDay, int recurrenceTimes,
            QuotasImporterSettings.Type typeSync, bool isToExecute, RecurrenceProperties recurrenceProperties)
        {
            _filePath = filePath;
            _fileCharacteristics = fileCharacteristics;
            _sendType = sendType;
            _idxCbo = idxCbo;
            _txtCbo = txtCbo;
            _idxDateCbo = idxDateCbo;
            _txtDateCbo = txtDateCbo;
            _hour = hour;
            _actions = new List<Core.Components.UI.ActionControl.Action>();
            _nddWizardControl = nddWizardControl;
            _quoteType = quoteType;
            _importType = importType;
            _enableRecurrence = enableRecurrence;
            _creditsRecurrenceInterval = recurrenceInterval;
            _creditsRecurrenceUnit = recurrenceUnit;
            _recurrenceDay = recurrenceDay;
            _recurrenceTimes = recurrenceTimes;
            _typeSync = typeSync;
            _isToExecute = isToExecute;
            _recurrenceProperties = recurrenceProperties;
        }

        private void AddActions(List<Core.Components.UI.ActionControl.Action> actions)
        {
            _nddWizardControl.LoadActions(actions);
        }

        /// <summary>
        /// type is matched case-insensitively to one of four statuses, and any other word does
        /// nothing. actionName is the action id, such as "1", not its label.
        /// </summary>
        private void UpdateActions(string type, string actionName, string msg, string fullMsg)
        {
            if (type.ToLower() == "processing")
            {
                _nddWizardControl.UpdateAction(actionName, Core.Components.UI.ActionControl.Action.actionStatusEnum.Processing, msg, fullMsg);
            }
            else if (type.ToLower() == "success")
            {
                _nddWizardControl.UpdateAction(actionName, Core.Components.UI.ActionControl.Action.actionStatusEnum.Success, msg, fullMsg);
            }
            else if (type.ToLower() == "error")
            {
                _nddWizardControl.UpdateAction(actionName, Core.Components.UI.ActionControl.Action.actionStatusEnum.Error, msg, fullMsg);
            }
            else if (type.ToLower() == "canceled")
            {
                _nddWizardControl.UpdateAction(actionName, Core.Components.UI.ActionControl.Action.actionStatusEnum.Canceled, msg, fullMsg);
            }
        }

        /// <summary>
        /// Informa que o processo terminou
        /// Usa o Get porque depende de uma thread e para não atrapalhar o Getde quem chama criei um gets
        /// </summary>
        public bool ProcessFinished
        {
            // Written only by the worker thread. Callers poll it together with HasError after
            // ValidateStep.
            get
            {
                return _processFinished;
            }
        }

        /// <summary>
        /// Informa que já foi finalizado e que contém error
        /// Usa o Get porque depende de uma thread e para não atrapalhar o Getde quem chama criei um gets
        /// </summary>
        public bool HasError
        {
            get
            {
                return _hasError;
            }
        }

        /// <summary>
        /// Executa o processo de criação dos arquivos necessários para a importação
        /// </summary>
        public void ValidateStep()
        {
            // Returns at once. The thread is a background thread, so it does not keep the process
            // alive if the UI closes.
            Thread thread = new Thread(ProcessFile);
            thread.IsBackground = true;
            thread.Start();
        }

        private void ProcessFile()
        {
            // Culture is set up on the worker thread before any localized action name or message
            // is read there.
            GlobalizationSettings.InitializeCulture();
            // If registering the actions fails, the run ends with HasError set and no action
            // updated.
            if (LoadActions())
            {
                this.Validate();
            }
            else
            {
                _hasError = true;
                _processFinished = true;
            }
        }

        /// <summary>
        /// Copia o arquivo para a pasta usada pelo serviço, executa a importação e salva as configurações
        /// </summary>
        private void Validate()
        {
            // Action 1 covers copying the file, running the import and saving the mapping. It is
            // marked processing after a half-second pause.
            _processFinished = false;
            System.Threading.Thread.Sleep(500);
            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "processing", "1", "", "");

            // A copy failure marks action 1 failed with the text CopyCSV stored, and marks actions
            // 2 and 3 canceled. The flags are set before those updates.
            if (CopyCSV() == false)
            {
                try
                {
                    _hasError = true;
                    _processFinished = true;
                    _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "1", ResourceHelper.GetString("Failure"), _msgError);
                    _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "2", ResourceHelper.GetString("Canceled"), _msgError);
                    _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), _msgError);
                    return;
                }
                catch (Exception)
                {
                    _processFinished = true;
                }
            }

                try
                {
                    
                    // With _isToExecute false, the importer is only constructed and not run, and
                    // nothing is sent. The mapping and choices are still saved.
                    QuotesImporterProcess process = new QuotesImporterProcess(_filePath, _fileCharacteristics, _importType, _quoteType, _recurrenceProperties, _enableRecurrence);
                    if (this._isToExecute)
                    {
                        process.Execute();

                        var objectToSend = ObjectToSend.CreateObjectToSend(SendFile.Files.FileTypes.CreditImport, false);
                        SenderWay.CreateSenderWay(objectToSend).Send(true, 1);
                    }

                    // Action 1 shows success before SaveQuotasSettings runs. If saving throws, the
                    // catch below turns action 1 into an error.
                    _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "success", "1", "", "");

                    SaveQuotasSettings();
                }
                catch (Exception error)
                {
                    // Any failure in import, sending or saving stops the run: action 1 gets the
                    // message plus the full exception text, and actions 2 and 3 are canceled.
                    _hasError = true;
                    _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "1", ResourceHelper.GetString("Failure"), error.Message + "\r\n\r\n" + error);
                    _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "2", ResourceHelper.GetString("Canceled"), _msgError);
                    _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), _msgError);
                    _processFinished = true;
                    return;
                }

            Thread.Sleep(500);
            // Action 2 covers the recurrence settings.
            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "processing", "2", "", "");

            try
            {
                // SaveQuotasSettings already wrote the flag, interval and unit; this block adds
                // the day and times. With recurrence off, nothing is written here and action 2
                // still reports success.
                if (_enableRecurrence)
                {
                    QuotasImporterSettings.RecurrenceDay = _recurrenceDay;
                    QuotasImporterSettings.RecurrenceTimes = _recurrenceTimes;
                    QuotasImporterSettings.EnableRecurrence = true;
                    QuotasImporterSettings.CreditsRecurrenceInterval = _creditsRecurrenceInterval;
                    QuotasImporterSettings.CreditsRecurrenceUnit = _creditsRecurrenceUnit;
                }
            }
            catch (Exception error)
            {
                _hasError = true;
                _processFinished = true;
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "2", ResourceHelper.GetString("Failure"), error.Message + "\r\n\r\n" + error);
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), error.Message + "\r\n\r\n" + error);
                return;
            }
            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "success", "2", "", "");
            // The only place that clears _hasError. Finished is set before action 3 is marked, so
            // a polling caller can see completion just before that last update.
            _hasError = false;
            _processFinished = true;
            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "success", "3", "", "");
        }

        /// <summary>
        /// Salva as configurações no settings
        /// </summary>
        private void SaveQuotasSettings()
        {
            // FileMapped is detached so the loaded DataTable is not included in the XML, then put
            // back so the caller's object keeps it. If serialization or a settings write throws,
            // the rest is skipped and FileMapped stays null.
            var dataMap = _fileCharacteristics.FileMapped;
            _fileCharacteristics.FileMapped = null;
            QuotasImporterSettings.FileCharacteristics = _fileCharacteristics.ToXML();
            QuotasImporterSettings.ImportType = (int)_importType;
            QuotasImporterSettings.QuotaType = _quoteType;
            QuotasImporterSettings.EnableRecurrence = _enableRecurrence;
            QuotasImporterSettings.CreditsRecurrenceInterval = _creditsRecurrenceInterval;
            QuotasImporterSettings.CreditsRecurrenceUnit = _creditsRecurrenceUnit;

            if (_enableRecurrence)
            {
                // Written as a file in the same Importer\Quotas folder under the work folder that
                // Manager.QuotesFolder names. CopyCSV deletes only .csv and .txt files there, so
                // this file survives later copies.
                this._recurrenceProperties.ToXML(Settings.WorkFolder + @"\Importer\Quotas\" + "recurrenceProperties" + ".xml");
            }

            _fileCharacteristics.FileMapped = dataMap;
        }

        /// <summary>
        /// Copia o arquivo CSV para a pasta usado pelo serviço do Host
        /// </summary>
        private bool CopyCSV()
        {
            // The folder is created if missing, then every .csv and every .txt in it is deleted,
            // so only the new copy remains. A failure in any phase stores the message plus the
            // exception in _msgError and returns false; files deleted before the failure stay
            // deleted.
            Manager manager = new Manager();
            if (!Directory.Exists(manager.QuotesFolder))
            {
                Directory.CreateDirectory(manager.QuotesFolder);
            }

            string[] files = Directory.GetFiles(manager.QuotesFolder, "*.csv");
            try
            {

                foreach (string f in files)
                {
                    File.Delete(f);
                }
            }
            catch (Exception ex)
            {
                _msgError = ex.Message + "\r\n" + ex;
                return false;
            }

            try
            {
                files = Directory.GetFiles(manager.QuotesFolder, "*.txt");

                foreach (string f in files)
                {
                    File.Delete(f);
                }
            }
            catch (Exception ex)
            {
                _msgError = ex.Message + "\r\n" + ex;
                return false;
            }

            try
            {
                // The copy is named after the current date in the culture's long format. File.Copy
                // does not overwrite here, and the .csv cleanup above keeps a same-day name free.
                File.Copy(_filePath, manager.QuotesFolder + "\\" + DateTime.Now.ToLongDateString() + ".csv");

            }
            catch (Exception ex)
            {
                _msgError = ex.Message + "\r\n" + ex;
                return false;
            }

            return true;
        }

        private bool LoadActions()
        {
            try
            {
                // Labels come from resources. The ids "1" and "2" are what UpdateActions later
                // refers to.
                string actionNameConvertFile = ResourceHelper.GetString("CreateQuotesFile");
                string actionNameUpdateConfigFile = ResourceHelper.GetString("UpdateConfigFile");

                _actions.Add(new Core.Components.UI.ActionControl.Action("1", actionNameConvertFile));
                _actions.Add(new Core.Components.UI.ActionControl.Action("2", actionNameUpdateConfigFile));
            }
            catch
            {
                return false;
            }

            try
            {
                // Any exception, including one from Invoke, returns false, which ProcessFile turns
                // into HasError.
                _nddWizardControl.Invoke(new DelAddActions(AddActions), _actions);
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
