namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class FormConfigProxyServer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigProxyServer));
            this.lblPort = new System.Windows.Forms.Label();
            this.txtProxyPort = new System.Windows.Forms.TextBox();
            this.ckUseProxy = new System.Windows.Forms.CheckBox();
            this.ckUseProxyCredentials = new System.Windows.Forms.CheckBox();
            this.grpCredentials = new System.Windows.Forms.GroupBox();
            this.lblPassConfirm = new System.Windows.Forms.Label();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.txtConfirmPass = new System.Windows.Forms.TextBox();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lblPass = new System.Windows.Forms.Label();
            this.lblLogin = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.btnConnectionTestProxy = new System.Windows.Forms.Button();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtProxyAddress = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.lblInfoProxy = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.grpCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPort
            // 
            this.lblPort.Enabled = false;
            this.lblPort.Location = new System.Drawing.Point(314, 95);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(49, 13);
            this.lblPort.TabIndex = 42;
            this.lblPort.Text = "Porta:";
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.Enabled = false;
            this.txtProxyPort.Location = new System.Drawing.Point(317, 111);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new System.Drawing.Size(79, 20);
            this.txtProxyPort.TabIndex = 37;
            this.txtProxyPort.TextChanged += new System.EventHandler(this.EnableApplyChanges);
            // 
            // ckUseProxy
            // 
            this.ckUseProxy.AutoSize = true;
            this.ckUseProxy.Location = new System.Drawing.Point(12, 75);
            this.ckUseProxy.Name = "ckUseProxy";
            this.ckUseProxy.Size = new System.Drawing.Size(309, 17);
            this.ckUseProxy.TabIndex = 35;
            this.ckUseProxy.Text = "Utilizar proxy para comunicação com os servidores tormeTro.";
            this.ckUseProxy.UseVisualStyleBackColor = true;
            this.ckUseProxy.CheckedChanged += new System.EventHandler(this.ckUseProxy_CheckedChanged);
            // 
            // ckUseProxyCredentials
            // 
            this.ckUseProxyCredentials.AutoSize = true;
            this.ckUseProxyCredentials.Enabled = false;
            this.ckUseProxyCredentials.Location = new System.Drawing.Point(12, 150);
            this.ckUseProxyCredentials.Name = "ckUseProxyCredentials";
            this.ckUseProxyCredentials.Size = new System.Drawing.Size(195, 17);
            this.ckUseProxyCredentials.TabIndex = 38;
            this.ckUseProxyCredentials.Text = "Autenticação no proxy é necessária";
            this.ckUseProxyCredentials.UseVisualStyleBackColor = true;
            this.ckUseProxyCredentials.CheckedChanged += new System.EventHandler(this.ckUseProxyCredentials_CheckedChanged);
            // 
            // grpCredentials
            // 
            this.grpCredentials.Controls.Add(this.lblPassConfirm);
            this.grpCredentials.Controls.Add(this.txtDomain);
            this.grpCredentials.Controls.Add(this.txtConfirmPass);
            this.grpCredentials.Controls.Add(this.txtLogin);
            this.grpCredentials.Controls.Add(this.lblPass);
            this.grpCredentials.Controls.Add(this.lblLogin);
            this.grpCredentials.Controls.Add(this.txtPass);
            this.grpCredentials.Controls.Add(this.lblDomain);
            this.grpCredentials.Enabled = false;
            this.grpCredentials.Location = new System.Drawing.Point(29, 173);
            this.grpCredentials.Name = "grpCredentials";
            this.grpCredentials.Size = new System.Drawing.Size(367, 111);
            this.grpCredentials.TabIndex = 39;
            this.grpCredentials.TabStop = false;
            this.grpCredentials.Text = "Autenticação";
            // 
            // lblPassConfirm
            // 
            this.lblPassConfirm.Location = new System.Drawing.Point(185, 69);
            this.lblPassConfirm.Name = "lblPassConfirm";
            this.lblPassConfirm.Size = new System.Drawing.Size(133, 13);
            this.lblPassConfirm.TabIndex = 42;
            this.lblPassConfirm.Text = "Confimar senha:";
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(187, 40);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(174, 20);
            this.txtDomain.TabIndex = 13;
            this.txtDomain.TextChanged += new System.EventHandler(this.EnableApplyChanges);
            // 
            // txtConfirmPass
            // 
            this.txtConfirmPass.Location = new System.Drawing.Point(187, 85);
            this.txtConfirmPass.Name = "txtConfirmPass";
            this.txtConfirmPass.PasswordChar = '*';
            this.txtConfirmPass.Size = new System.Drawing.Size(174, 20);
            this.txtConfirmPass.TabIndex = 15;
            this.txtConfirmPass.TextChanged += new System.EventHandler(this.EnableApplyChanges);
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(6, 40);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(172, 20);
            this.txtLogin.TabIndex = 12;
            this.txtLogin.TextChanged += new System.EventHandler(this.EnableApplyChanges);
            // 
            // lblPass
            // 
            this.lblPass.Location = new System.Drawing.Point(6, 69);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(93, 13);
            this.lblPass.TabIndex = 40;
            this.lblPass.Text = "Senha";
            // 
            // lblLogin
            // 
            this.lblLogin.Location = new System.Drawing.Point(6, 24);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(93, 13);
            this.lblLogin.TabIndex = 36;
            this.lblLogin.Text = "Login:";
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(6, 85);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(172, 20);
            this.txtPass.TabIndex = 14;
            this.txtPass.TextChanged += new System.EventHandler(this.EnableApplyChanges);
            // 
            // lblDomain
            // 
            this.lblDomain.Location = new System.Drawing.Point(184, 24);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(110, 13);
            this.lblDomain.TabIndex = 38;
            this.lblDomain.Text = "Domínio (opcional):";
            // 
            // btnConnectionTestProxy
            // 
            this.btnConnectionTestProxy.Location = new System.Drawing.Point(246, 290);
            this.btnConnectionTestProxy.Name = "btnConnectionTestProxy";
            this.btnConnectionTestProxy.Size = new System.Drawing.Size(153, 23);
            this.btnConnectionTestProxy.TabIndex = 40;
            this.btnConnectionTestProxy.Text = "Testar conexão...";
            this.btnConnectionTestProxy.UseVisualStyleBackColor = true;
            this.btnConnectionTestProxy.Click += new System.EventHandler(this.btnConnectionTestProxy_Click);
            // 
            // lblAddress
            // 
            this.lblAddress.Enabled = false;
            this.lblAddress.Location = new System.Drawing.Point(32, 95);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(93, 13);
            this.lblAddress.TabIndex = 41;
            this.lblAddress.Text = "Endereço:";
            // 
            // txtProxyAddress
            // 
            this.txtProxyAddress.Enabled = false;
            this.txtProxyAddress.Location = new System.Drawing.Point(29, 111);
            this.txtProxyAddress.Name = "txtProxyAddress";
            this.txtProxyAddress.Size = new System.Drawing.Size(278, 20);
            this.txtProxyAddress.TabIndex = 36;
            this.txtProxyAddress.TextChanged += new System.EventHandler(this.EnableApplyChanges);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(5, 319);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(397, 10);
            this.groupBox1.TabIndex = 64;
            this.groupBox1.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(167, 338);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 61;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(246, 338);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 62;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(327, 338);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 63;
            this.btnApply.Text = "Aplicar";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // lblInfoProxy
            // 
            this.lblInfoProxy.Location = new System.Drawing.Point(66, 12);
            this.lblInfoProxy.Name = "lblInfoProxy";
            this.lblInfoProxy.Size = new System.Drawing.Size(336, 50);
            this.lblInfoProxy.TabIndex = 65;
            this.lblInfoProxy.Text = "Se necessário habilite a utilização de proxy pela aplicação para comunicação com o servidor tormeTro.";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.insert_hyperlink__1_;
            this.pictureBox2.Location = new System.Drawing.Point(12, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(48, 48);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 66;
            this.pictureBox2.TabStop = false;
            // 
            // FormConfigProxyServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(410, 371);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.lblInfoProxy);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.txtProxyPort);
            this.Controls.Add(this.ckUseProxy);
            this.Controls.Add(this.ckUseProxyCredentials);
            this.Controls.Add(this.grpCredentials);
            this.Controls.Add(this.btnConnectionTestProxy);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.txtProxyAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormConfigProxyServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "tormeTro Host - Proxy Settings";
            this.Load += new System.EventHandler(this.FormConfigProxyServer_Load);
            this.grpCredentials.ResumeLayout(false);
            this.grpCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtProxyPort;
        private System.Windows.Forms.CheckBox ckUseProxy;
        private System.Windows.Forms.CheckBox ckUseProxyCredentials;
        private System.Windows.Forms.GroupBox grpCredentials;
        private System.Windows.Forms.Label lblPassConfirm;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.TextBox txtConfirmPass;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label lblPass;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.Button btnConnectionTestProxy;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.TextBox txtProxyAddress;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblInfoProxy;
    }
}
