/*
 * A modal dialog for adding a test file: the user picks a file, names it and chooses its kind with
 * radio buttons. Picking a file fills the path and name boxes. Ok copies the name and kind into
 * TestFile and reads the file's bytes from the path, except for the table kind. It then checks the
 * content according to the kind. On any failure it shows a message and sets TestFile to null, so
 * callers must check for null even when the dialog returns OK.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.Harmonies.Utils;
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.Harmonies.Forms
{
	public class FormAddTestFile : Form
	{
        #region Properties

        /// <summary>
        /// Created empty in the constructor and filled by BtnOk_Click; null after a failed read or
        /// check.
        /// </summary>
        public TestFile TestFile;

        private System.ComponentModel.IContainer components;
        private TextBox txtFileName;
        private Label label2;
        private GroupBox groupBox1;
        private Button btnEditExcelFile;
        private RadioButton rbExcelTable;
        private RadioButton rbXml;
        private RadioButton rbNpap;
        private RadioButton rbWeb;
        private RadioButton rbRasoning;
        private RadioButton rbUtil;
        private RadioButton rbPobre;
        private TextBox TxtFilePath;
        private Label label1;
        private Button btnSelectFile;
        private Button button2;
        private Button btnok;
        private OpenFileDialog openFileDialog1;

        #endregion

        #region Constructor

        public FormAddTestFile()
        {
            InitializeComponent();

            TestFile = new TestFile();
        }

        #endregion

        #region Events

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                var FullFileName = openFileDialog1.FileName;

                TxtFilePath.Text = FullFileName;

                // Keeps the text after the last backslash, e.g. "C:\walks\a.txt" gives "a.txt";
                // with no backslash LastIndexOf returns -1, so the whole string is kept.
                this.txtFileName.Text = FullFileName.Substring((FullFileName.LastIndexOf('\\') + 1));
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            TestFile.FileName = txtFileName.Text;
            // GetFileType returns -1 only if no radio button is checked; Probe starts checked.
            TestFile.FileTypeID = GetFileType();

            // The table kind loads no bytes here, so PhysicalFile keeps whatever the new TestFile
            // held.
            if (!rbExcelTable.Checked)
            {
                try
                {
                    // Reads from the path box, which the user may have typed or edited; the name
                    // box is set separately and is not checked against it.
                    TestFile.PhysicalFile = File.ReadAllBytes(TxtFilePath.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Erro ao carregar arquivo", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    this.TestFile = null;
                    return;
                }
            }

            // Reasoning walks and HTTP XML must parse as XML; Probe and Utilg walks must be .txt;
            // any other kind is accepted unchecked.
            if ((TestFile.FileTypeID == (int)TestFileType.SNMP_Walk_Reasoning
                || (TestFile.FileTypeID == (int)TestFileType.HTTP_XML)))
            {
                try
                {
                    // Code page 28591 (Latin-1) maps every byte to one character, so this step
                    // cannot fail on bad bytes and only the XML parse decides.
                    string xml = System.Text.Encoding.GetEncoding(28591).GetString(TestFile.PhysicalFile);

                    var doc = new XmlDocument();
                    // With no resolver, external DTDs or entities referenced by the file are not
                    // fetched while loading.
                    doc.XmlResolver = null;
                    doc.Load(new StringReader(xml));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Erro ao  carregar arquivo XMl", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    this.TestFile = null;
                }
            }
            else if (TestFile.FileTypeID == (int)TestFileType.SNMP_Walk_Probe
                || TestFile.FileTypeID == (int)TestFileType.SNMP_Walk_Utilg)
            {
                try
                {
                    // Checks the extension of the name box, not the path, case-insensitively;
                    // "A.TXT" passes. The throw routes to the same message as other errors.
                    if (!Path.GetExtension(TestFile.FileName).ToLower().Equals(".txt"))
                        throw new Exception("Erro ao  carregar arquivo(formato esperado : txt)");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Erro ao carregar arquivo", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    this.TestFile = null;
                }
            }
        }

        #endregion

        #region private Method
        /// <summary>
        /// Obtém o Id(enumerador) do tipo de arquivo
        /// </summary>
        private int GetFileType()
        {
            if (rbPobre.Checked)
                return Convert.ToInt32(TestFileType.SNMP_Walk_Probe);
            if (rbUtil.Checked)
                return Convert.ToInt32(TestFileType.SNMP_Walk_Utilg);
            if (rbRasoning.Checked)
                return Convert.ToInt32(TestFileType.SNMP_Walk_Reasoning);
            if (rbWeb.Checked)
                return Convert.ToInt32(TestFileType.HTTP_JSON);
            if (rbXml.Checked)
                return Convert.ToInt32(TestFileType.HTTP_XML);
            if (rbNpap.Checked)
                return Convert.ToInt32(TestFileType.NPAP);
            if (rbExcelTable.Checked)
                return Convert.ToInt32(TestFileType.ExcellSemFormataçao);

            // Reached only when no button is checked.
            return -1;
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnok has DialogResult OK, so the dialog closes with OK after BtnOk_Click runs, even
        /// when that handler nulls TestFile.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtFileName = new TextBox();
            this.label2 = new Label();
            this.groupBox1 = new GroupBox();
            this.btnEditExcelFile = new Button();
            this.rbExcelTable = new RadioButton();
            this.rbXml = new RadioButton();
            this.rbNpap = new RadioButton();
            this.rbWeb = new RadioButton();
            this.rbRasoning = new RadioButton();
            this.rbUtil = new RadioButton();
            this.rbPobre = new RadioButton();
            this.TxtFilePath = new TextBox();
            this.label1 = new Label();
            this.btnSelectFile = new Button();
            this.button2 = new Button();
            this.btnok = new Button();
            this.openFileDialog1 = new OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(18, 82);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(252, 20);
            this.txtFileName.TabIndex = 19;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Nome:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnEditExcelFile);
            this.groupBox1.Controls.Add(this.rbExcelTable);
            this.groupBox1.Controls.Add(this.rbXml);
            this.groupBox1.Controls.Add(this.rbNpap);
            this.groupBox1.Controls.Add(this.rbWeb);
            this.groupBox1.Controls.Add(this.rbRasoning);
            this.groupBox1.Controls.Add(this.rbUtil);
            this.groupBox1.Controls.Add(this.rbPobre);
            this.groupBox1.Location = new System.Drawing.Point(15, 109);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(298, 100);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tipo de arquivo";
            // 
            // btnEditExcelFile
            // 
            this.btnEditExcelFile.Location = new System.Drawing.Point(178, 71);
            this.btnEditExcelFile.Name = "btnEditExcelFile";
            this.btnEditExcelFile.Size = new System.Drawing.Size(105, 23);
            this.btnEditExcelFile.TabIndex = 18;
            this.btnEditExcelFile.Text = "Edit File";
            this.btnEditExcelFile.UseVisualStyleBackColor = true;
            // 
            // rbExcelTable
            // 
            this.rbExcelTable.AutoSize = true;
            this.rbExcelTable.Location = new System.Drawing.Point(6, 75);
            this.rbExcelTable.Name = "rbExcelTable";
            this.rbExcelTable.Size = new System.Drawing.Size(166, 17);
            this.rbExcelTable.TabIndex = 17;
            this.rbExcelTable.TabStop = true;
            this.rbExcelTable.Text = "Tabela (OID + TAB + VALUE)";
            this.rbExcelTable.UseVisualStyleBackColor = true;
            // 
            // rbXml
            // 
            this.rbXml.AutoSize = true;
            this.rbXml.Location = new System.Drawing.Point(140, 52);
            this.rbXml.Name = "rbXml";
            this.rbXml.Size = new System.Drawing.Size(47, 17);
            this.rbXml.TabIndex = 16;
            this.rbXml.TabStop = true;
            this.rbXml.Text = "XML";
            this.rbXml.UseVisualStyleBackColor = true;
            // 
            // rbNpap
            // 
            this.rbNpap.AutoSize = true;
            this.rbNpap.Location = new System.Drawing.Point(70, 52);
            this.rbNpap.Name = "rbNpap";
            this.rbNpap.Size = new System.Drawing.Size(54, 17);
            this.rbNpap.TabIndex = 15;
            this.rbNpap.TabStop = true;
            this.rbNpap.Text = "NPAP";
            this.rbNpap.UseVisualStyleBackColor = true;
            // 
            // rbWeb
            // 
            this.rbWeb.AutoSize = true;
            this.rbWeb.Location = new System.Drawing.Point(6, 52);
            this.rbWeb.Name = "rbWeb";
            this.rbWeb.Size = new System.Drawing.Size(48, 17);
            this.rbWeb.TabIndex = 14;
            this.rbWeb.TabStop = true;
            this.rbWeb.Text = "Web";
            this.rbWeb.UseVisualStyleBackColor = true;
            // 
            // rbRasoning
            // 
            this.rbRasoning.AutoSize = true;
            this.rbRasoning.Location = new System.Drawing.Point(140, 29);
            this.rbRasoning.Name = "rbRasoning";
            this.rbRasoning.Size = new System.Drawing.Size(73, 17);
            this.rbRasoning.TabIndex = 13;
            this.rbRasoning.TabStop = true;
            this.rbRasoning.Text = "IRasoning";
            this.rbRasoning.UseVisualStyleBackColor = true;
            // 
            // rbUtil
            // 
            this.rbUtil.AutoSize = true;
            this.rbUtil.Location = new System.Drawing.Point(70, 29);
            this.rbUtil.Name = "rbUtil";
            this.rbUtil.Size = new System.Drawing.Size(40, 17);
            this.rbUtil.TabIndex = 12;
            this.rbUtil.TabStop = true;
            this.rbUtil.Text = "Util";
            this.rbUtil.UseVisualStyleBackColor = true;
            // 
            // rbPobre
            // 
            this.rbPobre.AutoSize = true;
            this.rbPobre.Checked = true;
            this.rbPobre.Location = new System.Drawing.Point(6, 29);
            this.rbPobre.Name = "rbPobre";
            this.rbPobre.Size = new System.Drawing.Size(53, 17);
            this.rbPobre.TabIndex = 11;
            this.rbPobre.TabStop = true;
            this.rbPobre.Text = "Probe";
            this.rbPobre.UseVisualStyleBackColor = true;
            // 
            // TxtFilePath
            // 
            this.TxtFilePath.Location = new System.Drawing.Point(15, 32);
            this.TxtFilePath.Name = "TxtFilePath";
            this.TxtFilePath.Size = new System.Drawing.Size(255, 20);
            this.TxtFilePath.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Caminho do arquivo:";
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Location = new System.Drawing.Point(288, 30);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(25, 23);
            this.btnSelectFile.TabIndex = 14;
            this.btnSelectFile.Text = "...";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new EventHandler(this.btnSelectFile_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(238, 215);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 13;
            this.button2.Text = "Cancelar";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // btnok
            // 
            this.btnok.DialogResult = DialogResult.OK;
            this.btnok.Location = new System.Drawing.Point(142, 215);
            this.btnok.Name = "btnok";
            this.btnok.Size = new System.Drawing.Size(75, 23);
            this.btnok.TabIndex = 12;
            this.btnok.Text = "Ok";
            this.btnok.UseVisualStyleBackColor = true;
            this.btnok.Click += new EventHandler(this.BtnOk_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // FormAddTestFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 271);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.TxtFilePath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSelectFile);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnok);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormAddTestFile";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add Test Files";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
