/*
 * Printer-mapping step of the ERP import: matches the printer queues named in the job file against
 * the printers already in the server log, and lets the user fill in drivers and addresses for the
 * rest. The constructor reads the job file and queue data through ERPIntegration. It builds a
 * one-table DataSet of printers, log printers first and then new queues from the file, plus a
 * parallel list of queue names. UpdatePrinter and EditDataServer change that data from the form's
 * controls. ValidateStep requires a driver name in every row before writing the log, and
 * blocked-printer patterns from ValidateStartStep filter both sources.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security.AccessControl;
using System;
using JalvaTec.Core.Win32;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter;

using System.Linq;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    public class ValidateStep3
    {
        #region Private Attributes

        private ValidateStartStep _validateStartStep;
        private BaseWizardForm _baseWizardForm;
        private JalvaTec.tormeTro.Common.Metadata.PrintLogs9.LogsManager _logMgr;
        private ERPIntegration _erpIntegration;
        /// <summary>
        /// Holds one table, _dtPrinters, once LoadDataSetPrinters has run; all later code reaches
        /// it as Tables[0].
        /// </summary>
        private DataSet _dsPrinters;
        private DataSet _dsFile;
        private DataTable _dtPrinters;
        private DataTable _dtJobs;
        private string[] _blockedPrinters;
        /// <summary>
        /// Raw text of the Cypress queues file, searched on demand by GetBlock.
        /// </summary>
        private string _strCypressQueues;
        private string[] _strUsersBlocked;
        private string _erpType;
        /// <summary>
        /// Queue names in the same order as the printer table rows.
        /// </summary>
        private List<string> _lstPrinters;
        private bool _sapAutoSearchEnabled;
        #endregion

        #region Public Property

        public List<string> LstPrinters
        {
            get { return _lstPrinters; }
        }

        public ERPIntegration ObjErpIntegration
        {
            get { return _erpIntegration; }
        }

        public DataSet DsPrinters
        {
            get { return _dsPrinters; }
        }

        #endregion

        #region Construcotrs

        public ValidateStep3(JalvaTec.tormeTro.Common.Metadata.PrintLogs9.LogsManager logMgr, ValidateStartStep validateStartStep, BaseWizardForm baseWizardForm, string erpType)
        {
            _logMgr = logMgr;
            _validateStartStep = validateStartStep;
            _erpIntegration = new ERPIntegration();
            _dsPrinters = new DataSet();
            _baseWizardForm = baseWizardForm;
            _lstPrinters = new List<string>();
            _erpType = erpType;

            _workFolder = Registry.Read(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec", "WorkFolder", "");

            // Must be set before LoadDataFile below, which decides from it whether SAP queue data
            // is read.
            _sapAutoSearchEnabled = JalvaTec.tormeTro.Host.Business.ErpSettings.ErpSapSettings.SAPAutoSearchEnabled;

            // Everything is loaded here, so constructing this object reads the files and updates
            // the form's status labels.
            LoadDataFile();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the server as "name,ip,mask", or "name,," when the log has no address, in
        /// FrmNewServer. If the user confirms, it splits the returned text on commas into those
        /// three parts, stores them in the log and rewrites the file.
        /// </summary>
        public void EditDataServer()
        {
            string strValueComputer = null;

            strValueComputer = _logMgr.Computer.ComputerName + ",";

            if (_logMgr.Computer.NetworksAddresses.Count > 0)
            {
                strValueComputer = strValueComputer + _logMgr.Computer.NetworksAddresses[0].IP + ",";
                strValueComputer += _logMgr.Computer.NetworksAddresses[0].Mask;
            }
            else
            {
                strValueComputer += ",";
            }

            FrmNewServer frmNewServer = new FrmNewServer(strValueComputer);
            frmNewServer.ShowDialog();
            if (!frmNewServer.IsUpdate)
                return;

            strValueComputer = frmNewServer.ERPServerAttributes;
            string[] arrNodes = strValueComputer.Split(',');

            _logMgr.Computer.ComputerName = arrNodes[0];
            // A log without an address gets one, as ValidateStep2 adds it, so the edit is kept.
            if (_logMgr.Computer.NetworksAddresses.Count == 0)
                _logMgr.Computer.NetworksAddresses.Add(new JalvaTec.tormeTro.Common.Metadata.PrintLogs9.NetworkAddress { MacAddress = "" });
            _logMgr.Computer.NetworksAddresses[0].IP = arrNodes[1];
            _logMgr.Computer.NetworksAddresses[0].Mask = arrNodes[2];

            _logMgr.WriteFile();
        }

        /// <summary>
        /// Returns the localized message on the first row with a blank driver name; otherwise it
        /// writes the log and returns "OK".
        /// </summary>
        public string ValidateStep()
        {
            foreach (DataRow row in _dsPrinters.Tables[0].Rows)
            {
                if (row["QueueDriverName"].ToString().Trim() == "")
                    return ResourceHelper.GetString("PleaseInsertAllPrinters");
            }

            _logMgr.WriteFile();

            return "OK";
        }

        #region "Methods for load"

        /// <summary>
        /// Order matters here. The job file and queue data are read before the tables are built.
        /// Log printers are added before LoadListBoxPrinters, so file queues already in the log are
        /// recognized. The name list is filled last, from the finished table.
        /// </summary>
        private void LoadDataFile()
        {
            _baseWizardForm.lblStatus.Text = ResourceHelper.GetString("LoadPrinters") + "...";
            _baseWizardForm.lblServer.Text = _logMgr.Computer.ComputerName;

            _baseWizardForm.lblStatus.Text = ResourceHelper.GetString("ReadFileEntry") + "...";

            string filePath = _validateStartStep.FilePath;
            _blockedPrinters = _validateStartStep.BlockedPrinters;

            if (_erpType == "SAP")
            {
                _dsFile = _erpIntegration.ReadSAPJobs(filePath, _validateStartStep.EnableLOCL);
                if (_sapAutoSearchEnabled)
                {
                    try
                    {
                        // Needed only when automatic search is on, because only then does
                        // GetPrinterFromCache read _dsSAPQueues.
                        _dsSAPQueues = _erpIntegration.ReadSAPQueues(filePath);
                    }
                    catch(Exception ex)
                    {
                        throw ex;
                    }
                }

            }
            else if (_erpType == "Cypress")
            {
                _dsFile = _erpIntegration.ReadCypressJobs(filePath);

                _baseWizardForm.lblStatus.Text = ResourceHelper.GetString("ListPrintersOfFile") + "...";
                _strCypressQueues = _erpIntegration.ReadCypressQueues(_validateStartStep.CypressFolder + "\\" + _validateStartStep.CypressQueuesFileName);
                _strUsersBlocked = _validateStartStep.BlockedUsers;
            }
            CreateTables();

            LoadDataSetPrinters();

            _baseWizardForm.lblStatus.Text = ResourceHelper.GetString("ListPrinters") + "...";

            LoadListBoxPrinters();

            _baseWizardForm.lblStatus.Text = ResourceHelper.GetString("DataLoadSucess");
        }

        /// <summary>
        /// Only _dtPrinters is added to the DataSet, by LoadDataSetPrinters. Its column names are
        /// the ones the load, update and validation code index by.
        /// </summary>
        private void CreateTables()
        {
            //Create the table to printer

            _dtPrinters = new DataTable();
            _dtPrinters.Columns.Add("IDPrinter", typeof(int));
            _dtPrinters.Columns.Add("QueueName", typeof(string));
            _dtPrinters.Columns.Add("QueueDriverName", typeof(string));
            _dtPrinters.Columns.Add("AddressPrinter", typeof(string));
            _dtPrinters.Columns.Add("PortPrinter", typeof(string));

            //Create the table to job

            _dtJobs = new DataTable();
            _dtJobs.Columns.Add("IDOrigin", typeof(int));
            _dtJobs.Columns.Add("IDType", typeof(int));
            _dtJobs.Columns.Add("Duplex", typeof(int));
            _dtJobs.Columns.Add("IDQuality", typeof(int));
            _dtJobs.Columns.Add("IDPrinter", typeof(int));
            _dtJobs.Columns.Add("IDPaperSize", typeof(int));
            _dtJobs.Columns.Add("IDUser", typeof(int));
            _dtJobs.Columns.Add("NumPagesMono", typeof(int));
            _dtJobs.Columns.Add("NumPagesColor", typeof(int));
            _dtJobs.Columns.Add("CoveragePagesMono", typeof(int));
            _dtJobs.Columns.Add("CoveragePagesColor", typeof(int));
            _dtJobs.Columns.Add("Tamanho", typeof(int));
            _dtJobs.Columns.Add("Data", typeof(string));
            _dtJobs.Columns.Add("Hora", typeof(string));
            _dtJobs.Columns.Add("Title", typeof(string));
        }

        /// <summary>
        /// Local printers get an empty address and port. The table is added to _dsPrinters only
        /// after the loop, which makes it Tables[0] for all later code.
        /// </summary>
        private void LoadDataSetPrinters()
        {
            //Load printers of the file corporate
            for (int i = 0; i <= _logMgr.Printers.Count - 1; i++)
            {
                JalvaTec.tormeTro.Common.Metadata.PrintLogs9.Printer objTmp = _logMgr.Printers[i];
                if (ValidatePrinter(objTmp.QueueName))
                {
                    DataRow newRow = _dtPrinters.NewRow();

                    newRow["IDPrinter"] = objTmp.ID;
                    newRow["QueueName"] = objTmp.QueueName;
                    newRow["QueueDriverName"] = objTmp.QueueDriverName;

                    if (objTmp.PrinterType == JalvaTec.tormeTro.Common.Metadata.PrintLogs9.PrinterTypes.Local)
                    {
                        newRow["AddressPrinter"] = "";
                        newRow["PortPrinter"] = "";
                    }
                    else
                    {
                        newRow["AddressPrinter"] = objTmp.AddressName;
                        newRow["PortPrinter"] = objTmp.AddressPort;
                    }

                    _dtPrinters.Rows.Add(newRow);
                }
            }
            _dsPrinters.Tables.Add(_dtPrinters);
        }

        /// <summary>
        /// Returns false when the name matches any blocked pattern, comparing case-insensitively
        /// after trimming the printer name. A pattern without '*' must match the whole name. "*fax"
        /// blocks names ending in "fax", and "Lab*" blocks names starting with "lab". "Lab*fax"
        /// blocks names that start with "lab" and end with "fax", such as "Lab2 Fax".
        /// </summary>
        private bool ValidatePrinter(string printerName)
        {
            foreach (string blockedPrinter in _blockedPrinters)
            {
                if (blockedPrinter.IndexOf("*") == -1)
                {
                    if (printerName.Trim().ToLower() == blockedPrinter.ToLower())
                        return false;
                }
                else if (blockedPrinter.IndexOf("*") == 0)
                {
                    if (printerName.Trim().ToLower().EndsWith(blockedPrinter.ToLower().Replace("*", "")))
                        return false;
                }
                else if (blockedPrinter.IndexOf("*") == (blockedPrinter.Length - 1))
                {
                    if (printerName.Trim().ToLower().StartsWith(blockedPrinter.ToLower().Replace("*", "")))
                        return false;
                }
                else
                {
                    string[] tokens = blockedPrinter.Split("*".ToCharArray());
                    if (printerName.Trim().ToLower().StartsWith(tokens[0].ToLower()) && printerName.Trim().ToLower().EndsWith(tokens[1].ToLower()))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a row for each queue named in the job file that is neither blocked nor already in
        /// the table, de-duplicated and sorted by name. It then fills _lstPrinters from all table
        /// rows.
        /// </summary>
        private void LoadListBoxPrinters()
        {
            ArrayList lstPrintersFile = new ArrayList();
            bool validate = false;
            foreach (DataRow rowFile in (_dsFile.Tables[0].Rows.Cast<DataRow>().Where(rowFile => ValidatePrinter(rowFile["PrinterName"].ToString()))))
            {
                foreach (DataRow rowPrinter in _dsPrinters.Tables[0].Rows)
                {
                    if (rowFile["PrinterName"].ToString() == rowPrinter["QueueName"].ToString())
                    {
                        validate = true;
                        break;
                    }
                }

                if (!validate)
                    lstPrintersFile.Add(rowFile["PrinterName"]);

                // Reset for each file row, so a match found for one row does not carry over to the
                // next.
                validate = false;
            }

            ArrayList tokenArrayList = new ArrayList();
            tokenArrayList = RemoveDuplicateTokens(lstPrintersFile);
            // Sorted with the default comparer before IDs are assigned, so numbering follows name
            // order.
            tokenArrayList.Sort(0, tokenArrayList.Count, null);

            // Largest ID among the log's printers; new rows are numbered above it.
            int maxPrinterId = 0;
            for (int p = 0; p < _logMgr.Printers.Count; p++)
                maxPrinterId = Math.Max(maxPrinterId, Convert.ToInt32(_logMgr.Printers[p].ID));

            for (int i = 0; i < tokenArrayList.Count; i++)
            {
                bool validateLOCL = true;

                if (!_validateStartStep.EnableLOCL)
                {
                    if (tokenArrayList[i].ToString() == "Default" || tokenArrayList[i].ToString() == "LOCL - Impr. Defaul Windows")
                         validateLOCL = false;                    
                }

                if (validateLOCL)
                {
                    DataRow newRow = _dsPrinters.Tables[0].NewRow();
                    // IDs continue after the highest ID in the log, following the sorted
                    // position; skipped entries leave gaps.
                    newRow["IDPrinter"] = maxPrinterId + (i + 1);
                    newRow["QueueName"] = tokenArrayList[i];

                    if (_erpType == "Cypress")
                    {
                        string[] infoPrinter = GetPrinterFromCache(tokenArrayList[i].ToString()).Split(",".ToCharArray());

                        newRow["QueueDriverName"] = infoPrinter[0];

                        if (infoPrinter[1].IndexOf(":") == -1)
                        {
                            newRow["PortPrinter"] = "";
                            newRow["AddressPrinter"] = "";
                        }
                        else
                        {
                            newRow["PortPrinter"] = infoPrinter[1].Split(':').GetValue(1);
                            newRow["AddressPrinter"] = infoPrinter[1].Split(':').GetValue(0);
                        }
                    }
                    else if (_erpType == "SAP")
                    {
                        if (_sapAutoSearchEnabled)
                        {
                            string[] infoPrinter = GetPrinterFromCache(tokenArrayList[i].ToString()).Split(",".ToCharArray());
                            newRow["QueueDriverName"] = infoPrinter[0];

                            if (infoPrinter[1].IndexOf(":") == -1)
                            {
                                newRow["PortPrinter"] = "";
                                newRow["AddressPrinter"] = "";
                            }
                            else
                            {
                                newRow["PortPrinter"] = infoPrinter[1].Split(':').GetValue(1);
                                newRow["AddressPrinter"] = infoPrinter[1].Split(':').GetValue(0);
                            }
                        }
                        else
                        {
                            // Without automatic search, the user must enter the driver, since
                            // ValidateStep rejects empty driver names.
                            newRow["QueueDriverName"] = "";
                            newRow["PortPrinter"] = "";
                            newRow["AddressPrinter"] = "";
                        }
                        
                    }

                    _dtPrinters.Rows.Add(newRow);
                }
            }

            // UpdatePrinter indexes table rows by lstPrinters.SelectedIndex, so the names are
            // taken in row order to keep list positions and rows aligned.
            foreach (DataRow dr in _dsPrinters.Tables[0].Rows)
                _lstPrinters.Add(dr["QueueName"].ToString());
        }

        /// <summary>
        /// For Cypress, finds the DEVICE block whose OBJ_NAME equals the upper-cased queue name,
        /// then its GENERAL block, and returns DEVICE_DLL followed by "host:unit" when both HOST
        /// and UNIT are present. For SAP, takes the first queue row whose Name matches
        /// case-insensitively and returns PAMODEL with the PAPROSNAME host and a fixed port. With
        /// no match it returns ",".
        /// </summary>
        private string GetPrinterFromCache(string queueName)
        {

            if (_erpType == "Cypress")
            {
                string strBlockPrinter = GetBlock("DEVICE OBJ_NAME=\"" + queueName.ToUpper() + "\"", _strCypressQueues);
                strBlockPrinter = GetBlock("GENERAL", strBlockPrinter);

                string strHost = GetBlock("HOST", strBlockPrinter);
                string strUnit = GetBlock("UNIT", strBlockPrinter);

                string strPrinterInfo = GetBlock("DEVICE_DLL", strBlockPrinter) + ",";

                if (strHost.Length > 0 && strUnit.Length > 0)
                    strPrinterInfo = strPrinterInfo + strHost + ":" + strUnit;

                return strPrinterInfo;

            }
            else
            {
                string strPrinterInfo = ",";
                foreach (DataRow row in _dsSAPQueues.Tables[0].Rows)
                {
                    if (row["Name"].ToString().ToLower() == queueName.ToLower())
                    {
                        string strPrinterName = row["PAPROSNAME"].ToString();
                        //Apensa a porta 9100 pois nao encontramos mais esta informação na fila SAP
                        string strPort = "9100";

                        strPrinterInfo = row["PAMODEL"].ToString() + ",";

                        if (strPrinterName.Length > 0 && strPort.Length > 0)
                            strPrinterInfo = strPrinterInfo + strPrinterName + ":" + strPort;

                        break;
                    }
                }
                return strPrinterInfo;
            }
        }

        /// <summary>
        /// Returns the text from "&lt;blockName" up to, but not including, the closing tag named by
        /// the first word of blockName, with the exact opening tag removed. For "HOST" and
        /// "&lt;HOST&gt;srv01&lt;/HOST&gt;" it returns "srv01"; for "DEVICE OBJ_NAME=\"Q1\"" it
        /// stops at "&lt;/DEVICE&gt;". An empty buffer or a missing tag yields "", so lookups
        /// chained on that result also yield "".
        /// </summary>
        private string GetBlock(string blockName, string buffer)
        {
            string strRetorno = "";

            if (buffer.Trim().Length > 0)
            {
                int intName;

                intName = buffer.IndexOf("<" + blockName);

                if (intName != -1)
                {
                    string tmpRetorno = buffer.Substring(intName);

                    int intEndBlock = tmpRetorno.IndexOf("</" + blockName.Split(' ')[0] + ">");

                    if (intEndBlock != -1)
                        strRetorno = tmpRetorno.Substring(0, intEndBlock);
                }
            }

            return strRetorno.Replace("<" + blockName + ">", "");
        }

        /// <summary>
        /// Keeps the first occurrence of each item in input order, comparing with Equals. The Where
        /// filter is evaluated lazily, one item at a time, so each check sees the items already
        /// added.
        /// </summary>
        private System.Collections.ArrayList RemoveDuplicateTokens(System.Collections.ArrayList inputArrayList)
        {
            ArrayList purgedArrayList = new ArrayList();

            foreach (object item in (inputArrayList.Cast<object>().Where(item => !purgedArrayList.Contains(item))))
            {
                purgedArrayList.Add(item);
            }

            return purgedArrayList;
        }

        #endregion

        #region Methods to update printer

        /// <summary>
        /// For a network printer, the address must contain ':'. UpdatePrinter relies on this when
        /// it splits txtIp into address and port, so this check comes first.
        /// </summary>
        public string ValidateBeforeUpdate(string driverName, bool isNetwork, string ipAddress)
        {
            if (driverName.Trim() == "")
                return ResourceHelper.GetString("PleaseNameDriverPrinter");

            if (isNetwork && !VerifyJetDirectName(ipAddress.Trim()))
                return ResourceHelper.GetString("PleaseNameAddress");

            return "OK";
        }

        public void UpdatePrinter()
        {
            _dsPrinters.Tables[0].Rows[_baseWizardForm.lstPrinters.SelectedIndex]["QueueDriverName"] = _baseWizardForm.txtDriverName.Text;

            if (_baseWizardForm.rbNetwork.Checked)
            {
                _dsPrinters.Tables[0].Rows[_baseWizardForm.lstPrinters.SelectedIndex]["AddressPrinter"] = _baseWizardForm.txtIp.Text.Split(':').GetValue(0);
                _dsPrinters.Tables[0].Rows[_baseWizardForm.lstPrinters.SelectedIndex]["PortPrinter"] = _baseWizardForm.txtIp.Text.Split(':').GetValue(1);
            }
            else
            {
                _dsPrinters.Tables[0].Rows[_baseWizardForm.lstPrinters.SelectedIndex]["AddressPrinter"] = "";
                _dsPrinters.Tables[0].Rows[_baseWizardForm.lstPrinters.SelectedIndex]["PortPrinter"] = "";
            }

            // After saving, the selection moves to the next printer unless the last one was
            // edited.
            if ((_baseWizardForm.lstPrinters.SelectedIndex + 1) != _baseWizardForm.lstPrinters.Items.Count)
                _baseWizardForm.lstPrinters.SelectedItem = _baseWizardForm.lstPrinters.Items[_baseWizardForm.lstPrinters.SelectedIndex + 1];
        }

        #region Metodos privados

        /// <summary>
        /// Returns false for blank text or text without ':', because Substring with a negative
        /// length throws. The part before ':' is checked with VerifyAddress only when it has four
        /// dot-separated parts, so a host name such as "printsrv:9100" passes without that check.
        /// </summary>
        private bool VerifyJetDirectName(string jetDirectName)
        {
            string IP = "";

            if (jetDirectName.Trim() == "")
                return false;

            try
            {
                IP = jetDirectName.Substring(0, jetDirectName.IndexOf(":"));
            }
            catch
            {
                return false;
            }

            if (IsIP(IP))
            {
                if (!BaseWizardForm.VerifyAddress(IP))
                    return false;
            }

            try
            {
                string Port = jetDirectName.Substring(jetDirectName.IndexOf(":") + 1);
            }
            catch
            {
                return false;
            }

            return true;
        }

        private bool IsIP(string ip)
        {
            if (ip.Split('.').Length == 4)
                return true;
            else
                return false;
        }

        #endregion

        #endregion

        #endregion

        #region campos
        private string _workFolder;
        /// <summary>
        /// Filled by LoadDataFile only when SAP automatic search is on; GetPrinterFromCache reads
        /// it for SAP queues.
        /// </summary>
        private DataSet _dsSAPQueues;
        #endregion
    }
}
