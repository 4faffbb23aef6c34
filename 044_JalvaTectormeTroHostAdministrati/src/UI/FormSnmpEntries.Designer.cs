using JalvaTec.Core.Globalization;
namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class FormSnmpEntries
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSnmpEntries));
            this.btnClose = new System.Windows.Forms.Button();
            this.lvSnmpEntries = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnVersion = new System.Windows.Forms.ColumnHeader();
            this.columnCommunity = new System.Windows.Forms.ColumnHeader();
            this.columnUser = new System.Windows.Forms.ColumnHeader();
            this.lblObsJustSnmpEntries = new System.Windows.Forms.Label();
            this.lblSnmpEntryDefault = new System.Windows.Forms.Label();
            this.lblInfo1 = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.lblSnmpEntriesList = new System.Windows.Forms.Label();
            this.lblInfoSnmp = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cmbSnmpEntries = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(334, 441);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.button1_Click);
            // 
            // lvSnmpEntries
            // 
            this.lvSnmpEntries.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnVersion,
            this.columnCommunity,
            this.columnUser});
            this.lvSnmpEntries.FullRowSelect = true;
            this.lvSnmpEntries.Location = new System.Drawing.Point(15, 93);
            this.lvSnmpEntries.MultiSelect = false;
            this.lvSnmpEntries.Name = "lvSnmpEntries";
            this.lvSnmpEntries.Size = new System.Drawing.Size(394, 151);
            this.lvSnmpEntries.TabIndex = 34;
            this.lvSnmpEntries.UseCompatibleStateImageBehavior = false;
            this.lvSnmpEntries.View = System.Windows.Forms.View.Details;
            // 
            // columnName
            // 
            this.columnName.Text = "Name";
            this.columnName.Width = 101;
            // 
            // columnVersion
            // 
            this.columnVersion.Text = "Version";
            this.columnVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnCommunity
            // 
            this.columnCommunity.Text = "Community Read";
            this.columnCommunity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnCommunity.Width = 123;
            // 
            // columnUser
            // 
            this.columnUser.Text = "User";
            this.columnUser.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnUser.Width = 107;
            // 
            // lblObsJustSnmpEntries
            // 
            this.lblObsJustSnmpEntries.Location = new System.Drawing.Point(15, 372);
            this.lblObsJustSnmpEntries.Name = "lblObsJustSnmpEntries";
            this.lblObsJustSnmpEntries.Size = new System.Drawing.Size(394, 47);
            this.lblObsJustSnmpEntries.TabIndex = 33;
            this.lblObsJustSnmpEntries.Text = "Obeservação: No momento da busca todas as comunidades cadastradas serão utilizada" +
    "s para encontrar os equipamentos, exceto as entradas SNMP versão 3.";
            this.lblObsJustSnmpEntries.Click += new System.EventHandler(this.lblObsJustSnmpEntries_Click);
            // 
            // lblSnmpEntryDefault
            // 
            this.lblSnmpEntryDefault.AutoSize = true;
            this.lblSnmpEntryDefault.Location = new System.Drawing.Point(15, 329);
            this.lblSnmpEntryDefault.Name = "lblSnmpEntryDefault";
            this.lblSnmpEntryDefault.Size = new System.Drawing.Size(102, 13);
            this.lblSnmpEntryDefault.TabIndex = 32;
            this.lblSnmpEntryDefault.Text = "SNMP entry default:";
            // 
            // lblInfo1
            // 
            this.lblInfo1.Location = new System.Drawing.Point(15, 282);
            this.lblInfo1.Name = "lblInfo1";
            this.lblInfo1.Size = new System.Drawing.Size(394, 43);
            this.lblInfo1.TabIndex = 31;
            this.lblInfo1.Text = "Através de processos dse importação e consolidação de arquivo de impressão, novsos" +
    " endereços de impressoras são descobertas. Para estes, o sistema utilizara a ent" +
    "rada SNMP padrão.";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(172, 250);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 30;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.button4_Click_1);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(253, 250);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 29;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(334, 250);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 28;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // lblSnmpEntriesList
            // 
            this.lblSnmpEntriesList.AllowDrop = true;
            this.lblSnmpEntriesList.AutoSize = true;
            this.lblSnmpEntriesList.Location = new System.Drawing.Point(12, 77);
            this.lblSnmpEntriesList.Name = "lblSnmpEntriesList";
            this.lblSnmpEntriesList.Size = new System.Drawing.Size(90, 13);
            this.lblSnmpEntriesList.TabIndex = 27;
            this.lblSnmpEntriesList.Text = "SNMP entries list:";
            // 
            // lblInfoSnmp
            // 
            this.lblInfoSnmp.Location = new System.Drawing.Point(79, 12);
            this.lblInfoSnmp.Name = "lblInfoSnmp";
            this.lblInfoSnmp.Size = new System.Drawing.Size(330, 48);
            this.lblInfoSnmp.TabIndex = 26;
            this.lblInfoSnmp.Text = "Mantenha a lista de entradas SNMP sempre atualizada. Isso tornará a descoberta de " +
    "novos dispositivos eficiente.";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Location = new System.Drawing.Point(8, 423);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(413, 10);
            this.groupBox1.TabIndex = 48;
            this.groupBox1.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox1.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.SNMP;
            this.pictureBox1.Location = new System.Drawing.Point(15, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(55, 54);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 25;
            this.pictureBox1.TabStop = false;
            // 
            // cmbSnmpEntries
            // 
            this.cmbSnmpEntries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSnmpEntries.FormattingEnabled = true;
            this.cmbSnmpEntries.Location = new System.Drawing.Point(15, 345);
            this.cmbSnmpEntries.Name = "cmbSnmpEntries";
            this.cmbSnmpEntries.Size = new System.Drawing.Size(394, 21);
            this.cmbSnmpEntries.TabIndex = 49;
            this.cmbSnmpEntries.DropDown += new System.EventHandler(this.cmbSnmpEntries_DropDown);
            this.cmbSnmpEntries.SelectedIndexChanged += new System.EventHandler(this.cmbSnmpEntries_SelectedIndexChanged);
            this.cmbSnmpEntries.DropDownClosed += new System.EventHandler(this.cmbSnmpEntries_DropDownClosed);
            // 
            // FormSnmpEntries
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 473);
            this.Controls.Add(this.cmbSnmpEntries);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lvSnmpEntries);
            this.Controls.Add(this.lblObsJustSnmpEntries);
            this.Controls.Add(this.lblSnmpEntryDefault);
            this.Controls.Add(this.lblInfo1);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.lblSnmpEntriesList);
            this.Controls.Add(this.lblInfoSnmp);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormSnmpEntries";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "tormeTro Host - ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSnmpEntries_FormClosing);
            this.Load += new System.EventHandler(this.FormSnmpEntries_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ListView lvSnmpEntries;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.Label lblObsJustSnmpEntries;
        private System.Windows.Forms.Label lblSnmpEntryDefault;
        private System.Windows.Forms.Label lblInfo1;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Label lblSnmpEntriesList;
        private System.Windows.Forms.Label lblInfoSnmp;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ColumnHeader columnVersion;
        private System.Windows.Forms.ColumnHeader columnCommunity;
        private System.Windows.Forms.ColumnHeader columnUser;
        private System.Windows.Forms.ComboBox cmbSnmpEntries;
    }
}
