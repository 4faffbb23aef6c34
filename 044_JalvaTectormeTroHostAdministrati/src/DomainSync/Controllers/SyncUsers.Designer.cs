namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    partial class SyncUsers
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
            this.Printer = new System.Windows.Forms.GroupBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblPropertiesDivider = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckbEmail = new System.Windows.Forms.CheckBox();
            this.lblPropertiesDividerDescription = new System.Windows.Forms.Label();
            this.lblEmailNotMapped = new System.Windows.Forms.LinkLabel();
            this.lblPhysicalIdentifierNotMapped = new System.Windows.Forms.LinkLabel();
            this.lblPinNotMapped = new System.Windows.Forms.LinkLabel();
            this.ckbSyncCards = new System.Windows.Forms.CheckBox();
            this.ckbUseSecurePIN = new System.Windows.Forms.CheckBox();
            this.ckbSyncPIN = new System.Windows.Forms.CheckBox();
            this.lblUsersSyncNotEnabled = new System.Windows.Forms.LinkLabel();
            this.pnlUserAttributes = new System.Windows.Forms.Panel();
            this.pnlUserAttributes.SuspendLayout();
            this.SuspendLayout();
            // 
            // Printer
            // 
            this.Printer.Location = new System.Drawing.Point(16, 64);
            this.Printer.Name = "Printer";
            this.Printer.Size = new System.Drawing.Size(467, 10);
            this.Printer.TabIndex = 91;
            this.Printer.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(23, 39);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(355, 13);
            this.lblDescription.TabIndex = 90;
            this.lblDescription.Text = "Defina as configurações para a sincronia de usuários e suas propriedades";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(13, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(131, 13);
            this.lblTitle.TabIndex = 89;
            this.lblTitle.Text = "Sincronia de Usuários";
            // 
            // lblPropertiesDivider
            // 
            this.lblPropertiesDivider.AutoSize = true;
            this.lblPropertiesDivider.Enabled = false;
            this.lblPropertiesDivider.Location = new System.Drawing.Point(11, 4);
            this.lblPropertiesDivider.Name = "lblPropertiesDivider";
            this.lblPropertiesDivider.Size = new System.Drawing.Size(155, 13);
            this.lblPropertiesDivider.TabIndex = 96;
            this.lblPropertiesDivider.Text = "Atributos a serem sincronizados";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(172, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(283, 10);
            this.groupBox1.TabIndex = 92;
            this.groupBox1.TabStop = false;
            // 
            // ckbEmail
            // 
            this.ckbEmail.AutoSize = true;
            this.ckbEmail.Enabled = false;
            this.ckbEmail.Location = new System.Drawing.Point(33, 56);
            this.ckbEmail.Name = "ckbEmail";
            this.ckbEmail.Size = new System.Drawing.Size(54, 17);
            this.ckbEmail.TabIndex = 98;
            this.ckbEmail.Text = "E-mail";
            this.ckbEmail.UseVisualStyleBackColor = true;
            // 
            // lblPropertiesDividerDescription
            // 
            this.lblPropertiesDividerDescription.AutoSize = true;
            this.lblPropertiesDividerDescription.Enabled = false;
            this.lblPropertiesDividerDescription.Location = new System.Drawing.Point(30, 31);
            this.lblPropertiesDividerDescription.Name = "lblPropertiesDividerDescription";
            this.lblPropertiesDividerDescription.Size = new System.Drawing.Size(392, 13);
            this.lblPropertiesDividerDescription.TabIndex = 112;
            this.lblPropertiesDividerDescription.Text = "Defina quais são as propriedades e credenciais do usuário a serem sincronizadas:";
            // 
            // lblEmailNotMapped
            // 
            this.lblEmailNotMapped.AutoSize = true;
            this.lblEmailNotMapped.LinkColor = System.Drawing.Color.Red;
            this.lblEmailNotMapped.Location = new System.Drawing.Point(51, 76);
            this.lblEmailNotMapped.Name = "lblEmailNotMapped";
            this.lblEmailNotMapped.Size = new System.Drawing.Size(159, 13);
            this.lblEmailNotMapped.TabIndex = 114;
            this.lblEmailNotMapped.TabStop = true;
            this.lblEmailNotMapped.Text = "The email attribute isn\'t mapped.";
            this.lblEmailNotMapped.Visible = false;
            // 
            // lblPhysicalIdentifierNotMapped
            // 
            this.lblPhysicalIdentifierNotMapped.AutoSize = true;
            this.lblPhysicalIdentifierNotMapped.LinkColor = System.Drawing.Color.Red;
            this.lblPhysicalIdentifierNotMapped.Location = new System.Drawing.Point(51, 185);
            this.lblPhysicalIdentifierNotMapped.Name = "lblPhysicalIdentifierNotMapped";
            this.lblPhysicalIdentifierNotMapped.Size = new System.Drawing.Size(215, 13);
            this.lblPhysicalIdentifierNotMapped.TabIndex = 123;
            this.lblPhysicalIdentifierNotMapped.TabStop = true;
            this.lblPhysicalIdentifierNotMapped.Text = "The physical identifier attribute isn\'t mapped.";
            this.lblPhysicalIdentifierNotMapped.Visible = false;
            // 
            // lblPinNotMapped
            // 
            this.lblPinNotMapped.AutoSize = true;
            this.lblPinNotMapped.LinkColor = System.Drawing.Color.Red;
            this.lblPinNotMapped.Location = new System.Drawing.Point(69, 143);
            this.lblPinNotMapped.Name = "lblPinNotMapped";
            this.lblPinNotMapped.Size = new System.Drawing.Size(153, 13);
            this.lblPinNotMapped.TabIndex = 122;
            this.lblPinNotMapped.TabStop = true;
            this.lblPinNotMapped.Text = "The PIN attribute isn\'t mapped.";
            this.lblPinNotMapped.Visible = false;
            // 
            // ckbSyncCards
            // 
            this.ckbSyncCards.AutoSize = true;
            this.ckbSyncCards.Enabled = false;
            this.ckbSyncCards.Location = new System.Drawing.Point(33, 165);
            this.ckbSyncCards.Name = "ckbSyncCards";
            this.ckbSyncCards.Size = new System.Drawing.Size(129, 17);
            this.ckbSyncCards.TabIndex = 118;
            this.ckbSyncCards.Text = "Identificadores físicos";
            this.ckbSyncCards.UseVisualStyleBackColor = true;
            // 
            // ckbUseSecurePIN
            // 
            this.ckbUseSecurePIN.AutoSize = true;
            this.ckbUseSecurePIN.Enabled = false;
            this.ckbUseSecurePIN.Location = new System.Drawing.Point(50, 123);
            this.ckbUseSecurePIN.Name = "ckbUseSecurePIN";
            this.ckbUseSecurePIN.Size = new System.Drawing.Size(113, 17);
            this.ckbUseSecurePIN.TabIndex = 117;
            this.ckbUseSecurePIN.Text = "Utilizar PIN seguro";
            this.ckbUseSecurePIN.UseVisualStyleBackColor = true;
            // 
            // ckbSyncPIN
            // 
            this.ckbSyncPIN.AutoSize = true;
            this.ckbSyncPIN.Enabled = false;
            this.ckbSyncPIN.Location = new System.Drawing.Point(33, 100);
            this.ckbSyncPIN.Name = "ckbSyncPIN";
            this.ckbSyncPIN.Size = new System.Drawing.Size(85, 17);
            this.ckbSyncPIN.TabIndex = 116;
            this.ckbSyncPIN.Text = "Códigos PIN";
            this.ckbSyncPIN.UseVisualStyleBackColor = true;
            // 
            // lblUsersSyncNotEnabled
            // 
            this.lblUsersSyncNotEnabled.AutoSize = true;
            this.lblUsersSyncNotEnabled.LinkColor = System.Drawing.Color.Red;
            this.lblUsersSyncNotEnabled.Location = new System.Drawing.Point(13, 89);
            this.lblUsersSyncNotEnabled.Name = "lblUsersSyncNotEnabled";
            this.lblUsersSyncNotEnabled.Size = new System.Drawing.Size(200, 13);
            this.lblUsersSyncNotEnabled.TabIndex = 124;
            this.lblUsersSyncNotEnabled.TabStop = true;
            this.lblUsersSyncNotEnabled.Text = "Sincronia de usuários não está habilitada";
            // 
            // pnlUserAttributes
            // 
            this.pnlUserAttributes.Controls.Add(this.lblEmailNotMapped);
            this.pnlUserAttributes.Controls.Add(this.lblPropertiesDivider);
            this.pnlUserAttributes.Controls.Add(this.lblPhysicalIdentifierNotMapped);
            this.pnlUserAttributes.Controls.Add(this.groupBox1);
            this.pnlUserAttributes.Controls.Add(this.lblPinNotMapped);
            this.pnlUserAttributes.Controls.Add(this.ckbEmail);
            this.pnlUserAttributes.Controls.Add(this.ckbSyncCards);
            this.pnlUserAttributes.Controls.Add(this.lblPropertiesDividerDescription);
            this.pnlUserAttributes.Controls.Add(this.ckbUseSecurePIN);
            this.pnlUserAttributes.Controls.Add(this.ckbSyncPIN);
            this.pnlUserAttributes.Location = new System.Drawing.Point(0, 116);
            this.pnlUserAttributes.Name = "pnlUserAttributes";
            this.pnlUserAttributes.Size = new System.Drawing.Size(500, 295);
            this.pnlUserAttributes.TabIndex = 125;
            // 
            // SyncUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlUserAttributes);
            this.Controls.Add(this.lblUsersSyncNotEnabled);
            this.Controls.Add(this.Printer);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblTitle);
            this.Name = "SyncUsers";
            this.Size = new System.Drawing.Size(500, 445);
            this.Load += new System.EventHandler(this.SyncUsersProperties_Load);
            this.Leave += new System.EventHandler(this.SyncUsersProperties_Leave);
            this.pnlUserAttributes.ResumeLayout(false);
            this.pnlUserAttributes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox Printer;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblPropertiesDivider;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckbEmail;
        private System.Windows.Forms.Label lblPropertiesDividerDescription;
        public System.Windows.Forms.LinkLabel lblEmailNotMapped;
        public System.Windows.Forms.LinkLabel lblPhysicalIdentifierNotMapped;
        public System.Windows.Forms.LinkLabel lblPinNotMapped;
        private System.Windows.Forms.CheckBox ckbSyncCards;
        private System.Windows.Forms.CheckBox ckbUseSecurePIN;
        private System.Windows.Forms.CheckBox ckbSyncPIN;
        public System.Windows.Forms.LinkLabel lblUsersSyncNotEnabled;
        private System.Windows.Forms.Panel pnlUserAttributes;
    }
}
