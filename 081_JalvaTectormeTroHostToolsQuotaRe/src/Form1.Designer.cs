namespace JalvaTec.tormeTro.Host.Tools.QuotaRefresh
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JalvaTec.tormeTro.Host.Tools.QuotaRefresh.Form1));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAttBalances = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtUserLogon = new System.Windows.Forms.TextBox();
            this.txtUserDomain = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtAdminDomain = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAdminPass = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtAdminLogon = new System.Windows.Forms.TextBox();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(238, 302);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAttBalances
            // 
            this.btnAttBalances.Enabled = false;
            this.btnAttBalances.Location = new System.Drawing.Point(137, 302);
            this.btnAttBalances.Name = "btnAttBalances";
            this.btnAttBalances.Size = new System.Drawing.Size(95, 23);
            this.btnAttBalances.TabIndex = 10;
            this.btnAttBalances.Text = "Atualizar cotas";
            this.btnAttBalances.UseVisualStyleBackColor = true;
            this.btnAttBalances.Click += new System.EventHandler(this.btnAttBalances_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtUserLogon);
            this.groupBox3.Controls.Add(this.txtUserDomain);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(12, 175);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(301, 115);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Usuário";
            // 
            // txtUserLogon
            // 
            this.txtUserLogon.Location = new System.Drawing.Point(10, 86);
            this.txtUserLogon.Name = "txtUserLogon";
            this.txtUserLogon.Size = new System.Drawing.Size(285, 20);
            this.txtUserLogon.TabIndex = 5;
            this.txtUserLogon.TextChanged += new System.EventHandler(this.txtAdminDomain_TextChanged);
            // 
            // txtUserDomain
            // 
            this.txtUserDomain.Location = new System.Drawing.Point(10, 40);
            this.txtUserDomain.Name = "txtUserDomain";
            this.txtUserDomain.Size = new System.Drawing.Size(285, 20);
            this.txtUserDomain.TabIndex = 4;
            this.txtUserDomain.TextChanged += new System.EventHandler(this.txtAdminDomain_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Logon:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Domínio:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtAdminDomain);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.txtAdminPass);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txtAdminLogon);
            this.groupBox2.Location = new System.Drawing.Point(12, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(301, 156);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Administrador";
            // 
            // txtAdminDomain
            // 
            this.txtAdminDomain.Location = new System.Drawing.Point(10, 38);
            this.txtAdminDomain.Name = "txtAdminDomain";
            this.txtAdminDomain.Size = new System.Drawing.Size(285, 20);
            this.txtAdminDomain.TabIndex = 1;
            this.txtAdminDomain.Text = "tormetro";
            this.txtAdminDomain.TextChanged += new System.EventHandler(this.txtAdminDomain_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Domínio:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 109);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Senha:";
            // 
            // txtAdminPass
            // 
            this.txtAdminPass.Location = new System.Drawing.Point(10, 127);
            this.txtAdminPass.Name = "txtAdminPass";
            this.txtAdminPass.PasswordChar = '*';
            this.txtAdminPass.Size = new System.Drawing.Size(285, 20);
            this.txtAdminPass.TabIndex = 3;
            this.txtAdminPass.TextChanged += new System.EventHandler(this.txtAdminDomain_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Logon:";
            // 
            // txtAdminLogon
            // 
            this.txtAdminLogon.Location = new System.Drawing.Point(10, 83);
            this.txtAdminLogon.Name = "txtAdminLogon";
            this.txtAdminLogon.Size = new System.Drawing.Size(285, 20);
            this.txtAdminLogon.TabIndex = 2;
            this.txtAdminLogon.Text = "admin";
            this.txtAdminLogon.TextChanged += new System.EventHandler(this.txtAdminDomain_TextChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 337);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAttBalances);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "tormeTro Host Quota Refresh";
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAttBalances;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtUserLogon;
        private System.Windows.Forms.TextBox txtUserDomain;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtAdminDomain;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAdminPass;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAdminLogon;
    }
}
