using System.Resources;
namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class FormDomainIntegration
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
            System.ComponentModel.ComponentResourceManager labelResources = new System.ComponentModel.ComponentResourceManager(typeof(FormDomainIntegration));
            this.lvDomains = new System.Windows.Forms.ListView();
            this.clDomainName = new System.Windows.Forms.ColumnHeader();
            this.clIPAddress = new System.Windows.Forms.ColumnHeader();
            this.clUser = new System.Windows.Forms.ColumnHeader();
            this.lblTile = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblListDomains = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnProperties = new System.Windows.Forms.Button();
            this.Printer = new System.Windows.Forms.GroupBox();
            this.pbDomainIntegration = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckbAllowedAuthSystemDomain = new System.Windows.Forms.CheckBox();
            this.lblAllowedAuthSystemDomain = new System.Windows.Forms.Label();
            this.lblDefaultDomains = new System.Windows.Forms.Label();
            this.cmbDefaultDomains = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbDomainIntegration)).BeginInit();
            this.SuspendLayout();
            // 
            // lvDomains
            // 
            this.lvDomains.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clDomainName,
            this.clIPAddress,
            this.clUser});
            this.lvDomains.FullRowSelect = true;
            this.lvDomains.Location = new System.Drawing.Point(12, 89);
            this.lvDomains.MultiSelect = false;
            this.lvDomains.Name = "lvDomains";
            this.lvDomains.Size = new System.Drawing.Size(355, 149);
            this.lvDomains.TabIndex = 0;
            this.lvDomains.UseCompatibleStateImageBehavior = false;
            this.lvDomains.View = System.Windows.Forms.View.Details;
            this.lvDomains.SelectedIndexChanged += new System.EventHandler(this.lvDomains_SelectedIndexChanged);
            // 
            // clDomainName
            // 
            this.clDomainName.Text = "Nome do domínio";
            this.clDomainName.Width = 115;
            // 
            // clIPAddress
            // 
            this.clIPAddress.Text = "Endereço IP";
            this.clIPAddress.Width = 92;
            // 
            // clUser
            // 
            this.clUser.Text = "Usuário";
            this.clUser.Width = 141;
            // 
            // lblTile
            // 
            this.lblTile.AutoSize = true;
            this.lblTile.Location = new System.Drawing.Point(66, 12);
            this.lblTile.Name = "lblTile";
            this.lblTile.Size = new System.Drawing.Size(133, 13);
            this.lblTile.TabIndex = 2;
            this.lblTile.Text = "Controladores de domínios";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(295, 429);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Fechar";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(66, 36);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(278, 35);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Configure os domínios que serão utilizados para controle de autenticação e valida" +
    "ção das permissões.";
            // 
            // lblListDomains
            // 
            this.lblListDomains.AutoSize = true;
            this.lblListDomains.Location = new System.Drawing.Point(9, 73);
            this.lblListDomains.Name = "lblListDomains";
            this.lblListDomains.Size = new System.Drawing.Size(93, 13);
            this.lblListDomains.TabIndex = 5;
            this.lblListDomains.Text = "Lista de domínios:";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(121, 244);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Adicionar";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(202, 244);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remover";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnProperties
            // 
            this.btnProperties.Enabled = false;
            this.btnProperties.Location = new System.Drawing.Point(283, 244);
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.Size = new System.Drawing.Size(84, 23);
            this.btnProperties.TabIndex = 3;
            this.btnProperties.Text = "Propriedades";
            this.btnProperties.UseVisualStyleBackColor = true;
            this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
            // 
            // Printer
            // 
            this.Printer.Location = new System.Drawing.Point(-3, 410);
            this.Printer.Name = "Printer";
            this.Printer.Size = new System.Drawing.Size(396, 10);
            this.Printer.TabIndex = 39;
            this.Printer.TabStop = false;
            // 
            // pbDomainIntegration
            // 
            this.pbDomainIntegration.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Server_Configuration;
            this.pbDomainIntegration.Location = new System.Drawing.Point(12, 12);
            this.pbDomainIntegration.Name = "pbDomainIntegration";
            this.pbDomainIntegration.Size = new System.Drawing.Size(48, 48);
            this.pbDomainIntegration.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbDomainIntegration.TabIndex = 1;
            this.pbDomainIntegration.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(205, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(162, 10);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            // 
            // ckbAllowedAuthSystemDomain
            // 
            this.ckbAllowedAuthSystemDomain.Location = new System.Drawing.Point(12, 275);
            this.ckbAllowedAuthSystemDomain.Name = "ckbAllowedAuthSystemDomain";
            this.ckbAllowedAuthSystemDomain.Size = new System.Drawing.Size(354, 32);
            this.ckbAllowedAuthSystemDomain.TabIndex = 41;
            this.ckbAllowedAuthSystemDomain.Text = "Utilizar domínio de sistema (tormeTro) para autenticação de usuários.";
            this.ckbAllowedAuthSystemDomain.UseVisualStyleBackColor = true;
            this.ckbAllowedAuthSystemDomain.CheckedChanged += new System.EventHandler(this.ckbAllowedAuthSystemDomain_CheckedChanged);
            // 
            // lblAllowedAuthSystemDomain
            // 
            this.lblAllowedAuthSystemDomain.Location = new System.Drawing.Point(32, 302);
            this.lblAllowedAuthSystemDomain.Name = "lblAllowedAuthSystemDomain";
            this.lblAllowedAuthSystemDomain.Size = new System.Drawing.Size(335, 53);
            this.lblAllowedAuthSystemDomain.TabIndex = 42;
            this.lblAllowedAuthSystemDomain.Text = "Usuários e senhas cadastrados internamente (sistema) na interface tormeTro Server" +
    ", permitindo assim clientes utilizarem estas credenciais para autenticação.";
            // 
            // lblDefaultDomains
            // 
            this.lblDefaultDomains.AutoSize = true;
            this.lblDefaultDomains.Location = new System.Drawing.Point(12, 362);
            this.lblDefaultDomains.Name = "lblDefaultDomains";
            this.lblDefaultDomains.Size = new System.Drawing.Size(86, 13);
            this.lblDefaultDomains.TabIndex = 43;
            this.lblDefaultDomains.Text = "Domínio padrão:";
            // 
            // cmbDefaultDomains
            // 
            this.cmbDefaultDomains.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDefaultDomains.FormattingEnabled = true;
            this.cmbDefaultDomains.Location = new System.Drawing.Point(15, 378);
            this.cmbDefaultDomains.Name = "cmbDefaultDomains";
            this.cmbDefaultDomains.Size = new System.Drawing.Size(352, 21);
            this.cmbDefaultDomains.TabIndex = 44;
            this.cmbDefaultDomains.SelectedIndexChanged += new System.EventHandler(this.cmbDefaultDomains_SelectedIndexChanged);
            // 
            // FormDomainIntegration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 460);
            this.Controls.Add(this.cmbDefaultDomains);
            this.Controls.Add(this.lblDefaultDomains);
            this.Controls.Add(this.lblAllowedAuthSystemDomain);
            this.Controls.Add(this.ckbAllowedAuthSystemDomain);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Printer);
            this.Controls.Add(this.btnProperties);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblListDomains);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblTile);
            this.Controls.Add(this.pbDomainIntegration);
            this.Controls.Add(this.lvDomains);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(labelResources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDomainIntegration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "tormeTro Host - Integração Domínios";
            this.Load += new System.EventHandler(this.FormDomainIntegration_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbDomainIntegration)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
        #endregion

        private System.Windows.Forms.ListView lvDomains;
        private System.Windows.Forms.ColumnHeader clDomainName;
        private System.Windows.Forms.ColumnHeader clIPAddress;
        private System.Windows.Forms.PictureBox pbDomainIntegration;
        private System.Windows.Forms.Label lblTile;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblListDomains;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnProperties;
        private System.Windows.Forms.GroupBox Printer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ColumnHeader clUser;
        private System.Windows.Forms.CheckBox ckbAllowedAuthSystemDomain;
        private System.Windows.Forms.Label lblAllowedAuthSystemDomain;
        private System.Windows.Forms.Label lblDefaultDomains;
        private System.Windows.Forms.ComboBox cmbDefaultDomains;
    }
}
