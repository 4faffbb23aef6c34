/*
 * Runs the last step of the aliases sync wizard on a background thread and reports its progress to
 * an ActionControl. StartProcess starts a thread that first registers two actions on the control.
 * The thread then prepares the aliases folder: it clears old .txt, .csv and .alm files, may write
 * an XML mapper, and copies the chosen file in. When asked to, it then runs the aliases import and
 * sends a Mapper file. Every control update goes through the control's Invoke, and callers learn
 * the outcome by polling ProcessFinished and HasError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using System.Linq;
using System.Windows.Forms;

using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.SendFile;
using Action = JalvaTec.Core.Components.UI.ActionControl.Action;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync.Classes
{
    public class IntermediateStep3
    {
        #region Variables and Atributes

        private string _aliasesFolder;
        private string _filePath;

        /// <summary>
        /// These column positions and flags are passed unchanged to WriteXMLFile and
        /// AliasesProcess. _typeSync only decides whether the mapper XML is written.
        /// </summary>
        private bool _validFirstLine;
        private int _iDomain;
        private int _iLogon;
        private int _iFullName;
        private int _isecDomain;
        private int _isecLogon;
        private int _typeSync;

        private int _idxCbo;
        private int _idxCboDate;
        private string _txtCbo;
        private string _txtCboDate;

        private Manager _mgr;

        private List<Action> _actions;

        private ActionControl _nddWizardControl;
        /// <summary>
        /// Only the worker thread writes these fields. Each exit path sets _hasError first and then
        /// sets _processFinished to true.
        /// </summary>
        private bool _hasError;
        private bool _processFinished;

        private DateTime _hour;
        /// <summary>
        /// When this is false, Validate still prepares the folder and copies the file but skips the
        /// import and the send, and action 2 is still reported as successful.
        /// </summary>
        private bool _isToExecute;
        private readonly string[] _arr = { ResourceHelper.GetString("Sunday"), ResourceHelper.GetString("Monday.FullName"),
                                          ResourceHelper.GetString("Tuesday.FullName"), ResourceHelper.GetString("Wednesday.FullName"),
                                          ResourceHelper.GetString("Thursday.FullName"), ResourceHelper.GetString("Friday.FullName"), ResourceHelper.GetString("Saturday") };

        #endregion Variables and Atributes

        #region Constructors

        public IntermediateStep3(ActionControl nddWizardControl, string aliasesFodler, string filePath, bool validFirstLine,
                                 int iDomain, int iLogon, int iFullName, int isecDomain, int isecLogon, int typeSync,
                                 int idxCbo, string txtCbo, int idxCboDate, string txtCboDate, DateTime hour, bool isToExecute)
        {
            _filePath = filePath;
            _aliasesFolder = aliasesFodler;
            _validFirstLine = validFirstLine;
            _iDomain = iDomain;
            _iLogon = iLogon;
            _iFullName = iFullName;
            _isecDomain = isecDomain;
            _isecLogon = isecLogon;
            _typeSync = typeSync;
            _idxCbo = idxCbo;
            _txtCbo = txtCbo;
            _actions = new List<Action>();
            _nddWizardControl = nddWizardControl;
            _hasError = false;
            _processFinished = false;
            _idxCboDate = idxCboDate;
            _txtCboDate = txtCboDate;
            _hour = hour;
            _isToExecute = isToExecute;
            
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// These delegate types let the worker thread hand AddActions and UpdateActions to
        /// _nddWizardControl.Invoke so that they run on the control's thread.
        /// </summary>
        private delegate void DelAddActions(List<Action> actions);
        private void AddActions(List<Action> actions)
        {
            _nddWizardControl.LoadActions(actions);
        }

        private delegate void DelUpdateActions(string type, string actionName, string msg, string fullMsg);
        /// <summary>
        /// Maps a status word, ignoring case, to the matching Action status for the action ids
        /// registered in LoadActions. Any other word leaves the action unchanged.
        /// </summary>
        private void UpdateActions(string type, string actionName, string msg, string fullMsg)
        {
            switch (type.ToLower())
            {
                case "processing": _nddWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Processing, msg, fullMsg); break;
                case "success": _nddWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Success, msg, fullMsg); break;
                case "error": _nddWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Error, msg, fullMsg); break;
                case "canceled": _nddWizardControl.UpdateAction(actionName, Action.actionStatusEnum.Canceled, msg, fullMsg); break;
            }
        }

        #endregion Private Methods ### Actions on Control ###

        #region Public Methods

        public bool HasError
        {
            get
            {
                return _hasError;
            }
        }

        public bool ProcessFinished
        {
            get
            {
                return _processFinished;
            }
        }

        /// <summary>
        /// Works in two phases tied to actions "1" and "2": folder preparation, then import and
        /// send. When a phase fails, that action is marked as an error and later ones as canceled,
        /// both flags are set and the method returns, so the second phase never starts after a
        /// first-phase failure.
        /// </summary>
        private void Validate()
        {
            _mgr = new Manager();

            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "processing", "1", "", "");
            try
            {
                if (!System.IO.Directory.Exists(_aliasesFolder))
                {
                    System.IO.Directory.CreateDirectory(_aliasesFolder);
                }

                // Old files are removed first because FileInfo.CopyTo below throws when the target
                // already exists. Clearing them means a leftover .txt or .csv with the same name
                // as the source cannot block the copy.
                ClearFolder(_aliasesFolder);
                // When _typeSync is 1, no AliasesMapper.alm is written. Any other value writes it
                // from the stored column indexes.
                if (_typeSync != 1)
                {
                    WriteXMLFile(_aliasesFolder + "\\AliasesMapper.alm");
                }

                // The source file keeps its own name inside the aliases folder. The target path is
                // built by plain concatenation with a backslash.
                System.IO.FileInfo info = new FileInfo(_filePath);
                info.CopyTo(_aliasesFolder + "\\" + info.Name);                
            }
            catch (Exception ex)
            {
                _hasError = true;
                _processFinished = true;
                // fullMsg carries the exception message plus its full text, while msg only holds
                // the localized Failure or Canceled label.
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "1", ResourceHelper.GetString("Failure"), ex.Message + "\r\n\r\n" + ex.ToString());
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "2", ResourceHelper.GetString("Canceled"), ex.Message + "\r\n\r\n" + ex.ToString());
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), ex.Message + "\r\n\r\n" + ex.ToString());
                return;
            }

            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "success", "1", "", "");
            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "processing", "2", "", "");

            Thread.Sleep(1 * 1000);

            try
            {
                if (_isToExecute)
                {
                    // AliasesProcess reads the original _filePath, not the copy in the aliases
                    // folder, using the same column indexes that were written to the mapper.
                    JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync.AliasesProcess ups = new AliasesSync.AliasesProcess(_filePath, _validFirstLine, _iDomain, _iLogon, _iFullName, _isecDomain, _isecLogon);
                    ups.Execute();

                    // This send runs only if Execute returned without throwing. An exception from
                    // either call lands in the catch below and marks action 2 as an error.
                    SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(JalvaTec.tormeTro.Host.Business.SendFile.Files.FileTypes.Mapper, false)).Send(true, 1);
                }
            }
            catch (Exception ex)
            {
                _hasError = true;
                _processFinished = true;
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "error", "2", ResourceHelper.GetString("Failure"), ex.Message + "\r\n\r\n" + ex.ToString());
                _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "canceled", "3", ResourceHelper.GetString("Canceled"), ex.Message + "\r\n\r\n" + ex.ToString());
                return;
            }

            _nddWizardControl.Invoke(new DelUpdateActions(UpdateActions), "success", "2", "", "");

            // Reached only when both phases completed, so _hasError is cleared before completion
            // is signalled.
            _hasError = false;
            _processFinished = true;
        }

        /// <summary>
        /// Writes an XMLSync element named AliasesSyncMapper that holds a validFirstLine element
        /// (True or False from bool.ToString) and a Fields list of five Field elements. Each Field
        /// has a Name attribute and an Index child with one stored column position. The file uses
        /// code page 28591, which WriteStartDocument also declares in the XML header.
        /// </summary>
        private void WriteXMLFile(string filePath)
        {
            XmlTextWriter myXmlTextWriter = new XmlTextWriter(filePath, System.Text.Encoding.GetEncoding(28591));
            myXmlTextWriter.Formatting = Formatting.Indented;
            myXmlTextWriter.Indentation = 6;
            myXmlTextWriter.Namespaces = true;

            myXmlTextWriter.WriteStartDocument();
            myXmlTextWriter.WriteStartElement("XMLSync");
            myXmlTextWriter.WriteStartAttribute("", "Name", "");
            myXmlTextWriter.WriteRaw("AliasesSyncMapper");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartElement("validFirstLine");
            myXmlTextWriter.WriteString(_validFirstLine.ToString());
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteStartElement("Fields");

            myXmlTextWriter.WriteStartElement("Field");
            myXmlTextWriter.WriteStartAttribute("", "Name", "");
            myXmlTextWriter.WriteRaw("MainDomainName");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartElement("Index");
            myXmlTextWriter.WriteString(Convert.ToString(_iDomain));
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Field");
            myXmlTextWriter.WriteStartAttribute("", "Name", "");
            myXmlTextWriter.WriteRaw("MainLogonName");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartElement("Index");
            myXmlTextWriter.WriteString(Convert.ToString(_iLogon));
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Field");
            myXmlTextWriter.WriteStartAttribute("", "Name", "");
            myXmlTextWriter.WriteRaw("MainFullName");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartElement("Index");
            myXmlTextWriter.WriteString(Convert.ToString(_iFullName));
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Field");
            myXmlTextWriter.WriteStartAttribute("", "Name", "");
            myXmlTextWriter.WriteRaw("SlaveDomainName");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartElement("Index");
            myXmlTextWriter.WriteString(Convert.ToString(_isecDomain));
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Field");
            myXmlTextWriter.WriteStartAttribute("", "Name", "");
            myXmlTextWriter.WriteRaw("SlaveLogonName");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartElement("Index");
            myXmlTextWriter.WriteString(Convert.ToString(_isecLogon));
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteEndDocument();
            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();
        }

        /// <summary>
        /// Deletes only top-level files with these three extensions. Subfolders and files of other
        /// types stay in place.
        /// </summary>
        private void ClearFolder(string aliasesFolder)
        {
            foreach (FileInfo file in Directory.GetFiles(aliasesFolder, "*.txt").Select(file => new FileInfo(file)))
            {
                file.Delete();
            }

            foreach (FileInfo file in Directory.GetFiles(aliasesFolder, "*.csv").Select(file => new FileInfo(file)))
            {
                file.Delete();
            }

            foreach (FileInfo file in Directory.GetFiles(aliasesFolder, "*.alm").Select(file => new FileInfo(file)))
            {
                file.Delete();
            }
        }

        /// <summary>
        /// Returns at once. Because the thread is a background thread, it does not keep the process
        /// alive if the application exits mid-run.
        /// </summary>
        public void StartProcess()
        {
            Thread thr = new Thread(ProcessFile) { IsBackground = true };
            thr.Start();
        }

        private void ProcessFile()
        {
            // The culture is set on this worker thread before any ResourceHelper lookup is made
            // from it.
            GlobalizationSettings.InitializeCulture();

            // If the actions cannot be built or loaded, the run ends as failed and no status
            // update is sent to the control.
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
                string strAliasesFile = ResourceHelper.GetString("CreateAliasesFile");
                string strSendMessage = ResourceHelper.GetString("SendFile");
                _actions.Add(new Action("1", strAliasesFile));
                // The send message is a format string, and its placeholders receive an empty
                // string and the extension .alm.
                _actions.Add(new Action("2", String.Format(strSendMessage, "", ".alm")));
            }
            catch
            {
                return false;
            }

            try
            {
                // Any exception from this call is swallowed and reported as false.
                _nddWizardControl.Invoke(new DelAddActions(AddActions), _actions);
            }
            catch
            {
                return false;
            }

            return true;
        }

        #endregion Public Methods
    }
}
