/*
 * Implements a modal dialog that collects a name, user name and password for an HTTP credential
 * and stores it. Add stays disabled until every text box holds text, because each box's
 * TextChanged runs ValidateFields. Clicking Add checks that the password matches its confirmation,
 * refuses a name that HttpCredential.GetHttpCredential already returns, then saves and closes with
 * DialogResult.OK. On Load, localized strings from ResourceHelper replace the designer texts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.PrintersImporter
{
    public class FormAddNewHttp : Form
    {
        private IContainer components;
        private Label lblUser;
        private TextBox txtHttpUser;
        private Label lblPassword;
        private TextBox txtHttpPass;
        private Label lblPasswordConfirmation;
        private TextBox txtConfirmPass;
        private GroupBox groupBox1;
        private Button btnAdd;
        private Button btnCancel;
        private Label label4;
        private PictureBox pictureBox1;
        private Label lblNameHttp;
        private TextBox txtHttpName;

        public FormAddNewHttp()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the button exists; no TextChanged has fired yet,
            // so Add must start disabled here.
            btnAdd.Enabled = false;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // String.Equals(string) is ordinal and case-sensitive, so "Abc" and "abc" fall to the
            // mismatch warning below.
            if (txtHttpPass.Text.Equals(txtConfirmPass.Text))
            {
                // A non-null result means the name is taken; the warning returns early and leaves
                // the dialog open for edits.
                var httpCred = HttpCredential.GetHttpCredential(txtHttpName.Text);

                if (httpCred != null)
                {
                    MessageBox.Show(JalvaTec.Core.Globalization.ResourceHelper.GetString("Credential_existing"),
                        JalvaTec.Core.Globalization.ResourceHelper.GetString("Warning"), MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);

                    return;
                }

                try
                {
                    var credregistry = new HttpCredential
                    {
                       Name        = txtHttpName.Text
                        , UserName = txtHttpUser.Text
                        , Password = txtHttpPass.Text
                    };
                    // Any exception from Save is caught below and its message is appended to the
                    // localized error text; the dialog then stays open.
                    credregistry.Save();

                    // Tells a caller using ShowDialog that a credential was stored; Cancel yields
                    // DialogResult.Cancel through the button's own setting.
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(JalvaTec.Core.Globalization.ResourceHelper.GetString("Erro_add_credential") + ex.Message,
                        JalvaTec.Core.Globalization.ResourceHelper.GetString("Error"), MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(JalvaTec.Core.Globalization.ResourceHelper.GetString("AuthBadPassword"), 
                    JalvaTec.Core.Globalization.ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ValidateFields()
        {
            var textBox = GetAllComponents<TextBox>(this);

            // A count of zero enables Add. With three boxes filled and one empty, the count is 1
            // and Add stays disabled. Spaces count as text.
            btnAdd.Enabled = (textBox.Count(x => x.Text == string.Empty) <= 0);
        }

        private void txtHttpName_TextChanged(object sender, EventArgs e)
        {
          ValidateFields();
        }

        private void FormAddNewHttp_Load(object sender, EventArgs e)
        {
            LoadResourcesHelper();
        }

        private void LoadResourcesHelper()
        {
            Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("AddNewHttp");
            btnCancel.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("Cancel");
            btnAdd.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("Add");
            lblNameHttp.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("HttpEntryName")+":";
            lblPassword.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("Pass") + ":";
            lblPasswordConfirmation.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("ConfirmPass");
            lblUser.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("User") + ":";
            label4.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("EnteAUserNameWeb");
            btnCancel.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("Cancel");
            btnAdd.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("Add");
        }

        private void lblPassword_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Recurses into each child first, then appends the direct children, and keeps only
        /// controls whose exact runtime type is T, so subclasses of T are excluded.
        /// </summary>
        private static IEnumerable<Control> GetAllComponents<T>(Control control)
        {
            var collection = control.Controls.Cast<Control>();

            // Materializes the children once so both the recursion and Concat reuse the same
            // array.
            var controls = collection as Control[] ?? collection.ToArray();

            return controls.SelectMany(GetAllComponents<T>).Concat(controls).Where(c => c.GetType() == typeof(T)).ToList();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires all four text boxes to one TextChanged handler. Setting DialogResult.Cancel on
        /// btnCancel lets it close the modal form without a click handler.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FormAddNewHttp));
            lblUser = new Label();
            txtHttpUser = new TextBox();
            lblPassword = new Label();
            txtHttpPass = new TextBox();
            lblPasswordConfirmation = new Label();
            txtConfirmPass = new TextBox();
            groupBox1 = new GroupBox();
            btnAdd = new Button();
            btnCancel = new Button();
            label4 = new Label();
            pictureBox1 = new PictureBox();
            lblNameHttp = new Label();
            txtHttpName = new TextBox();
            ((ISupportInitialize)pictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // lblUser
            // 
            lblUser.AutoSize = true;
            lblUser.Location = new Point(4, 119);
            lblUser.Name = "lblUser";
            lblUser.Size = new Size(32, 13);
            lblUser.TabIndex = 54;
            lblUser.Text = "User:";
            // 
            // txtHttpUser
            // 
            txtHttpUser.BackColor = SystemColors.ControlLightLight;
            txtHttpUser.Location = new Point(7, 135);
            txtHttpUser.Name = "txtHttpUser";
            txtHttpUser.Size = new Size(331, 20);
            txtHttpUser.TabIndex = 1;
            txtHttpUser.TextChanged += new EventHandler(txtHttpName_TextChanged);
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(4, 166);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(56, 13);
            lblPassword.TabIndex = 56;
            lblPassword.Text = "Password:";
            lblPassword.Click += new EventHandler(lblPassword_Click);
            // 
            // txtHttpPass
            // 
            txtHttpPass.BackColor = SystemColors.ControlLightLight;
            txtHttpPass.Location = new Point(7, 182);
            txtHttpPass.Name = "txtHttpPass";
            txtHttpPass.PasswordChar = '*';
            txtHttpPass.Size = new Size(331, 20);
            txtHttpPass.TabIndex = 2;
            txtHttpPass.TextChanged += new EventHandler(txtHttpName_TextChanged);
            // 
            // lblPasswordConfirmation
            // 
            lblPasswordConfirmation.AutoSize = true;
            lblPasswordConfirmation.Location = new Point(4, 212);
            lblPasswordConfirmation.Name = "lblPasswordConfirmation";
            lblPasswordConfirmation.Size = new Size(86, 13);
            lblPasswordConfirmation.TabIndex = 58;
            lblPasswordConfirmation.Text = "Confirmar senha:";
            // 
            // txtConfirmPass
            // 
            txtConfirmPass.BackColor = SystemColors.ControlLightLight;
            txtConfirmPass.Location = new Point(7, 228);
            txtConfirmPass.Name = "txtConfirmPass";
            txtConfirmPass.PasswordChar = '*';
            txtConfirmPass.Size = new Size(331, 20);
            txtConfirmPass.TabIndex = 3;
            txtConfirmPass.TextChanged += new EventHandler(txtHttpName_TextChanged);
            // 
            // groupBox1
            // 
            groupBox1.Location = new Point(7, 254);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(335, 10);
            groupBox1.TabIndex = 59;
            groupBox1.TabStop = false;
            // 
            // btnAdd
            // 
            btnAdd.Location = new Point(182, 270);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(75, 23);
            btnAdd.TabIndex = 4;
            btnAdd.Text = "Add";
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += new EventHandler(button4_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(263, 270);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Close";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.Location = new Point(62, 23);
            label4.Name = "label4";
            label4.Size = new Size(280, 26);
            label4.TabIndex = 62;
            label4.Text = "Entre com o nome de usuário e senha nescessários para  \r\na autenticação na página WEB do equipamento.";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(7, 12);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(48, 48);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 63;
            pictureBox1.TabStop = false;
            // 
            // lblNameHttp
            // 
            lblNameHttp.AutoSize = true;
            lblNameHttp.Location = new Point(4, 76);
            lblNameHttp.Name = "lblNameHttp";
            lblNameHttp.Size = new Size(71, 13);
            lblNameHttp.TabIndex = 65;
            lblNameHttp.Text = "Identificação:";
            // 
            // txtHttpName
            // 
            txtHttpName.BackColor = SystemColors.ControlLightLight;
            txtHttpName.Location = new Point(7, 92);
            txtHttpName.Name = "txtHttpName";
            txtHttpName.Size = new Size(331, 20);
            txtHttpName.TabIndex = 0;
            txtHttpName.TextChanged += new EventHandler(txtHttpName_TextChanged);
            // 
            // FormAddNewHttp
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(350, 302);
            this.Controls.Add(lblNameHttp);
            this.Controls.Add(txtHttpName);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(label4);
            this.Controls.Add(btnAdd);
            this.Controls.Add(btnCancel);
            this.Controls.Add(groupBox1);
            this.Controls.Add(lblPasswordConfirmation);
            this.Controls.Add(txtConfirmPass);
            this.Controls.Add(lblPassword);
            this.Controls.Add(txtHttpPass);
            this.Controls.Add(lblUser);
            this.Controls.Add(txtHttpUser);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "FormAddNewHttp";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "tormeTro Host - ";
            this.Load += new EventHandler(FormAddNewHttp_Load);
            ((ISupportInitialize)pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
