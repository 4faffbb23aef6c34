namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    partial class SyncSettings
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckbEnableAccountsSync = new System.Windows.Forms.CheckBox();
            this.ckbEnableGroupsSync = new System.Windows.Forms.CheckBox();
            this.ckbEnableUsersSync = new System.Windows.Forms.CheckBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.Printer = new System.Windows.Forms.GroupBox();
            this.pnlWarning = new System.Windows.Forms.Panel();
            this.lblWarning = new System.Windows.Forms.Label();
            this.lblAccountNameNotMapped = new System.Windows.Forms.LinkLabel();
            this.pnlWarning.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckbEnableAccountsSync
            // 
            this.ckbEnableAccountsSync.AutoSize = true;
            this.ckbEnableAccountsSync.Location = new System.Drawing.Point(33, 184);
            this.ckbEnableAccountsSync.Name = "ckbEnableAccountsSync";
            this.ckbEnableAccountsSync.Size = new System.Drawing.Size(113, 17);
            this.ckbEnableAccountsSync.TabIndex = 92;
            this.ckbEnableAccountsSync.Text = "Sincronizar contas";
            this.ckbEnableAccountsSync.UseVisualStyleBackColor = true;
            // 
            // ckbEnableGroupsSync
            // 
            this.ckbEnableGroupsSync.AutoSize = true;
            this.ckbEnableGroupsSync.Location = new System.Drawing.Point(33, 144);
            this.ckbEnableGroupsSync.Name = "ckbEnableGroupsSync";
            this.ckbEnableGroupsSync.Size = new System.Drawing.Size(113, 17);
            this.ckbEnableGroupsSync.TabIndex = 93;
            this.ckbEnableGroupsSync.Text = "Sincronizar grupos";
            this.ckbEnableGroupsSync.UseVisualStyleBackColor = true;
            this.ckbEnableGroupsSync.CheckedChanged += new System.EventHandler(this.ckbUsersEnableSync_CheckedChanged);
            // 
            // ckbEnableUsersSync
            // 
            this.ckbEnableUsersSync.AutoSize = true;
            this.ckbEnableUsersSync.Location = new System.Drawing.Point(33, 104);
            this.ckbEnableUsersSync.Name = "ckbEnableUsersSync";
            this.ckbEnableUsersSync.Size = new System.Drawing.Size(120, 17);
            this.ckbEnableUsersSync.TabIndex = 94;
            this.ckbEnableUsersSync.Text = "Sincronizar usuários";
            this.ckbEnableUsersSync.UseVisualStyleBackColor = true;
            this.ckbEnableUsersSync.CheckedChanged += new System.EventHandler(this.ckbUsersEnableSync_CheckedChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(23, 39);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(350, 13);
            this.lblDescription.TabIndex = 102;
            this.lblDescription.Text = "Defina quais objetos do domínio serão sincronizados com o tormeTro 360";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(13, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(161, 13);
            this.lblTitle.TabIndex = 101;
            this.lblTitle.Text = "Configurações de sincronia";
            // 
            // Printer
            // 
            this.Printer.Location = new System.Drawing.Point(16, 64);
            this.Printer.Name = "Printer";
            this.Printer.Size = new System.Drawing.Size(467, 10);
            this.Printer.TabIndex = 103;
            this.Printer.TabStop = false;
            // 
            // pnlWarning
            // 
            this.pnlWarning.BackColor = System.Drawing.SystemColors.Info;
            this.pnlWarning.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlWarning.Controls.Add(this.lblWarning);
            this.pnlWarning.Location = new System.Drawing.Point(16, 380);
            this.pnlWarning.Name = "pnlWarning";
            this.pnlWarning.Size = new System.Drawing.Size(467, 50);
            this.pnlWarning.TabIndex = 117;
            this.pnlWarning.Visible = false;
            // 
            // lblWarning
            // 
            this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.Location = new System.Drawing.Point(13, 10);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(439, 29);
            this.lblWarning.TabIndex = 116;
            this.lblWarning.Text = "Ao habilitar ambas as sincronias de usuários e grupos, a relação entre eles será " +
    "atribuida automaticamente.";
            // 
            // lblAccountNameNotMapped
            // 
            this.lblAccountNameNotMapped.AutoSize = true;
            this.lblAccountNameNotMapped.LinkColor = System.Drawing.Color.Red;
            this.lblAccountNameNotMapped.Location = new System.Drawing.Point(50, 204);
            this.lblAccountNameNotMapped.Name = "lblAccountNameNotMapped";
            this.lblAccountNameNotMapped.Size = new System.Drawing.Size(203, 13);
            this.lblAccountNameNotMapped.TabIndex = 118;
            this.lblAccountNameNotMapped.TabStop = true;
            this.lblAccountNameNotMapped.Text = "The account name attribute isn\'t mapped.";
            this.lblAccountNameNotMapped.Visible = false;
            // 
            // SyncSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAccountNameNotMapped);
            this.Controls.Add(this.pnlWarning);
            this.Controls.Add(this.Printer);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.ckbEnableUsersSync);
            this.Controls.Add(this.ckbEnableGroupsSync);
            this.Controls.Add(this.ckbEnableAccountsSync);
            this.Name = "SyncSettings";
            this.Size = new System.Drawing.Size(500, 445);
            this.Load += new System.EventHandler(this.SyncSettings_Load);
            this.Leave += new System.EventHandler(this.SyncSettings_Leave);
            this.pnlWarning.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox ckbEnableAccountsSync;
        private System.Windows.Forms.CheckBox ckbEnableGroupsSync;
        private System.Windows.Forms.CheckBox ckbEnableUsersSync;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.GroupBox Printer;
        private System.Windows.Forms.Panel pnlWarning;
        private System.Windows.Forms.Label lblWarning;
        public System.Windows.Forms.LinkLabel lblAccountNameNotMapped;
    }
}
