/*
 * Builds and edits a tree of cost centers from a semicolon-separated file for one step of the
 * accounts import wizard. Settings come from the four earlier step objects: file path, column
 * positions, hierarchy mode, mask and separator. InitializeStep picks one of three paths. Without
 * a hierarchy it adds flat nodes. In "break" mode it cuts each code into fixed-width segments. In
 * "caracter" mode it splits each code by a separator and zero-pads it to a mask. Both hierarchical
 * paths fill a DataSet, sort it by code and place each row under the parent that NodePai finds
 * from the last node added. Node keys take the form "[code] - name", and Tag holds managers joined
 * by ";". The later methods reshape the tree and report failures through MsgError.
 */
using Infragistics.Win.UltraWinTree;
using JalvaTec.Core.Globalization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter.UI;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter
{
    /// <summary>
    /// Keeps the tree control and the earlier wizard steps so that file reading, tree building and
    /// the user's tree edits all work on the same UltraTree.
    /// </summary>
    public class IntermediateStep5
    {
        #region Variables

        /// <summary>
        /// Separator placed between code segments inside node keys while the hierarchy is built;
        /// GetCode splits keys on it, so the keys and this field must agree.
        /// </summary>
        private string _delimiter;
        private string _msgError;
        private UltraTree _treCostCenters;
        private IntermediateStep1 _intermediateStep1;
        private IntermediateStep2 _intermediateStep2;
        private IntermediateStep3 _intermediateStep3;
        private IntermediateStep4 _intermediateStep4;
        /// <summary>
        /// Set to true whenever a code had to be padded with zeros; ValidateStep then asks the user
        /// to confirm before the wizard moves on.
        /// </summary>
        private bool _showStatusCodes = false;
        /// <summary>
        /// Filled by HierarquichalBreak and read by HierarquichalFromBreak, so the first must run
        /// before the second.
        /// </summary>
        private DataSet _dsHierarquichalBreak;
        private UltraTree_DropHightLight_DrawFilter_Class _UltraTree_DropHightLight_DrawFilter =
            new UltraTree_DropHightLight_DrawFilter_Class();

        #endregion Variables

        #region Contructor

        public IntermediateStep5(UltraTree treCostCenters, IntermediateStep1 intermediateStep1,
            IntermediateStep2 intermediateStep2, IntermediateStep3 intermediateStep3, IntermediateStep4 intermediateStep4)
        {
            _treCostCenters = treCostCenters;
            _intermediateStep1 = intermediateStep1;
            _intermediateStep2 = intermediateStep2;
            _intermediateStep3 = intermediateStep3;
            _intermediateStep4 = intermediateStep4;
            // Default segment separator for the "break" path; the "caracter" path replaces it with
            // the separator from step 4.
            _delimiter = "¬";
        }

        #endregion Contructor

        #region Public Methods

        public string MsgError
        {
            get { return _msgError; }
        }

        public UltraTree TreCostCenters
        {
            get { return _treCostCenters; }
        }

        /// <summary>
        /// Clears the tree and rebuilds it from the file. It returns false only when the "break"
        /// path fails, and in that case MsgError holds the reason. CodeType is compared in lower
        /// case. A CodeType other than "break" or "caracter" with DefinyHierarchy set leaves the
        /// tree empty.
        /// </summary>
        public bool InitializeStep()
        {
            _treCostCenters.DrawFilter = _UltraTree_DropHightLight_DrawFilter;
            _treCostCenters.Nodes.Clear();

            // Se a hierarquia dever ser feita
            if (_intermediateStep3.DefinyHierarchy)
            {
                // E pelo proprio código já agrupado (Break)
                if (_intermediateStep3.CodeType.ToLower() == "break")
                {
                    // HierarquichalBreak returns "OK" or an error text; HierarquichalFromBreak
                    // turns a non-"OK" value into MsgError and builds the tree from the stored
                    // DataSet otherwise.
                    if (!HierarquichalFromBreak(HierarquichalBreak()))
                        return false;

                    // Runs only after the tree is built because NodePai and GetCode need the
                    // separator inside keys; afterwards "[01¬002] - Sales" becomes "[01002] -
                    // Sales" in both Key and Text.
                    RemoveDotCode();
                }
                // Ou se tambem e quebrado, mas vai montar por um caracter separador;
                else if (_intermediateStep3.CodeType.ToLower() == "caracter")
                {
                    // Must precede MakeMask and OrderByCode: MakeMask joins segments with step 4's
                    // Character, and GetCode later splits keys on _delimiter, so both must be that
                    // same character.
                    _delimiter = _intermediateStep4.Character;
                    OrderByCode(MakeMask());
                }
            }
            // Se não for para fazer os agrupamentos, carrega os centros de custo sem hierarquia
            else if (!_intermediateStep3.DefinyHierarchy)
            {
                LoadCenterCostParent();
            }

            // Extended selection allows the multi-node selections that the move, indent and
            // outdent methods work on.
            _treCostCenters.Override.SelectionType = SelectType.Extended;

            return true;
        }

        /// <summary>
        /// Returns true unless codes were padded during loading and the user cancels the warning.
        /// The resource text stores line breaks as a literal backslash-n, so they are turned into
        /// real newlines here.
        /// </summary>
        public bool ValidateStep()
        {
            if (_showStatusCodes)
            {
                if (DialogResult.OK != MessageBox.Show(
                        ResourceHelper.GetString("ShowStatusCodes").Replace("\\n", "\n"),
                        ResourceHelper.GetString("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                { return false; }
            }
            return true;
        }

        /// <summary>
        /// Reads the file and cuts each code into fixed-width segments taken from step 4's ArrMask,
        /// joined with _delimiter. It returns "OK" on success, or an error message when the file
        /// can't be opened or one code maps to two names. Rows are keyed by the full label
        /// "[segments] - name", so repeated lines with the same code and name merge their managers.
        /// </summary>
        string HierarquichalBreak()
        {
            DataSet ds = new DataSet();
            DataTable dtCSV = new DataTable("CSVTable");

            StreamReader srCsvFile;

            try
            {
                // A failure to open the file returns the localized message plus the exception text
                // instead of throwing.
                srCsvFile = new StreamReader(_intermediateStep1.FilePath, System.Text.Encoding.GetEncoding(28591));
            }
            catch (Exception ex)
            {
                return ResourceHelper.GetString("ErrorOnReadFileTheCodeErrorIs") + "\r\n" + ex.Message;
            }

            string sLine = srCsvFile.ReadLine();
                

            // When ValidFirstLine is set, the first line is discarded and data starts on the
            // second line.
            if (_intermediateStep2.ValidFirstLine) sLine = srCsvFile.ReadLine();

            //Se a primeira linha for nula, significa que o arquivo está vazio;
            if (sLine != null)
            {
                // The table has a Code column and a ccName column, which is the primary key, so
                // Rows.Find works on the full label. A Manager column is added only when a manager
                // position is configured, and the later ItemArray.Length == 3 test relies on that
                // three-column shape.
                DataTable dt = new DataTable("CostCenters");
                DataColumn[] cols = new DataColumn[1];
                cols[0] = new DataColumn();
                cols[0].DataType = System.Type.GetType("System.String");
                cols[0].ColumnName = "ccName";
                cols[0].ReadOnly = true;
                dt.Columns.Add("Code", typeof(string));
                cols[0].Unique = false;
                dt.Columns.Add(cols[0]);
                if (_intermediateStep2.PosMgr != -1) { dt.Columns.Add("Manager"); }
                dt.PrimaryKey = cols;
                ds.Tables.Add(dt);

                // Reading stops at the first empty line or the first line without ";", so nothing
                // after such a line is imported.
                while (!string.IsNullOrEmpty(sLine) && sLine.IndexOf(";", StringComparison.Ordinal) >= 0)
                {
                    string codeBreaked;
                    string[] arrValores = sLine.Split(";".ToCharArray());
                    string Code = arrValores[_intermediateStep2.PosCode];
                    string ccName = arrValores[_intermediateStep2.PosCostCenter];
                    
                    // Rows whose name is empty or made only of spaces are skipped.
                    if (ccName.Replace(" ", "").Length == 0)
                    { sLine = srCsvFile.ReadLine(); continue; }

                    string Manager = "";
                    if (_intermediateStep2.PosMgr != -1)
                    {
                        Manager = arrValores[_intermediateStep2.PosMgrDomain] + "\\" + arrValores[_intermediateStep2.PosMgr];
                    }
                    
                    // Mask becomes all mask segments concatenated, so its length is the full code
                    // width; for ArrMask {"99","999"} the width is 5.
                    string Mask = _intermediateStep4.ArrMask.Aggregate("", (current, campo) => current + campo);
                    string[] breackedCode = new string[_intermediateStep4.ArrMask.Length];
                    int arrPos = 0;
                    int posInitial = 0;

                    // The filter does not depend on the segment, so every segment is cut when Code
                    // is non-empty and none is cut when it is empty. A short code is right-padded
                    // with "0": for example "123" against width 5 becomes "12300", which gives
                    // "12" and "300".
                    foreach (string CC in _intermediateStep4.ArrMask.Where(campo => Code.Length != 0))
                    {
                        while (Mask.Length > Code.Length)
                        {
                            _showStatusCodes = true;
                            Code += "0";
                        }
                        // Each segment takes as many characters as its mask entry, starting where
                        // the previous segment ended.
                        breackedCode[arrPos] = Code.Substring(posInitial, CC.Length);
                        posInitial += CC.Length;
                        arrPos += 1;
                    }

                    // Joins the segments with the separator and drops the trailing one, so
                    // {"12","300"} becomes "12¬300". For an empty code the entries are null, and
                    // two segments give just "¬".
                    codeBreaked = breackedCode.Aggregate("", (current, campo) => current + campo + _delimiter);
                    codeBreaked = codeBreaked.Substring(0, codeBreaked.Length - _delimiter.Length);

                    if (Code != "")
                    {
                        // Rejects the file if an existing row has the same segmented code but a
                        // different name. The name is read after "]" plus the three characters " -
                        // ", which is why the offset is +4.
                        if (ds.Tables[0].Rows.Cast<DataRow>()
                            .Select(row => new { row, nome = row["ccName"].ToString().Substring(row["ccName"].ToString().IndexOf("]") + 4) })
                                .Where(pair => pair.row["Code"].ToString() == codeBreaked)
                                    .Select(pair => pair.row)
                                    .Any(row => row["ccName"].ToString().Substring(row["ccName"].ToString().IndexOf("]") + 4) != ccName))
                        {
                            return ResourceHelper.GetString("InTheFileMapedExistCostCenterCodesindentyFromNameOtherCostCentersName") + ": " + codeBreaked;
                        }
                    }

                    // The same code and name already seen means a repeated line, so only its
                    // manager is appended, after ";".
                    DataRow row2Exist = ds.Tables[0].Rows.Find("[" + codeBreaked + "] - " + ccName);

                    if (row2Exist != null)
                    {
                        if (Manager != "")
                        {
                            row2Exist["Manager"] += ";" + Manager;
                        }
                    }
                    else
                    {
                        DataRow rditem = ds.Tables[0].NewRow();

                        // criar um item  na data table referente a quebra de code
                        rditem["Code"] = codeBreaked;
                        rditem["ccName"] = "[" + codeBreaked + "] - " + ccName;

                        if (Manager != "")
                        {
                            rditem["Manager"] = Manager;
                        }
                        ds.Tables[0].Rows.Add(rditem);
                    }

                    sLine = srCsvFile.ReadLine();
                }
            }

            srCsvFile.Close();

            // On an empty file the DataSet has no tables, which HierarquichalFromBreak treats as
            // nothing to build.
            _dsHierarquichalBreak = ds;

            

            return "OK";
        }

        /// <summary>
        /// Carrega os centros de custo do arquivo sem hierarquia.
        /// </summary>
        public void LoadCenterCostParent()
        {
            // Any error opening the file is swallowed; the reader stays null and the tree is left
            // empty.
            StreamReader srCsvFile = null;

            try
            {
                srCsvFile = new StreamReader(_intermediateStep1.FilePath, System.Text.Encoding.GetEncoding(28591));
            }
            catch
            {
            }

            if (srCsvFile != null)
            {
                string sLine = srCsvFile.ReadLine();

                if (_intermediateStep2.ValidFirstLine)
                    sLine = srCsvFile.ReadLine();

                // Unlike the other readers, this loop does not require ";" in a line; it stops at
                // the first empty or whitespace-only line.
                if (sLine != null && sLine != "")
                {
                    while (!string.IsNullOrWhiteSpace(sLine))
                    {
                        string[] arrValores = sLine.Split(";".ToCharArray());

                        if (arrValores[_intermediateStep2.PosCostCenter].Replace(" ", "").Length == 0)
                        { sLine = srCsvFile.ReadLine(); continue; }

                        string keyNode;

                        // A PosCode of -1 means there is no code column, so keys take the form "[]
                        // - name".
                        if (_intermediateStep2.PosCode == -1)
                        {
                            keyNode = "[" + "" + "] - " + arrValores[_intermediateStep2.PosCostCenter];
                        }
                        else
                        {
                            keyNode = "[" + arrValores[_intermediateStep2.PosCode] + "] - " +
                                      arrValores[Convert.ToInt32(_intermediateStep2.PosCostCenter)];
                        }

                        string keyTag;

                        // A PosMgr of -1 means there is no manager column, so the Tag is left
                        // empty.
                        if (_intermediateStep2.PosMgr == -1)
                        {
                            keyTag = "";
                        }
                        else
                        {
                            keyTag = arrValores[_intermediateStep2.PosMgrDomain] + "\\" + arrValores[Convert.ToInt32(_intermediateStep2.PosMgr)];
                        }

                        // A new key becomes a root node with the manager in its Tag. A key seen
                        // before only gets the manager appended to its existing node.
                        if (!_treCostCenters.Nodes.Exists(keyNode))
                        {
                            //adicionar nó e tag
                            UltraTreeNode newNode = _treCostCenters.Nodes.Add(keyNode);
                            newNode.Tag = keyTag;
                            newNode.Override.NodeAppearance.Image = 0;
                        }
                        else
                        {
                            //localizar nó
                            UltraTreeNode nodeFinded = GetNode(_treCostCenters.Nodes, keyNode);

                            nodeFinded.Tag = nodeFinded.Tag?.ToString() + ";" + keyTag;

                        }

                        sLine = srCsvFile.ReadLine();
                    }
                }

                srCsvFile.Close();
            }
        }

        /// <summary>
        /// Depth-first search of the whole subtree for a node with the given key. It returns the
        /// first match in tree order, or null if there is none.
        /// </summary>
        UltraTreeNode GetNode(TreeNodesCollection nodes, string var)
        {
            UltraTreeNode node = null;

            foreach (UltraTreeNode child in nodes)
            {
                if (child.Key == var)
                {
                    node = child;
                }
                else
                {
                    node = GetNode(child.Nodes, var);
                }

                if (node != null)
                    break;

            }

            return node;
        }

        /// <summary>
        /// Recursively removes the separator from Text and Key of every node below the given
        /// collection.
        /// </summary>
        private void GetCostCenters(TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode child in nodes)
            {
                child.Text = child.Text.Replace(_delimiter, "");
                child.Key = child.Key.Replace(_delimiter, "");
                GetCostCenters(child.Nodes);
            }
        }

        /// <summary>
        /// Strips the separator from the root nodes and then, through GetCostCenters, from all
        /// their descendants.
        /// </summary>
        void RemoveDotCode()
        {

            foreach (UltraTreeNode child in _treCostCenters.Nodes)
            {
                child.Text = child.Text.Replace(_delimiter, "");
                child.Key = child.Key.Replace(_delimiter, "");
                GetCostCenters(child.Nodes);
            }

        }

        /// <summary>
        /// Builds the tree from the DataSet made by MakeMask. Rows are sorted by Code as strings,
        /// and every segment is zero-padded to the same width, so a parent such as "01.00" sorts
        /// before its children "01.01" and "01.02". Each row asks NodePai for a parent, starting at
        /// the last node placed. With none it becomes a root node; otherwise it is appended under
        /// that parent and becomes the new LastNode.
        /// </summary>
        public void OrderByCode(DataSet ds)
        {
            int arrLenght = _intermediateStep4.Mask.Split(_intermediateStep4.Character.ToCharArray()).Length;
            // A file that could not be opened or had no data rows yields a DataSet without tables,
            // so there is nothing to build.
            if (ds.Tables.Count == 0) return;
            UltraTreeNode LastNode = null;

            foreach (DataRow row in ds.Tables[0].Select("", "Code ASC"))
            {
                // The code keeps its brackets, as in "[01.02]", and the name is whatever follows
                // "] - ".
                string code = row["ccName"].ToString().Substring(0, row["ccName"].ToString().IndexOf("]") + 1);
                string name = row["ccName"].ToString().Substring(row["ccName"].ToString().IndexOf("]") + 4);

                //Se o nó pai não existir, cria
                if (NodePai(LastNode, code + " - " + name) == null)
                {
                    string Codigo = "";

                    // Collects the non-zero characters of every segment. An all-zero code such as
                    // "00.00" leaves nothing, and the node is then labelled "[] - name".
                    foreach (string UmCodigo in GetCode(code + " - " + name))
                    { Codigo += UmCodigo.Replace("0", ""); }

                    if (Codigo == "")
                    {
                        LastNode = _treCostCenters.Nodes.Add("[] - " + name);
                        LastNode.Expanded = true;
                    }
                    else
                    {
                        LastNode = _treCostCenters.Nodes.Add(code + " - " + name);
                        LastNode.Expanded = true;
                    }
                }
                else //se o nó pai existir adiciona ele como filho e define ele como ultimonó
                {
                    UltraTreeNode Pai = NodePai(LastNode, code + " - " + name);

                    string Codigo = "";

                    foreach (string UmCodigo in GetCode(code + " - " + name))
                    { Codigo += UmCodigo.Replace("0", ""); }

                    if (Codigo == "")
                    {
                        Pai.Nodes.Add("[] - " + name);
                        Pai.Nodes.Override.NodeAppearance.Image = 0;
                    }
                    else
                    {
                        Pai.Nodes.Add(code + " - " + name);
                        Pai.Nodes.Override.NodeAppearance.Image = 0;
                    }

                    // The child just added is the last one in the parent's Nodes; NodePai is
                    // called again with the same arguments to reach that parent's count.
                    LastNode = Pai.Nodes[NodePai(LastNode, code + " - " + name).Nodes.Count - 1];

                    LastNode.Expanded = true;
                }

                // Three columns means the Manager column exists, so the node's Tag receives the
                // merged manager string.
                if (row.ItemArray.Length == 3)
                {
                    string sAccessLevel = row["Manager"].ToString();
                    LastNode.Tag = sAccessLevel;
                }

                LastNode.Override.NodeAppearance.Image = 0;
            }
        }

        /// <summary>
        /// Finds the parent for codeNext by comparing segments with nodo and then walking up
        /// through nodo's ancestors. At the first differing segment, an all-zero segment in nodo
        /// makes nodo the parent; otherwise the search moves up a level. For example, nodo
        /// "[01.00.00]" and next "[01.02.00]" differ at segment 1, where nodo has "00", so nodo is
        /// the parent. Next "[02.01.00]" climbs to the root and gets null.
        /// </summary>
        public UltraTreeNode NodePai(UltraTreeNode nodo, string codeNext)
        {
            // Null code is the root
            if (CodeIsNule(codeNext.Substring(0, codeNext.IndexOf("]") + 1)))
                return null;

            // An empty tree has no parent
            if (_treCostCenters.Nodes.Count == 0)
                return null;

            // Null code is the root
            if (CodeIsNule(nodo.Key.Substring(0, nodo.Key.IndexOf("]") + 1)))
                return null;

            // Both arrays are indexed with the parent's segment count, so both keys are expected
            // to have the same number of segments.
            string[] arrPai = GetCode(nodo.Key);
            string[] arrFilho = GetCode(codeNext);

            for (int i = 0; i < arrPai.Length; i++)
            {
                if (arrPai[i].ToLower() != arrFilho[i].ToLower())
                {
                    if (arrPai[i].Replace("0", "") == "")
                    {
                        return nodo;
                    }
                    if (nodo.Parent == null)
                    {
                        return null;
                    }
                    return NodePai(nodo.Parent, codeNext);
                }
            }

            // Identical codes are not a parent and child, so the row is placed as a new root node.
            return null;
        }

        /// <summary>
        /// Returns true when the bracketed code holds only zeros, brackets and the separator. The
        /// separator is step 4's Character, or "." when that is null; for example "[00.000]" with
        /// "." returns true.
        /// </summary>
        private bool CodeIsNule(string code)
        {
            code = code.Replace("0", "");

            if (_intermediateStep4.Character == null) { code = code.Replace(".", ""); }
            else { code = code.Replace(_intermediateStep4.Character, ""); }

            code = code.Replace("[", "");
            code = code.Replace("]", "");

            if (code == "")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the segments between the leading "[" and the first "]", split on _delimiter;
        /// "[01¬02] - X" gives {"01","02"}. The key must start with "[".
        /// </summary>
        public string[] GetCode(string key)
        {
            string[] arrStr = key.Substring(1, key.IndexOf("]") - 1).Split(_delimiter.ToCharArray());
            string[] arrKey = new string[arrStr.Length];

            for (int i = 0; i <= arrStr.Length - 1; i++)
            {
                arrKey[i] = arrStr[i];
            }

            return arrKey;
        }

        /// <summary>
        /// Reads the file and builds rows for OrderByCode. Each code is split by step 4's Character
        /// and fitted to the mask: missing segments become "0", and every segment is left-padded
        /// with zeros to its mask width. With mask "99.999", the code "1.2" becomes "01.002" and
        /// the code "1" becomes "01.000". Any padding sets _showStatusCodes.
        /// </summary>
        public DataSet MakeMask()
        {
            bool founDotTh = true;
            DataSet ds = new DataSet();
            DataTable dtCSV = new DataTable("CSVTable");

            StreamReader srCsvFile = null;

            try
            {
                srCsvFile = new StreamReader(_intermediateStep1.FilePath, System.Text.Encoding.GetEncoding(28591));
            }
            catch
            {
            }

            if (srCsvFile != null)
            {
                string sLine = srCsvFile.ReadLine();

                if (_intermediateStep2.ValidFirstLine)
                    sLine = srCsvFile.ReadLine();

                // Only a file with at least one line after the optional header gets a table;
                // otherwise the returned DataSet is empty.
                if (sLine != null)
                {
                    DataTable dt = new DataTable("CostCenters");
                    DataColumn[] cols = new DataColumn[1];
                    cols[0] = new DataColumn();
                    cols[0].DataType = System.Type.GetType("System.String");
                    cols[0].ColumnName = "ccName";
                    cols[0].ReadOnly = true;
                    dt.Columns.Add("Code", typeof(string));
                    cols[0].Unique = false;
                    dt.Columns.Add(cols[0]);
                    if (_intermediateStep2.PosMgr != -1) { dt.Columns.Add("Manager"); }
                    dt.PrimaryKey = cols;
                    ds.Tables.Add(dt);

                    // Reading ends at the first empty line or the first line without ";".
                    while (sLine != null && sLine != "" && sLine.IndexOf(";") >= 0)
                    {
                        string[] arrValores = sLine.Split(";".ToCharArray());

                        // Carregar o code!

                        string lastKey = "";

                        string ccName = arrValores[_intermediateStep2.PosCostCenter];

                        // Rows whose name is empty or only spaces are skipped.
                        if (ccName.Replace(" ", "").Length == 0)
                        { sLine = srCsvFile.ReadLine(); continue; }

                        string Manager = "";
                        if (_intermediateStep2.PosMgr != -1)
                        {
                            Manager = arrValores[Convert.ToInt32(_intermediateStep2.PosMgrDomain)] + "\\" + arrValores[Convert.ToInt32(_intermediateStep2.PosMgr)];
                        }


                        // Completando na mascara
                        string[] arrMask = _intermediateStep4.Mask.Split(_intermediateStep4.Character.ToCharArray());
                        // One slot per mask segment; slots that the code doesn't supply stay null
                        // and are filled with "0" below.
                        string[] arrCode = new string[arrMask.Length];
                        string[] arrCodeSegments = arrValores[_intermediateStep2.PosCode].Split(_intermediateStep4.Character.ToCharArray());

                        // Segments beyond the mask are ignored.
                        for (int i = 0; i <= arrCodeSegments.Length - 1 && i < arrCode.Length; i++)
                        {
                            arrCode[i] = arrCodeSegments[i];
                        }

                        // For each mask segment, fills a missing part with "0", left-pads it to
                        // the segment width and appends it plus the separator to lastKey.
                        for (int i = 0; i <= arrMask.Length - 1; i++)
                        {
                            if (arrCode[i] == null)
                            {
                                if (founDotTh) { _showStatusCodes = true; }
                                arrCode[i] = "0";
                            }
                            while (arrCode[i].Length < arrMask[i].Length) { if (founDotTh) { _showStatusCodes = true; } arrCode[i] = "0" + arrCode[i]; }

                            lastKey = lastKey + arrCode[i] + _intermediateStep4.Character;
                        }

                        // Drops the trailing separator that the loop appended after the last
                        // segment.
                        lastKey = lastKey.Substring(0, lastKey.Length - 1);

                        string Key = lastKey.Replace("0", "").Replace(_intermediateStep4.Character, "");

                        // FIM DO CODIGO ENVOLVIDO PARA PEGAR O CCNAME

                        DataRow row2Exist = ds.Tables[0].Rows.Find("[" + lastKey + "] - " + ccName);

                        // A repeated code and name pair only adds its manager to the existing row,
                        // after ";".
                        if (row2Exist != null)
                        {
                            if (Manager != "")
                            {
                                row2Exist["Manager"] += ";" + Manager;
                            }
                        }
                        else
                        {
                            if (ds.Tables[0].Rows.Find("[" + lastKey + "] - *") == null)
                            {
                                DataRow rditem = ds.Tables[0].NewRow();
                                rditem["Code"] = lastKey;
                                rditem["ccName"] = "[" + lastKey + "] - " + ccName;
                                if (Manager != "") { rditem["Manager"] = Manager; }
                                ds.Tables[0].Rows.Add(rditem);
                            }
                        }

                        sLine = srCsvFile.ReadLine();
                    }
                }

                srCsvFile.Close();
            }

            return ds;
        }





        /// <summary>
        /// Turns a non-"OK" status from HierarquichalBreak into MsgError and returns false.
        /// Otherwise it lays out the stored DataSet with the same parent search and labelling rules
        /// as OrderByCode, so a change to one usually belongs in both.
        /// </summary>
        bool HierarquichalFromBreak(string status)
        {
            if (status != "OK")
            {
                _msgError = status;
                return false;
            }

            DataSet ds = _dsHierarquichalBreak;

            int arrLenght = _intermediateStep4.ArrMask.Length;
            // An empty file produced no table; the tree stays empty and the step still succeeds.
            if (ds.Tables.Count == 0) return true;
            UltraTreeNode LastNode = null;

            foreach (DataRow row in ds.Tables[0].Select("", "Code ASC"))
            {
                string code = row["ccName"].ToString().Substring(0, row["ccName"].ToString().IndexOf("]") + 1);
                string name = row["ccName"].ToString().Substring(row["ccName"].ToString().IndexOf("]") + 4);

                //Se o nó pai não existir, cria
                if (NodePai(LastNode, code + " - " + name) == null)
                {
                    string Codigo = "";

                    foreach (string UmCodigo in GetCode(code + " - " + name))
                    { Codigo += UmCodigo.Replace("0", ""); }

                    if (Codigo == "")
                    {
                        LastNode = _treCostCenters.Nodes.Add("[] - " + name);
                        LastNode.Expanded = true;
                    }
                    else
                    {
                        LastNode = _treCostCenters.Nodes.Add(code + " - " + name);
                        LastNode.Expanded = true;




                    }
                }
                else //se o nó pai existir adiciona ele como filho e define ele como ultimonó
                {
                    UltraTreeNode Pai = NodePai(LastNode, code + " - " + name);

                    string Codigo = "";

                    foreach (string UmCodigo in GetCode(code + " - " + name))
                    { Codigo += UmCodigo.Replace("0", ""); }

                    if (Codigo == "")
                    {
                        Pai.Nodes.Add("[] - " + name);
                        Pai.Nodes.Override.NodeAppearance.Image = 0;
                    }
                    else
                    {
                        Pai.Nodes.Add(code + " - " + name);
                        Pai.Nodes.Override.NodeAppearance.Image = 0;
                    }

                    LastNode = Pai.Nodes[NodePai(LastNode, code + " - " + name).Nodes.Count - 1];

                    LastNode.Expanded = true;
                }

                // Three columns means a Manager column exists, so the node's Tag receives the
                // merged manager string.
                if (row.ItemArray.Length == 3)
                {
                    string sAccessLevel = row["Manager"].ToString();
                    LastNode.Tag = sAccessLevel;
                }

                LastNode.Override.NodeAppearance.Image = 0;
            }

            return true;
        }

        /// <summary>
        /// Indents the selection: each selected node becomes the last child of the nearest earlier
        /// visible node at its own level. The selection is cloned first and restored by key at the
        /// end because moving nodes changes it. Sorting by position makes SelectedNodes[0] the
        /// topmost node. It fails when nothing is selected or the topmost node is the first root
        /// node. Exceptions inside the move are swallowed, and true is still returned.
        /// </summary>
        public bool SonCostCenters()
        {

            Infragistics.Win.UltraWinTree.SelectedNodesCollection SELECTED = (Infragistics.Win.UltraWinTree.SelectedNodesCollection)_treCostCenters.SelectedNodes.Clone();
            _treCostCenters.SelectedNodes.SortByPosition();

            try
            {
                if (_treCostCenters.SelectedNodes.Count == 0)
                {
                    _msgError = ResourceHelper.GetString("PleaseSelectSomeNodeToManipulate");
                    _treCostCenters.Focus();
                    return false;
                }

                UltraTreeNode anterior;
                UltraTreeNode Raiz = _treCostCenters.Nodes[0];

                // Validar caso o nó escolhido seja o primeiro
                if (_treCostCenters.SelectedNodes[0] != Raiz)
                {
                    // Starts from the node just above the first selected node; the inner loop
                    // walks further up until it reaches a node at the same level, which becomes
                    // the new parent.
                    anterior = _treCostCenters.SelectedNodes[0].PrevVisibleNode;

                    int count = _treCostCenters.SelectedNodes.Count;
                    for (int i = 0; i <= count - 1; i++)
                    {
                        // When the previous visible node is the node's own parent, it is a first
                        // child with no earlier sibling to move under, so moving stops.
                        if (_treCostCenters.SelectedNodes[0].PrevVisibleNode == _treCostCenters.SelectedNodes[0].Parent)
                        {
                            break;
                        }
                        while ((_treCostCenters.SelectedNodes[0].Level != anterior.Level))
                        {
                            anterior = anterior.PrevVisibleNode;
                        }
                        if (_treCostCenters.SelectedNodes[0].Level == 0)
                        {
                            // A root node is detached from the tree's own collection and any other
                            // node from its parent's collection, then appended under anterior and
                            // kept selected.
                            UltraTreeNode nodeSel = _treCostCenters.SelectedNodes[0];
                            _treCostCenters.Nodes.Remove(nodeSel);
                            anterior.Nodes.Add(nodeSel);
                            nodeSel.Selected = true;
                            nodeSel.Override.NodeAppearance.Image = 0;
                            nodeSel.Parent.Expanded = true;
                        }
                        else
                        {
                            UltraTreeNode nodeSel = _treCostCenters.SelectedNodes[0];
                            nodeSel.Parent.Nodes.Remove(nodeSel);
                            anterior.Nodes.Add(nodeSel);
                            nodeSel.Selected = true;
                            nodeSel.Override.NodeAppearance.Image = 0;
                            nodeSel.Parent.Expanded = true;
                        }
                    }

                    _treCostCenters.Focus();
                    anterior.Expanded = true;
                }
                else
                {
                    _msgError = ResourceHelper.GetString("ThisNodeCantBeChild");
                    return false;
                }
            }
            catch
            {
            }

            // Reselects the original nodes by looking up each key anywhere in the tree; keys that
            // can't be found are skipped.
            foreach (UltraTreeNode UmaNOVA in SELECTED.Cast<UltraTreeNode>().Select(n => GetNode(_treCostCenters.Nodes, n.Key)).Where(SEL => SEL != null))
            {
                UmaNOVA.Selected = true;
            }

            _treCostCenters.Focus();

            return true;
        }

        /// <summary>
        /// Outdents the selection. A single selected node that has siblings moves to just after its
        /// old parent, and the siblings from its old index onward become its children. For example,
        /// P{A,B,C} with A selected gives P followed by A{B,C}. Otherwise every selected node is
        /// placed right after its own parent. The original selection is restored by key at the end.
        /// </summary>
        public void FatherCostCenters()
        {
            Infragistics.Win.UltraWinTree.SelectedNodesCollection SELECTED = (Infragistics.Win.UltraWinTree.SelectedNodesCollection)_treCostCenters.SelectedNodes.Clone();
            _treCostCenters.SelectedNodes.SortByPosition();
            bool validar = true;

            try
            {
                // Validar se algum item do multiselect está no mesmo nivel que o pai do item selecionado
                if (_treCostCenters.SelectedNodes.Count == 1 && _treCostCenters.SelectedNodes[0].Parent.Nodes.Count > 1)
                {
                    UltraTreeNode Newfather = _treCostCenters.SelectedNodes[0];
                    int Newpos_Father = Newfather.Index;
                    UltraTreeNode oldFather = _treCostCenters.SelectedNodes[0].Parent;
                    _treCostCenters.SelectedNodes[0].Remove();
                    oldFather.Nodes.Add(Newfather);
                    Newfather.Reposition(oldFather, Infragistics.Win.UltraWinTree.NodePosition.Next);
                    int pertinentes = oldFather.Nodes.Count;
                    validar = false;

                    // Each pass takes the node now at A's former index, because the previous one
                    // was just moved out, and appends it under A.
                    for (int i = Newpos_Father; i <= pertinentes; i++)
                    {
                        // Movendo individualmente
                        UltraTreeNode UmFilho;
                        UmFilho = oldFather.Nodes[Newpos_Father];
                        oldFather.Nodes[Newpos_Father].Remove();
                        Newfather.Nodes.Add(UmFilho);
                        Newfather.Expanded = true;
                        validar = false;
                    }
                }
            }
            catch
            {
                _treCostCenters.Focus();
            }

            // Se validar estiver TRUE é por que o item nao foi movido ainda, logo o  processo vai continuar a seguir
            if (validar)
            {
                try
                {
                    // Only the first selected node's level is checked; at level 0 nothing moves.
                    if (_treCostCenters.SelectedNodes[0].Level != 0)
                    {
                        int Quantidade = _treCostCenters.SelectedNodes.Count;
                        // The loop runs once for each selected node.
                        for (int i = 0; i < Quantidade; i++)
                        {
                            _treCostCenters.SelectedNodes[i].Reposition(_treCostCenters.SelectedNodes[i].Parent, Infragistics.Win.UltraWinTree.NodePosition.Next);
                        }
                    }
                }
                catch
                {
                }
            }

            foreach (UltraTreeNode UmaNOVA in SELECTED.Cast<UltraTreeNode>().Select(n => GetNode(_treCostCenters.Nodes, n.Key)).Where(SEL => SEL != null))
            {
                UmaNOVA.Selected = true;
            }

            _treCostCenters.Focus();
        }

        /// <summary>
        /// Moves the selection up (Previous) or down (Next) past the nearest node at the same
        /// level. The topmost selected node can't move above the first root node, and can't move
        /// below when it is the last root node; each refusal is explained in MsgError. It returns
        /// true after a move attempt, even if an exception was swallowed.
        /// </summary>
        public bool MoveCostCenters(NodePosition nodePosition)
        {
            Infragistics.Win.UltraWinTree.SelectedNodesCollection SELECTED = (Infragistics.Win.UltraWinTree.SelectedNodesCollection)_treCostCenters.SelectedNodes.Clone();
            _treCostCenters.SelectedNodes.SortByPosition();

            try
            {
                if (_treCostCenters.SelectedNodes.Count == 0)
                {
                    _msgError = ResourceHelper.GetString("PleaseSelectSomeNodeToManipulate");
                    _treCostCenters.Focus();
                    return false;
                }

                UltraTreeNode nodeTarget;
                UltraTreeNode raiz = _treCostCenters.Nodes[0];
                UltraTreeNode last = _treCostCenters.Nodes[_treCostCenters.Nodes.Count - 1];

                // Validar caso o nó escolhido seja o primeiro ou ultimo
                if (nodePosition == NodePosition.Previous)
                {
                    if (_treCostCenters.SelectedNodes[0] == raiz)
                    {
                        _msgError = ResourceHelper.GetString("ThisNodeCantBeMovedUp");
                        return false;
                    }
                }
                else
                {
                    if (_treCostCenters.SelectedNodes[0] == last)
                    {
                        _msgError = ResourceHelper.GetString("ThisNodeCantBeMovedDown");
                        return false;
                    }
                }

                if (nodePosition == NodePosition.Previous)
                {
                    nodeTarget = _treCostCenters.SelectedNodes[0].PrevVisibleNode;
                }
                else
                {
                    // Moving up targets the node just before the first selected node, and moving
                    // down targets the node just after the last one.
                    nodeTarget = _treCostCenters.SelectedNodes[_treCostCenters.SelectedNodes.Count - 1].NextVisibleNode;
                }

                int count = _treCostCenters.SelectedNodes.Count;
                for (int i = 0; i <= count - 1; i++)
                {
                    // Walks the target in the move direction until it reaches the level of the
                    // node being moved, so nodes are only placed among peers.
                    while ((_treCostCenters.SelectedNodes[0].Level != nodeTarget.Level))
                    {
                        if (nodePosition == NodePosition.Previous)
                        {
                            nodeTarget = nodeTarget.PrevVisibleNode;
                        }
                        else
                        {
                            nodeTarget = nodeTarget.NextVisibleNode;
                        }
                    }
                    _treCostCenters.SelectedNodes[0].Reposition(nodeTarget, nodePosition);
                }

                _treCostCenters.Focus();
                nodeTarget.Expanded = true;
            }
            catch
            {
            }

            foreach (UltraTreeNode UmaNOVA in SELECTED.Cast<UltraTreeNode>().Select(n => GetNode(_treCostCenters.Nodes, n.Key)).Where(SEL => SEL != null))
            {
                UmaNOVA.Selected = true;
            }

            _treCostCenters.Focus();

            return true;
        }

        public void InsertCostCenters()
        {
            // Opens the insert dialog modally and hands it this instance.
            UI.FrmInsertCostCenters childForm = new UI.FrmInsertCostCenters(this); childForm.ShowInTaskbar = false; childForm.ShowDialog();
        }

        /// <summary>
        /// Appends a root node with the given key, selects it and stores the manager text in its
        /// Tag. Callers can check the key first with CostCenterExists.
        /// </summary>
        public void AddCostCenter(string key, string tag)
        {
            _treCostCenters.Nodes.Add(key);
            _treCostCenters.Nodes[_treCostCenters.Nodes.Count - 1].Selected = true;
            _treCostCenters.Nodes[_treCostCenters.Nodes.Count - 1].Tag = tag;
            _treCostCenters.Nodes.Override.NodeAppearance.Image = 0;
        }

        /// <summary>
        /// Removes every selected node and its subtree. The loop relies on each Remove also
        /// dropping the node from SelectedNodes.
        /// </summary>
        public bool RemoveCostCenters()
        {
            if (_treCostCenters.SelectedNodes.Count == 0)
            {
                _msgError = ResourceHelper.GetString("SelectCostCenter");
                return false;
            }

            try
            {
                while (_treCostCenters.SelectedNodes.Count > 0)
                {
                    _treCostCenters.SelectedNodes[0].Remove();
                }
            }
            catch
            {
                _msgError = ResourceHelper.GetString("ErrorToRemoveCostCenter");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false with a message when nothing is selected; otherwise it opens the edit
        /// dialog modally and hands it this instance.
        /// </summary>
        public bool EditCostCenters()
        {
            if (_treCostCenters.SelectedNodes.Count == 0)
            {
                _msgError = ResourceHelper.GetString("PleaseSelectCostCenterFromEdit");
                return false;
            }

            UI.FrmEditCostCenter childForm = new UI.FrmEditCostCenter(this); childForm.ShowInTaskbar = false; childForm.ShowDialog();

            return true;
        }

        /// <summary>
        /// Applies the dialog's values to the first selected node: the key becomes both Key and
        /// Text, and Tag receives tag as passed.
        /// </summary>
        public void EditCostCenter(string key, string tag)
        {
            _treCostCenters.SelectedNodes[0].Key = key;
            _treCostCenters.SelectedNodes[0].Text = key;
            _treCostCenters.SelectedNodes[0].Tag = tag != "" ? tag : "";
        }

        /// <summary>
        /// Turns literal backslash-r and backslash-n pairs in the resource into real line breaks,
        /// then removes any remaining backslashes; the removal must come last or "\n" would become
        /// "n".
        /// </summary>
        public static string HelpCostCenters()
        {
            return ResourceHelper.GetString("HelpAccounts")
                .Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\", "");
        }

        public bool CostCenterExists(string key)
        {
            return _treCostCenters.Nodes.Exists(key);
        }

        /// <summary>
        /// Returns false if any node in the tree has the bracketed code, such as "[0102]", under a
        /// different name, and true otherwise. The code argument must include the brackets.
        /// </summary>
        public bool FindCode(string code, string name)
        {
            foreach (UltraTreeNode node in _treCostCenters.Nodes)
            {
                string codigo = node.Key.Substring(0, node.Key.IndexOf("]") + 1);
                string nome = node.Key.Substring(node.Key.IndexOf("]") + 4);

                if (codigo == code && nome != name)
                {
                    return false;
                }

                if (!GetNodeCode(node.Nodes, code, name))
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Recursive part of FindCode: it returns false as soon as any node at or below this
        /// collection has the code under another name.
        /// </summary>
        private bool GetNodeCode(TreeNodesCollection nodes, string code, string name)
        {
            foreach (UltraTreeNode child in nodes)
            {
                string codigo = child.Key.Substring(0, child.Key.IndexOf("]") + 1);
                string nome = child.Key.Substring(child.Key.IndexOf("]") + 4);

                if (codigo == code && nome != name)
                {
                    return false;
                }

                if (!GetNodeCode(child.Nodes, code, name))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Assumes at least one node is selected.
        /// </summary>
        public string GetKeyNodeSelected()
        {
            return _treCostCenters.SelectedNodes[0].Key;
        }

        /// <summary>
        /// Returns the first selected node's Tag, which holds managers joined by ";", or "" when
        /// the Tag is null.
        /// </summary>
        public string GetManagers()
        {
            string sManagers = "";

            if (_treCostCenters.SelectedNodes[0].Tag == null)
            {
                return sManagers;
            }

            sManagers = _treCostCenters.SelectedNodes[0].Tag.ToString();

            return sManagers;
        }


        #endregion Public Methods
    }
}
