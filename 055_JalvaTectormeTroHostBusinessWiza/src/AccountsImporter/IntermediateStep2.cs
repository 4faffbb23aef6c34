using System;
using System.Data;
using System.IO;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter
{
    /// <summary>
    /// Second step of the accounts import: loads the file into a preview table and keeps the
    /// columns of the account name, its code and its manager (logon and domain). Positions are
    /// zero-based, -1 when a column is not used.
    /// </summary>
    public class IntermediateStep2
    {
        #region Variables

        private readonly IntermediateStep1 _intermediateStep1;
        private DataTable _dataFile;
        private string _msgError;
        private bool _validFirstLine;

        #endregion Variables

        #region Constructor

        public IntermediateStep2(IntermediateStep1 intermediateStep1)
        {
            _intermediateStep1 = intermediateStep1;
            PosCostCenter = PosCode = PosMgr = PosMgrDomain = -1;
        }

        #endregion Constructor

        #region Properties

        public string MsgError
        {
            get { return _msgError; }
        }

        public DataTable DataFile
        {
            get { return _dataFile; }
        }

        /// <summary>
        /// The first line holds the column names and is no account.
        /// </summary>
        public bool ValidFirstLine
        {
            get { return _validFirstLine; }
        }

        public int PosCostCenter { get; private set; }

        public int PosCode { get; private set; }

        public int PosMgr { get; private set; }

        public int PosMgrDomain { get; private set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Reads the file (ISO-8859-1, fields split on ';'); the first line fixes the columns, named
        /// after it when it holds the names.
        /// </summary>
        public bool InitializeStep(bool validFirstLine)
        {
            _validFirstLine = validFirstLine;
            DataTable table = new DataTable("CSVTable");
            try
            {
                using (StreamReader reader = new StreamReader(_intermediateStep1.FilePath, System.Text.Encoding.GetEncoding(28591)))
                {
                    string line = reader.ReadLine();
                    if (line != null)
                    {
                        string[] header = line.Split(';');
                        for (int i = 0; i < header.Length; i++)
                        {
                            table.Columns.Add(validFirstLine
                                ? (i + 1) + " - " + header[i]
                                : ResourceHelper.GetString("Field") + " " + (i + 1), typeof(string));
                        }
                        if (validFirstLine)
                        {
                            line = reader.ReadLine();
                        }
                        while (line != null)
                        {
                            string[] fields = line.Split(';');
                            DataRow row = table.NewRow();
                            for (int i = 0; i < header.Length; i++)
                            {
                                row[i] = i < fields.Length ? fields[i] : string.Empty;
                            }
                            table.Rows.Add(row);
                            line = reader.ReadLine();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _msgError = ResourceHelper.GetString("ErrorOnReadFileTheCodeErrorIs") + "\r\n" + ex.Message;
                return false;
            }

            _dataFile = table;
            return true;
        }

        /// <summary>
        /// The account name column is required; a manager needs both its logon and its domain.
        /// </summary>
        public bool ValidateStep(bool validFirstLine, int posCostCenter, int posCode, int posMgr, int posMgrDomain)
        {
            _validFirstLine = validFirstLine;
            PosCostCenter = posCostCenter;
            PosCode = posCode;
            PosMgr = posMgr;
            PosMgrDomain = posMgrDomain;

            if (posCostCenter < 0)
            {
                _msgError = ResourceHelper.GetString("YouSelectColunmsForMaperFields");
                return false;
            }
            if ((posMgr < 0) != (posMgrDomain < 0))
            {
                _msgError = ResourceHelper.GetString("ChooseManagerAndManagerDomain");
                return false;
            }
            return true;
        }

        #endregion Public Methods
    }
}
