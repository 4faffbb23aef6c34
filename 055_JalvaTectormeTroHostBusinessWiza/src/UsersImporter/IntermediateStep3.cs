/*
 * Runs the last step of a user-import wizard on a background thread. It shows two progress actions
 * on an ActionControl, stores the schedule settings, writes a column-mapping XML file, runs or
 * defers the import, and tidies the accounts folder supplied by Manager. The worker thread reaches
 * the control only through Invoke with DelAddActions and DelUpdateActions, because the control
 * belongs to the UI thread. The worker sets HasError, ProcessFinished and HasErrorsFile to report
 * the result. Nothing runs at construction; StartProcess begins the work, and the execute type and
 * column indices given to the constructor decide which branches run.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.IO;
using System.Threading;
using JalvaTec.Core.Components.UI.ActionControl;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using JalvaTec.Core;
using JalvaTec.tormeTro.Common.Metadata.UserImporter;
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter
{
    public class IntermediateStep3
    {
        /// <summary>
        /// Execute type 1 skips scheduling and the XML file. Type 3 schedules without importing now
        /// and copies the source file. Any other value does both scheduling and an immediate
        /// import, subject to _isToExecute.
        /// </summary>
        private int _executeType;
        /// <summary>
        /// Period 1, 2 and 3 map to Daily, Weekly and Monthly, and anything else maps to None. It
        /// is used only when _executeType is not 1.
        /// </summary>
        private int _executePeriod;
        private int _day;

        private string _filePath;
        /// <summary>
        /// Supplies AccountsFolder, where the XML file is written, old .csv and .txt files are
        /// deleted and, for execute type 3, the source file is copied.
        /// </summary>
        private Manager _mgr;

        private delegate void DelAddActions(List<JalvaTec.Core.Components.UI.ActionControl.Action> actions);
        private delegate void DelUpdateActions(string type, string actionName, string msg, string fullMsg);

        /// <summary>
        /// Progress actions "1" and "2" shown on the control; LoadActions fills this list.
        /// </summary>
        private List<JalvaTec.Core.Components.UI.ActionControl.Action> _actions;
        private ActionControl _nddWizardControl;
        private bool _hasError;
        private bool _processFinished;
        private bool _validFirstLine;
        private bool _hasErrorsFile;
        private int _iLogonName;
        /// <summary>
        /// Logon, full name and domain indices are kept as passed. Cost center code, email, cost
        /// center name and password are shifted down by one in the constructor.
        /// </summary>
        private int _iFullName;
        private int _iCostCenterCode;
        private int _iDomainName;
        private int _iEmail;
        private int _iCostCenterName;
        private int _passwordColumun;
        private DateTime _dtHour;
        private AccountsHistoryBehavior _AHB;
        private bool _isToExecute;

        public IntermediateStep3(ActionControl nddWizardControl, Manager mgr, string filePath, bool validFirstLine,
                                 int iLogonName, int iFullName, int iCostCenterCode, int iDomainName, int iEmail,
                                 int iCostCenterName, int passwordColumn, int executeType, int executePeriod, DateTime hour, int day, AccountsHistoryBehavior ahb, int idxCbo, string txtCbo, bool isToExecute)
        {
            _AHB = ahb;
            _nddWizardControl = nddWizardControl;
            _mgr = mgr;
            _filePath = filePath;
            _executeType = executeType;
            _executePeriod = executePeriod;
            _validFirstLine = validFirstLine;
            _iLogonName = iLogonName;
            _iFullName = iFullName;
            // Shifted from 1-based to 0-based, so an unmapped column passed as 0 becomes -1, and
            // column 4 becomes 3.
            _iCostCenterCode = iCostCenterCode - 1;
            _iDomainName = iDomainName;
            _iEmail = iEmail - 1;
            _iCostCenterName = iCostCenterName - 1;
            _actions = new List<JalvaTec.Core.Components.UI.ActionControl.Action>();
            _day = day;
            _dtHour = hour;
            _isToExecute = isToExecute;
            // The same shift applies here. Later, _passwordColumun > -1 decides whether a
            // CredentialsReset file is sent, so a passwordColumn of 0 turns that off.
            _passwordColumun = passwordColumn - 1;
            _hasErrorsFile = false;
        }
        #region << Private Members >>
        /// <summary>
        /// Target of DelAddActions, run on the UI thread through Invoke; it loads the _actions list
        /// into the control.
        /// </summary>
        private void AddActions(List<JalvaTec.Core.Components.UI.ActionControl.Action> actions)
        {
            _nddWizardControl.LoadActions(_actions);
        }
        /// <summary>
        /// Target of DelUpdateActions. It maps the type text, ignoring case, to an action status
        /// and updates the action with that id. Any other type text changes nothing.
        /// </summary>
        private void UpdateActions(string type, string actionName, string msg, string fullMsg)
        {
            if (type.ToLower() == "processing")
            {
                _nddWizardControl.UpdateAction(actionName, JalvaTec.Core.Components.UI.ActionControl.Action.actionStatusEnum.Processing, msg, fullMsg);
            }
            else if (type.ToLower() == "success")
            {
                _nddWizardControl.UpdateAction(actionName, JalvaTec.Core.Components.UI.ActionControl.Action.actionStatusEnum.Success, msg, fullMsg);
            }
            else if (type.ToLower() == "error")
            {
                _nddWizardControl.UpdateAction(actionName, JalvaTec.Core.Components.UI.ActionControl.Action.actionStatusEnum.Error, msg, fullMsg);
            }
            else if (type.ToLower() == "canceled")
            {
                _nddWizardControl.UpdateAction(actionName, JalvaTec.Core.Components.UI.ActionControl.Action.actionStatusEnum.Canceled, msg, fullMsg);
            }
        }
        #endregion

        #region << Public Members >>
        /// <summary>
        /// Written by the worker thread. It stays false until a failure path sets it, and the
        /// normal end of Validate sets it false again.
        /// </summary>
        public bool HasError
        {
            get
            {
                return _hasError;
            }
        }
        /// <summary>
        /// Set true when LoadActions fails, in each catch block of Validate, and at the normal end
        /// of Validate.
        /// </summary>
        public bool ProcessFinished
        {
            get
            {
                return _processFinished;
            }
        }
        /// <summary>
        /// True only if UsersProcess.Execute threw and that UsersProcess reported HasErrorsFile at
        /// that moment.
        /// </summary>
        public bool HasErrorsFile
        {
            get
            {
                return _hasErrorsFile;
            }
        }
        /// <summary>
        /// Returns at once. The work runs on a background thread, which does not keep the process
        /// alive after the foreground threads end.
        /// </summary>
        public void StartProcess()
        {
            new Thread(new ThreadStart(ProcessFile)) { IsBackground = true }.Start();
        }
        #endregion

        #region << Process >>
        private void ProcessFile()
        {
            // Runs first on the new thread, before any resource strings are looked up.
            Core.Globalization.GlobalizationSettings.InitializeCulture();
            // If the actions cannot be created or shown, the process ends as failed without
            // changing any settings or files.
            if (LoadActions())
            {
                Validate();
            }
            else
            {
                _hasError = true;
                _processFinished = true;
            }
        }
        private bool LoadActions()
        {
            try
            {
                // The label for action 1 is the resource text with ".asm" replaced by ".nui".
                string createAccountsFile = Core.Globalization.ResourceHelper.GetString("CreateAccountsFile").Replace(".asm", ".nui");
                string updateConfigFile = Core.Globalization.ResourceHelper.GetString("UpdateConfigFileNUI");

                _actions.Add(new JalvaTec.Core.Components.UI.ActionControl.Action("1", createAccountsFile));
                _actions.Add(new JalvaTec.Core.Components.UI.ActionControl.Action("2", updateConfigFile));
            }
            catch
            {
                return false;
            }
            try
            {
                // Control.Invoke blocks until AddActions has run on the UI thread; any exception
                // makes this method return false.
                _nddWizardControl.Invoke(new DelAddActions(AddActions), _actions);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Runs action 1 (schedule settings) and then action 2 (XML file, import, sending, folder
        /// cleanup), marking each on the control. A failure sets HasError and ProcessFinished,
        /// marks the failing action as Error and the actions after it as Canceled, then returns.
        /// </summary>
        private void Validate()
        {
            // Created before any step, so the XML file, the cleanup and the copy all have a folder
            // to use.
            if (!Directory.Exists(_mgr.AccountsFolder))
            {
                Directory.CreateDirectory(_mgr.AccountsFolder);
            }

            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "Processing", "1", String.Empty, String.Empty);
            Thread.Sleep(1000);

            try
            {
                // Execute type 1 sets IntervalType to None and leaves Hour, Day and LastExecution
                // as they were.
                if (_executeType == 1)
                {
                    JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.IntervalType = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.Type.None;
                }
                else
                {
                    switch (_executePeriod)
                    {
                        case 1:
                            JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.IntervalType = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.Type.Daily;
                            break;
                        case 2:
                            JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.IntervalType = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.Type.Weekly;
                            break;
                        case 3:
                            JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.IntervalType = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.Type.Monthly;
                            break;
                        default:
                            JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.IntervalType = JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.Type.None;
                            break;
                    }
                    JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.Hour = _dtHour;
                    JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.Day = _day;
                    // LastExecution is reset to DateTime.MinValue whenever a schedule is saved,
                    // even when the period maps to None.
                    JalvaTec.tormeTro.Host.Business.AdvancedSettings.UserImporterSettings.LastExecution = DateTime.MinValue;
                }

            }
            catch (Exception ex)
            {
                // Action 1 failed. It is marked Error, actions 2 and 3 are marked Canceled, and
                // the exception text is the full message.
                _hasError = true;
                _processFinished = true;
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "Error", "1", Core.Globalization.ResourceHelper.GetString("Failure"), ex.Message + "\r\n\r\n" + ex);
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "Canceled", "2", Core.Globalization.ResourceHelper.GetString("Canceled"), ex.Message + "\r\n\r\n" + ex);
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "Canceled", "3", Core.Globalization.ResourceHelper.GetString("Canceled"), ex.Message + "\r\n\r\n" + ex);
                return;
            }

            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "Success", "1", String.Empty, String.Empty);
            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "Processing", "2", String.Empty, String.Empty);

            try
            {
                Thread.Sleep(1000);
                // For example, execute type 1 skips the XML file and imports now, type 3 writes
                // the XML file and skips the import, and type 2 does both.
                if (_executeType != 1)
                {
                    WriteXMLFile();
                }
                if (_executeType != 3)
                {
                    // Logon, domain and full name indices go in as passed. Cost center, email and
                    // password indices go in already shifted to 0-based.
                    UsersProcess usp = new UsersProcess(
                        _filePath,
                        _iLogonName,
                        _iDomainName,
                        _iFullName,
                        _iCostCenterName,
                        _iCostCenterCode,
                        _iEmail,
                        _validFirstLine,
                        _AHB,
                        _passwordColumun);
                    // When _isToExecute is false, the UsersProcess is built but nothing is
                    // imported or sent, and action 2 still succeeds.
                    if (_isToExecute)
                    {
                        try
                        {
                            usp.Execute();
                        }
                        catch (Exception ex)
                        {
                            // Captured before rethrowing, so HasErrorsFile reflects the failed
                            // import; the outer catch then marks action 2 as Error.
                            _hasErrorsFile = usp.HasErrorsFile;
                            throw ex;
                        }
                        // The Users file is sent only after Execute returns without throwing; an
                        // exception from Send also fails action 2.
                        SenderWay.CreateSenderWay(tormeTro.Host.Business.SendFile.ObjectToSend.CreateObjectToSend(tormeTro.Host.Business.SendFile.Files.FileTypes.Users, false)).Send(true, 15);
                        // A password column was mapped (passwordColumn of 1 or more), so a
                        // CredentialsReset file is sent as well, one second after the Users file.
                        if (_passwordColumun > -1)
                        {
                            Thread.Sleep(1000);
                            SenderWay.CreateSenderWay(tormeTro.Host.Business.SendFile.ObjectToSend.CreateObjectToSend(tormeTro.Host.Business.SendFile.Files.FileTypes.CredentialsReset, false)).Send(true, 15);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _hasError = true;
                _processFinished = true;
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "Error", "2", Core.Globalization.ResourceHelper.GetString("Failure"), ex.Message + "\r\n\r\n" + ex);
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "Canceled", "3", Core.Globalization.ResourceHelper.GetString("Canceled"), ex.Message + "\r\n\r\n" + ex);
                return;
            }
            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "Success", "2", String.Empty, String.Empty);
            try
            {
                // Removes every .csv and .txt file from the accounts folder once action 2 has
                // succeeded, whatever the execute type.
                foreach (string rfile in Directory.GetFiles(_mgr.AccountsFolder, "*.csv"))
                {
                    File.Delete(rfile);
                }
                foreach (string rfile in Directory.GetFiles(_mgr.AccountsFolder, "*.txt"))
                {
                    File.Delete(rfile);
                }

                // Only type 3 keeps a copy of the source file in the accounts folder, under its
                // own file name.
                if (_executeType == 3)
                {
                    FileInfo fi = new FileInfo(_filePath);
                    // File.Copy without overwrite throws if a file of that name exists. Any such .csv
                    // or .txt file was just deleted. An exception here marks the process as failed
                    // and finished.
                    File.Copy(_filePath, _mgr.AccountsFolder + "\\" + fi.Name);
                }
            }
            catch (Exception ex)
            {
                // Cleanup or copy failed, so action 2, already shown as Success, is now marked
                // Error.
                _hasError = true;
                _processFinished = true;
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "Error", "2", Core.Globalization.ResourceHelper.GetString("Failure"), ex.Message + "\r\n\r\n" + ex);
                return;
            }
            // Normal end, reached only after both actions succeeded and the cleanup finished.
            _hasError = false;
            _processFinished = true; ;
        }
        /// <summary>
        /// Writes AccountsSyncMapper.asm into the accounts folder as ISO-8859-1 (code page 28591),
        /// replacing any existing file. The file holds the history behavior, the validFirstLine
        /// flag, and one Field per column with its Index.
        /// </summary>
        private void WriteXMLFile()
        {
            XmlTextWriter xmlw = new XmlTextWriter(_mgr.AccountsFolder + "\\AccountsSyncMapper.asm", Encoding.GetEncoding(28591));
            xmlw.Formatting = Formatting.Indented;
            xmlw.Indentation = 6;
            xmlw.Namespaces = true;
            xmlw.WriteStartDocument();

            xmlw.WriteStartElement("XMLSync");
            // Name attributes are written with WriteRaw, so their text is not escaped; this method
            // passes only fixed literals to it.
            xmlw.WriteStartAttribute("", "Name", "");
            xmlw.WriteRaw("AccountsSyncMapper");
            xmlw.WriteEndAttribute();

            xmlw.WriteStartElement("RefreshHistoric");
            // RefreshHistoric holds the AccountsHistoryBehavior member name as text.
            xmlw.WriteString(Convert.ToString(_AHB.ToString()));
            xmlw.WriteEndElement();

            xmlw.WriteStartElement("validFirstLine");
            // Written as "True" or "False".
            xmlw.WriteString(Convert.ToString(_validFirstLine));
            xmlw.WriteEndElement();

            xmlw.WriteStartElement("Fields");
            //DomainName
            xmlw.WriteStartElement("Field");
            xmlw.WriteStartAttribute("", "Name", "");
            xmlw.WriteRaw("domainName");
            xmlw.WriteEndAttribute();
            xmlw.WriteStartElement("Index");
            // Domain and logon indices are written exactly as passed to the constructor, with no
            // shift.
            xmlw.WriteRaw(Convert.ToString(_iDomainName));
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
            //LogonName
            xmlw.WriteStartElement("Field");
            xmlw.WriteStartAttribute("", "Name", "");
            xmlw.WriteRaw("logonName");
            xmlw.WriteEndAttribute();
            xmlw.WriteStartElement("Index");
            xmlw.WriteString(Convert.ToString(_iLogonName));
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
            //FullName
            xmlw.WriteStartElement("Field");
            xmlw.WriteStartAttribute("", "Name", "");
            xmlw.WriteRaw("fullName");
            xmlw.WriteEndAttribute();
            xmlw.WriteStartElement("Index");
            // 0 and -1 are both written as -1. Any other value is reduced by one (e.g. 3 becomes
            // 2); the scheduled import adds the one back.
            if (_iFullName == 0 || _iFullName == -1)
                xmlw.WriteString(Convert.ToString("-1"));
            else
                xmlw.WriteString(Convert.ToString(_iFullName - 1));
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
            //CostCenterName
            xmlw.WriteStartElement("Field");
            xmlw.WriteStartAttribute("", "Name", "");
            xmlw.WriteRaw("costCenterName");
            xmlw.WriteEndAttribute();
            xmlw.WriteStartElement("Index");
            // Cost center name, code and email are written as shifted in the constructor: -1 when
            // unmapped, otherwise 0-based.
            xmlw.WriteString(Convert.ToString(_iCostCenterName));
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
            //CostCenterCode
            xmlw.WriteStartElement("Field");
            xmlw.WriteStartAttribute("", "Name", "");
            xmlw.WriteRaw("code");
            xmlw.WriteEndAttribute();
            xmlw.WriteStartElement("Index");
            xmlw.WriteString(Convert.ToString(_iCostCenterCode));
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
            //Email
            xmlw.WriteStartElement("Field");
            xmlw.WriteStartAttribute("", "Name", "");
            xmlw.WriteRaw("email");
            xmlw.WriteEndAttribute();
            xmlw.WriteStartElement("Index");
            xmlw.WriteString(Convert.ToString(_iEmail));
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
            //Password
            xmlw.WriteStartElement("Field");
            xmlw.WriteStartAttribute("", "Name", "");
            xmlw.WriteRaw("password");
            xmlw.WriteEndAttribute();
            xmlw.WriteStartElement("Index");
            // Already shifted in the constructor, so a passwordColumn of 0 appears here as -1.
            xmlw.WriteString(_passwordColumun.ToString());
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();

            // Closes Fields, then XMLSync.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
            xmlw.WriteEndDocument();
            xmlw.Flush();
            xmlw.Close();
        }
        #endregion

    }
}
