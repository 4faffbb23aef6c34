namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class FormAutomaticUpdater
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAutomaticUpdater));
            this.lblInfo1 = new System.Windows.Forms.Label();
            this.rbDisableLiveUpdate = new System.Windows.Forms.RadioButton();
            this.rbEnableLiveUpdate = new System.Windows.Forms.RadioButton();
            this.lblInfo2 = new System.Windows.Forms.Label();
            this.btnVerify = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.lblInfo3 = new System.Windows.Forms.Label();
            this.btnConnectionTest = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnConfigProxy = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo1
            // 
            this.lblInfo1.Location = new System.Drawing.Point(66, 12);
            this.lblInfo1.Name = "lblInfo1";
            this.lblInfo1.Size = new System.Drawing.Size(323, 48);
            this.lblInfo1.TabIndex = 1;
            this.lblInfo1.Text = "Mantenha habilitada a opção de atualização automática para que o tormeTro Host procure automaticamente por novas versões.";
            // 
            // rbDisableLiveUpdate
            // 
            this.rbDisableLiveUpdate.AutoSize = true;
            this.rbDisableLiveUpdate.Location = new System.Drawing.Point(12, 71);
            this.rbDisableLiveUpdate.Name = "rbDisableLiveUpdate";
            this.rbDisableLiveUpdate.Size = new System.Drawing.Size(294, 17);
            this.rbDisableLiveUpdate.TabIndex = 2;
            this.rbDisableLiveUpdate.TabStop = true;
            this.rbDisableLiveUpdate.Text = "Desabilitar atualizações automáticas (não recomendado).";
            this.rbDisableLiveUpdate.UseVisualStyleBackColor = true;
            this.rbDisableLiveUpdate.CheckedChanged += new System.EventHandler(this.rbEnableLiveUpdate_CheckedChanged);
            // 
            // rbEnableLiveUpdate
            // 
            this.rbEnableLiveUpdate.AutoSize = true;
            this.rbEnableLiveUpdate.Location = new System.Drawing.Point(12, 99);
            this.rbEnableLiveUpdate.Name = "rbEnableLiveUpdate";
            this.rbEnableLiveUpdate.Size = new System.Drawing.Size(323, 17);
            this.rbEnableLiveUpdate.TabIndex = 3;
            this.rbEnableLiveUpdate.TabStop = true;
            this.rbEnableLiveUpdate.Text = "Buscar por novas versões e atualizar o sistema (recomendado).";
            this.rbEnableLiveUpdate.UseVisualStyleBackColor = true;
            this.rbEnableLiveUpdate.CheckedChanged += new System.EventHandler(this.rbEnableLiveUpdate_CheckedChanged);
            // 
            // lblInfo2
            // 
            this.lblInfo2.Location = new System.Drawing.Point(12, 132);
            this.lblInfo2.Name = "lblInfo2";
            this.lblInfo2.Size = new System.Drawing.Size(371, 61);
            this.lblInfo2.TabIndex = 4;
            this.lblInfo2.Text = "O sistema busca uma vez ao dia e caso exista alguma atualização pendente, o produto efetuará o download do pacote de atualização executando-o em seguida.";
            // 
            // btnVerify
            // 
            this.btnVerify.Location = new System.Drawing.Point(243, 170);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(140, 23);
            this.btnVerify.TabIndex = 5;
            this.btnVerify.Text = "Verificar Agora";
            this.btnVerify.UseVisualStyleBackColor = true;
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(6, 289);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(377, 11);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(146, 309);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(227, 309);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(308, 309);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 9;
            this.btnApply.Text = "Aplicar";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // lblInfo3
            // 
            this.lblInfo3.Location = new System.Drawing.Point(17, 213);
            this.lblInfo3.Name = "lblInfo3";
            this.lblInfo3.Size = new System.Drawing.Size(377, 57);
            this.lblInfo3.TabIndex = 10;
            this.lblInfo3.Text = "Observação: Ao aplicar as configurações será realizado um teste de conexão com o servidor, caso o teste não tenha êxito, verifique sua conexão com a internet ou acesse as configurações de proxy.";
            // 
            // btnConnectionTest
            // 
            this.btnConnectionTest.Location = new System.Drawing.Point(106, 170);
            this.btnConnectionTest.Name = "btnConnectionTest";
            this.btnConnectionTest.Size = new System.Drawing.Size(127, 23);
            this.btnConnectionTest.TabIndex = 12;
            this.btnConnectionTest.Text = "Testar Conexão";
            this.btnConnectionTest.UseVisualStyleBackColor = true;
            this.btnConnectionTest.Click += new System.EventHandler(this.btnConnectionTest_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources._1372440859_Gnome_System_Software_Update_48;
            this.pictureBox2.Location = new System.Drawing.Point(12, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(48, 48);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            // 
            // btnConfigProxy
            // 
            this.btnConfigProxy.Location = new System.Drawing.Point(233, 264);
            this.btnConfigProxy.Name = "btnConfigProxy";
            this.btnConfigProxy.Size = new System.Drawing.Size(150, 23);
            this.btnConfigProxy.TabIndex = 14;
            this.btnConfigProxy.Text = "Configurações de Proxy";
            this.btnConfigProxy.UseVisualStyleBackColor = true;
            this.btnConfigProxy.Click += new System.EventHandler(this.btnConfigProxy_Click);
            // 
            // FormAutomaticUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(397, 344);
            this.Controls.Add(this.btnConfigProxy);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.btnConnectionTest);
            this.Controls.Add(this.lblInfo3);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.lblInfo2);
            this.Controls.Add(this.rbEnableLiveUpdate);
            this.Controls.Add(this.rbDisableLiveUpdate);
            this.Controls.Add(this.lblInfo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAutomaticUpdater";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "tormeTro Host - Live Update";
            this.Load += new System.EventHandler(this.FormAutomaticUpdater_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblInfo1;
        private System.Windows.Forms.RadioButton rbDisableLiveUpdate;
        private System.Windows.Forms.RadioButton rbEnableLiveUpdate;
        private System.Windows.Forms.Label lblInfo2;
        private System.Windows.Forms.Button btnVerify;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Label lblInfo3;
        private System.Windows.Forms.Button btnConnectionTest;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Button btnConfigProxy;
    }
}
