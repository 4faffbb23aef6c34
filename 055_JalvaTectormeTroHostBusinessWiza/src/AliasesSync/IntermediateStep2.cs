/*
 * Backs the column-mapping step of the aliases wizard. InitializeStep2 reads the file into a
 * one-table DataSet preview, along with a matching list of column captions in Fields. The caller
 * then passes the chosen column positions to Validade, which stores them in the I* properties and
 * checks that the required ones are set and do not clash. Failures from either call are signalled
 * by a false return, with a key or message left in MsgError. Positions are zero-based indexes into
 * a ';'-split row, the same form AliasesProcess uses to read each row.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;


    using Infragistics.Win.UltraWinGrid;

    using JalvaTec.Core.Globalization;
    using JalvaTec.tormeTro.Common.Metadata.CredentialsImporter;


    public class IntermediateStep2
    {
        #region [ Private attributes. ]

        private ArrayList _arrFields;
  
        private DataSet _dsDataFile;

        private string _filePath;

        private string _msgError;

        private int _domain;
        private int _logon;
        private int _fullName;
        private int _secDomain;
        private int _secLogon;

        #endregion

        #region [ Public methods. ]

        public IntermediateStep2(string filePath)
        {
            this._filePath = filePath;
            // Every position starts at -1, meaning no column is chosen, until Validade is called.
            this._domain = this._logon = this._fullName = this._secDomain = this._secLogon = -1;
        }

        #endregion

        #region [ Public properties. ]

        public string MsgError
        {
            get { return this._msgError; }
        }

        public DataSet DataFile
        {
            get { return this._dsDataFile; }
        }

        public ArrayList Fields
        {
            get
            {
                return this._arrFields;
            }

        }

        public int IDomain
        {
            get { return this._domain; }
        }

        public int ILogon
        {
            get { return this._logon; }
        }

        public int IFullName
        {
            get { return this._fullName; }
        }

        public int ISecDomain
        {
            get { return this._secDomain; }
        }

        public int ISecLogon
        {
            get { return this._secLogon; }
        }

        #endregion

        #region [ Public methods. ]

        public bool InitializeStep2(bool validFirstLine)
        {
            string state = LoadAliasesFile(this._filePath, validFirstLine);

            if (state != "OK")
            {
                this._msgError = state;
                return false;
            }

            return true;
        }

        #region [ Methods for CSV file manipulation. ]

        private string LoadAliasesFile(string pathFile, bool validFirstLine)
        {
            this._arrFields = new ArrayList();
            this._dsDataFile = new DataSet();
            StreamReader objReader = null;
            // The table is added before the file is opened, so DataFile has Tables[0] even when
            // opening fails.
            this._dsDataFile.Tables.Add();
            try
            {
                objReader = new StreamReader(pathFile, Encoding.GetEncoding(28591));
            }
            catch (Exception e)
            {
                // A failure to open the file returns a translated prefix plus the exception text
                // instead of "OK", and InitializeStep2 stores that in MsgError.
                return ResourceHelper.GetString("ErrorOnReadFileTheCodeErrorIs") + e.Message;
            }

            var line = objReader.ReadLine();

            string[] split = null;

            // The column count comes from the first line only. A later row with more fields than
            // that is cut to it below.
            if (line != null)
                if (!validFirstLine)
                {
                    // Without a header, columns are named with the translated "Fields" word plus a
                    // 1-based number. The first line stays in line, so it is also shown as the
                    // first data row.
                    split = line.Split(";".ToCharArray());
                    for (int i = 0; i < split.Length; i++)
                    {
                        this._dsDataFile.Tables[0].Columns.Add(ResourceHelper.GetString("Fields") + " " + (i + 1));
                        this._arrFields.Add(ResourceHelper.GetString("Fields") + " " + (i + 1));
                    }
                }
                else
                {
                    if (line != null)
                    {
                        split = line.Split(";".ToCharArray());
                        for (int i = 0; i < split.Length; i++)
                        {
                            // With a header, each caption is its 1-based position plus the header
                            // text, such as "2 . Login", and the header line is then skipped.
                            this._dsDataFile.Tables[0].Columns.Add((i + 1) + " . " + split[i]);
                            this._arrFields.Add((i + 1) + " . " + split[i]);
                        }
                    }

                    line = objReader.ReadLine();
                }

            // At most 11 rows are shown in the preview, and the reader is closed once they are read.
            // Fields beyond the first line's columns are left out of the preview.
            try
            {
                while (line != null && this._dsDataFile.Tables[0].Rows.Count < 11)
                {
                    split = line.Split(";".ToCharArray());
                    // A row with fewer fields than columns leaves its remaining cells at the
                    // default value.
                    this._dsDataFile.Tables[0].Rows.Add(split.Take(this._dsDataFile.Tables[0].Columns.Count).ToArray());
                    line = objReader.ReadLine();
                }
            }
            finally
            {
                // The reader is closed in finally, so it is released even when adding a row
                // throws.
                objReader.Close();
            }

            return "OK";
        }


        #endregion

        #region [ Step 2 interface. ]

        public bool Validade(int domain, int logon, int fullName, int secDomain, int secLogon)
        {
            this._domain = domain;
            this._logon = logon;
            this._fullName = fullName;
            this._secDomain = secDomain;
            this._secLogon = secLogon;

            string state = ValidadeInterface(this._domain, this._logon, this._fullName, this._secDomain, this._secLogon);

            if (state != "OK")
            {
                this._msgError = state;
                return false;
            }

            return true;
        }

        #region [ Set Aliases file generation info. ]


        private string ValidadeInterface(int domain, int logon, int fullName, int secDomain, int secLogon)
        {
            // Full name is the only column that may stay at -1.
            if (domain == -1 || logon == -1 || secDomain == -1 || secLogon == -1)
            {
                return "InvalitedValuesPleaseTypeFieldsCorrects";
            }

            // If there is no fullName -1 is the value
            var list = new List<int>() { domain, this._fullName, logon, secDomain, secLogon };

            // Using the same column pair for the main and secondary logon would map a user onto
            // itself.
            if (domain == secDomain && logon == secLogon)
                return "FieldsCanNotHaveSameColumnSelected";

            // This passes when the five values are all different or exactly one value repeats
            // once. For example, domain 0, fullName -1, logon 1, secDomain 0 and secLogon 2 gives
            // 4 distinct values, so the check passes and main and secondary share a domain column.
            // Domain 0, logon 1, fullName 1, secDomain 0 and secLogon 2 gives 3 distinct values
            // and fails.
            if (list.Count != list.Distinct().Count() && list.Count - 1 != list.Distinct().Count())
                return "FieldsCanNotHaveSameColumnSelected";

            return "OK";
        }

        #endregion


        #endregion

        #endregion

        #region [ Private methods. ]



        #endregion
    }
}
