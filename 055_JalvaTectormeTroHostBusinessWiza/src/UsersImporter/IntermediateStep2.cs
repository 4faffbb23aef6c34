/*
 * Supports the column-mapping step of the users importer by loading the file chosen in step one
 * and then checking the chosen columns. InitializeStep reads the semicolon-separated file into
 * DataFile for preview, using the header either as column names or as data. ValidateStep stores
 * the chosen column indexes and checks the required ones. When a cost center code column is
 * chosen, it rereads the whole file to check that codes and names agree. Both methods return false
 * and leave a localized reason in MsgError on failure, and the file path comes from the
 * IntermediateStep1 instance.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;

using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter
{
    public class IntermediateStep2
    {
        #region Variables and Atributes

        private Manager _mgr;
        private IntermediateStep1 _intermediateStep1;
        private DataTable _dataFile;
        private string _msgError;
        private bool _validFirstLine;
        private int _iLogonName;
        private int _iDomainName;
        private int _iCostCenterCode;
        private int _iCostCenterName;
        private int _iFullName;
        #endregion Variables and Atributes

        #region Constructors

        public IntermediateStep2(Manager mgr, IntermediateStep1 intermediateStep1)
        {
            _mgr = mgr;
            _intermediateStep1 = intermediateStep1;
            // -1 marks a column as not chosen, and Validate treats any negative required index as
            // missing.
            _iLogonName = _iDomainName = _iCostCenterCode = _iCostCenterName = _iFullName = -1;
        }

        #endregion Constructors

        #region Getters and Setters

        public string MsgError
        {
            get
            {
                return _msgError;
            }
        }

        public DataTable DataFile
        {
            get
            {
                return _dataFile;
            }
        }

        public bool ValidFirstLine
        {
            get
            {
                return _validFirstLine;
            }
        }

        #endregion Getters and Setters

        #region Public Methods

        /// <summary>
        /// GetDataFile returns the string OK on success and otherwise a message ready to show.
        /// </summary>
        public bool InitializeStep(bool validFirstLine)
        {
            _validFirstLine = validFirstLine;
            string msg = GetDataFile();
            if (msg != "OK")
            {
                _msgError = msg;
                return false;
            }
            return true;
        }

        #region Private Methods

        /// <summary>
        /// Reads with code page 28591 and splits each line on ';', and the first line fixes the
        /// column count. With validFirstLine, its fields become names such as "1 - Login" and the
        /// line is skipped as data. Without it, columns are named Field 1, Field 2 and so on, and
        /// the first line is loaded as a row too. An empty file gives a table with no columns and
        /// still returns OK.
        /// </summary>
        private string GetDataFile()
        {
            DataTable dtCSV = new DataTable("CSVTable");
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(_intermediateStep1.FilePath, System.Text.Encoding.GetEncoding(28591));
            }
            catch (Exception ex)
            {
                return ResourceHelper.GetString("ErrorOnReadFileTheCodeErrorIs") + "\r\n" + ex.Message;
            }

            String line = reader.ReadLine();

            if (line != null)
            {
                String[] header = line.Split(';');
                if (!_validFirstLine)
                {
                    for (int i = 0; i < header.Length; i++)
                    {
                        dtCSV.Columns.Add(new DataColumn(ResourceHelper.GetString("Field") + " " + Convert.ToString(i + 1), typeof(string)));
                    }
                }
                else
                {
                    for (int i = 0; i < header.Length; i++)
                    {
                        dtCSV.Columns.Add(new DataColumn((i + 1).ToString() + " - " + header[i], typeof(string)));
                    }

                    // Pega a segunda linha para os exemplos
                    line = reader.ReadLine();
                }

                while (line != null)
                {
                    DataRow dr = dtCSV.NewRow();
                    String[] p = line.Split(';');
                    // Each row gets exactly header.Length values. Extra fields are dropped, and
                    // missing ones become empty through the caught index error: for header a;b;c
                    // and line x;y, the row is x, y, empty.
                    for (int i = 0; i < header.Length; i++)
                    {
                        try
                        {
                            dr[i] = p[i];
                        }
                        catch
                        {
                            dr[i] = "";
                        }
                    }
                    dtCSV.Rows.Add(dr);
                    line = reader.ReadLine();
                }
            }
            reader.Close();
            _dataFile = dtCSV;
            return "OK";
        }

        #endregion Private Methods

        /// <summary>
        /// Parameters come in the order logon, full name, domain, code, name. The validFirstLine
        /// given here replaces the one from InitializeStep and decides whether ValidateCode skips
        /// the header.
        /// </summary>
        public bool ValidateStep(bool validFirstLine, int iLogonName, int iFullName, int iDomainName, int iCostCenterCode, int iCostCenterName)
        {
            _validFirstLine = validFirstLine;
            _iLogonName = iLogonName;
            _iDomainName = iDomainName;
            _iCostCenterCode = iCostCenterCode;
            _iCostCenterName = iCostCenterName;
            _iFullName = iFullName;

            string ret = Validate();
            if (ret != "OK")
            {
                _msgError = ret;
                return false;
            }
            return true;
        }

        #region Private Methods

        /// <summary>
        /// Logon, domain and full name are required. A cost center name may be chosen alone, but a
        /// chosen code needs a name, and only then are the file contents checked. ValidateCode's
        /// own message in _msgError is returned as it is.
        /// </summary>
        private string Validate()
        {
            if (_iLogonName < 0 || _iDomainName < 0 || _iFullName < 0)
            {
                return ResourceHelper.GetString("YouSelectColunmsForMaperFields");
            }
            else if (_iCostCenterCode >= 0 && _iCostCenterName < 0)
            {
                return ResourceHelper.GetString("YouChooseCostCenterCodeSoChooseCostCenterName");
            }
            else if (_iCostCenterCode != -1 && !ValidateCode())
            {
                return _msgError;
            }

            return "OK";
        }

        /// <summary>
        /// Rereads the file and fails on the first line whose code has no name or whose code was
        /// already seen with a different name. nLine counts 1-based file lines for the message.
        /// This reader uses StreamReader's default encoding, not code page 28591.
        /// </summary>
        private bool ValidateCode()
        {
            DataSet setCC = new DataSet();
            DataTable dtCSV = new DataTable("CSVTable");
            StreamReader reader;
            try
            {
                reader = new StreamReader(_intermediateStep1.FilePath);
            }
            catch (Exception ex)
            {
                _msgError = ResourceHelper.GetString("ErrorOnReadFileTheCodeErrorIs") + "\r\n" + ex.Message;
                return false;
            }

            String line = reader.ReadLine();
            int nLine = 1;
            if (_validFirstLine)
            {
                line = reader.ReadLine();
                nLine++;
            }
            
            try
            {
                if (line != null)
                {

                    DataTable dtCostCenters = new DataTable("CostCenters");
                    DataColumn[] myColumnArray = new DataColumn[1];
                    myColumnArray[0] = new DataColumn();
                    myColumnArray[0].DataType = System.Type.GetType("System.String");
                    myColumnArray[0].ColumnName = "ccName";
                    myColumnArray[0].ReadOnly = true;
                    dtCostCenters.Columns.Add("Code", typeof(System.String));
                    myColumnArray[0].Unique = false;
                    dtCostCenters.Columns.Add(myColumnArray[0]);
                    // ccName, which holds the text "[code] - name", is the primary key, so
                    // Rows.Find looks pairs up by that text. Code holds the bare code for the
                    // comparison loop.
                    dtCostCenters.PrimaryKey = myColumnArray;


                    setCC.Tables.Add(dtCostCenters);

                    while (line != null)
                    {
                        // Blank lines are skipped but still counted in nLine.
                        if (line != "")
                        {
                            // A line with fewer fields than a chosen index throws here, and the
                            // outer catch reports it as a read error.
                            String[] h = line.Split(';');
                            String ccCode = h[_iCostCenterCode];
                            String ccName = h[_iCostCenterName];
                            // Example: with code index 0 and name index 1, a fourth file line of
                            // "7;" gives code 7 and an empty name, so the check fails and reports
                            // number 4.
                            if (ccName.Length == 0 && ccCode.Length > 0)
                            {
                                _msgError = ResourceHelper.GetString("TheNumberLine") + " " + nLine.ToString() + " " + ResourceHelper.GetString("FromFileMappedFoundIncomplete") + "\r\n" + ResourceHelper.GetString("ExistsACostCenterWithoutNameAndCode") + "\r\n" +
                                    ResourceHelper.GetString("PleaseVerifyTheIngretyFromFileBeforeStartSyncProcess");
                                reader.Close();
                                return false;
                            }
                            if (ccCode != "")
                            {
                                #region New for PS-1921
                                #region For Check codes Equals
                                // Strips the "[code] - " prefix from each stored key to get the
                                // name: for "[10] - Sales", IndexOf("]") is 3 and the name starts
                                // at 7. A stored 10;Sales then rejects a later 10;Marketing, while
                                // 10;SALES passes because the comparison ignores case.
                                foreach (DataRow row1 in setCC.Tables[0].Rows)
                                {
                                    string result = row1["ccName"].ToString().Substring(row1["ccName"].ToString().IndexOf("]") + 4);
                                    if ((row1["Code"].ToString() == ccCode) && (row1["ccName"].ToString().Substring(row1["ccName"].ToString().IndexOf("]") + 4).ToLower() != ccName.ToLower()))
                                    {
                                        _msgError = ResourceHelper.GetString("InTheMapedFileExistsCodesFromCostCentersIndetiesForCostCenterNamesDifferent") + "\r\n" + ResourceHelper.GetString("PleaseSeeInfosFromMapedFileAndRestartProcess");
                                        reader.Close();
                                        return false;
                                    }                                    
                                }
                                #endregion For Check codes Equals
                                #endregion New for PS-1921
                            }

                            // A pair whose key is not yet stored is added, while a repeated pair
                            // finds its key and adds nothing.
                            if (setCC.Tables[0].Rows.Find("[" + ccCode + "] - " + ccName) == null)
                            {
                                if (setCC.Tables[0].Rows.Find("[" + ccCode + "] - *") != null)
                                {
                                    MessageBox.Show(ResourceHelper.GetString("InTheMapedFileExistsCodesFromCostCentersIndetiesForCostCenterNamesDifferent") + " " + ResourceHelper.GetString("PleaseSeeInfosFromMapedFileAndRestartProcess"),  ResourceHelper.GetString("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    DataRow dr = setCC.Tables[0].NewRow();
                                    dr["Code"] = ccCode;
                                    dr["ccName"] = "[" + ccCode + "] - " + ccName;
                                    setCC.Tables[0].Rows.Add(dr);
                                }
                            }
                        }
                        line = reader.ReadLine();
                        nLine++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from reading or indexing, including short lines, become the read-error
                // message with the exception text.
                _msgError = ResourceHelper.GetString("ErrorOnReadFileTheCodeErrorIs") + "\r\n" + ex.Message;
                reader.Close();
                return false;
            }

            reader.Close();

            return true;
        }

        #endregion Private Methods

        #endregion Public Methods
    }
}
