/*
 * Dialog for choosing the tool's UI culture from en-US, es-ES or pt-BR. The constructor builds the
 * controls, preselects the passed culture and swaps the designer texts for ResourceHelper strings.
 * Ok and Apply share one click handler. If the choice differs from the starting culture and the
 * user confirms, the culture name is written to Settings.config in the working directory and the
 * application restarts. A failed write is reported in an error box.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;

namespace tormeTro.Host.Tools.TroubleshootTool.UI
{
    public class FormConfigurations : Form 
    {
        #region Fields
        private string _currentCulture;
        private IContainer components;
        private Label lblInfoConfigLanguage;
        private ComboBox cmbLanguage;
        private Label lblChoseLanguage;
        private PictureBox pictureBox2;
        private Button btnOk;
        private Button btnCancel;
        private Button btnApply;
        #endregion Fields

        #region Constructors
        public FormConfigurations(string currentCulture)
        {
            InitializeComponent();
            _currentCulture = currentCulture;
            // A culture that isn't in the list leaves the combo box unselected, so the click
            // handler does nothing until the user picks one.
            cmbLanguage.SelectedItem = _currentCulture;
            LoadResourceHelper();
        }
        #endregion Constructors
        #region Methods
        private void btnApply_Click(object sender, EventArgs e)
        {
            // An unchanged culture skips the prompt, so Ok only closes the dialog through its
            // DialogResult.
            if (cmbLanguage.SelectedItem != null && _currentCulture != cmbLanguage.SelectedItem.ToString())
            {
                try
                {
                    if (MessageBox.Show(ResourceHelper.GetString("TheChangedLanguage"),
                              ResourceHelper.GetString("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        File.WriteAllText("Settings.config", cmbLanguage.SelectedItem.ToString());
                        // A restart is needed because the texts are localized only once, at
                        // construction.
                        Application.Restart();
                    } 
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ResourceHelper.GetString("FailedToSalvelanguage") + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void LoadResourceHelper()
        {
            Text = ResourceHelper.GetString("lblConfiguration");
            lblInfoConfigLanguage.Text = ResourceHelper.GetString("ConfigLanguageTormeTro") + @" Troubleshooting Tool";
            lblChoseLanguage.Text = ResourceHelper.GetString("SelectedLanguage");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
            btnApply.Text = ResourceHelper.GetString("Apply");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormConfigurations));
            lblInfoConfigLanguage = new Label();
            cmbLanguage = new ComboBox();
            lblChoseLanguage = new Label();
            pictureBox2 = new PictureBox();
            btnOk = new Button();
            btnCancel = new Button();
            btnApply = new Button();
            ((ISupportInitialize)pictureBox2).BeginInit();
            SuspendLayout();
            // 
            // lblInfoConfigLanguage
            // 
            lblInfoConfigLanguage.Location = new System.Drawing.Point(59, 27);
            lblInfoConfigLanguage.Name = "lblInfoConfigLanguage";
            lblInfoConfigLanguage.Size = new System.Drawing.Size(253, 32);
            lblInfoConfigLanguage.TabIndex = 12;
            lblInfoConfigLanguage.Text = "Configuração do idioma utilizado pela ferramenta de troubleshooting";
            // 
            // cmbLanguage
            // 
            cmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbLanguage.FormattingEnabled = true;
            cmbLanguage.Items.AddRange(new object[] { "en-US", "es-ES", "pt-BR" });
            cmbLanguage.Location = new System.Drawing.Point(25, 87);
            cmbLanguage.Name = "cmbLanguage";
            cmbLanguage.Size = new System.Drawing.Size(287, 21);
            cmbLanguage.TabIndex = 11;
            // 
            // lblChoseLanguage
            // 
            lblChoseLanguage.AutoSize = true;
            lblChoseLanguage.Location = new System.Drawing.Point(22, 71);
            lblChoseLanguage.Name = "lblChoseLanguage";
            lblChoseLanguage.Size = new System.Drawing.Size(101, 13);
            lblChoseLanguage.TabIndex = 10;
            lblChoseLanguage.Text = "Idioma selecionado:";
            // 
            // pictureBox2
            // 
            pictureBox2.Image = (System.Drawing.Image)resources.GetObject("pictureBox2.Image");
            pictureBox2.InitialImage = (System.Drawing.Image)resources.GetObject("pictureBox2.InitialImage");
            pictureBox2.Location = new System.Drawing.Point(14, 27);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(32, 32);
            pictureBox2.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox2.TabIndex = 9;
            pictureBox2.TabStop = false;
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new System.Drawing.Point(80, 140);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 22;
            btnOk.Text = "Ok";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnApply_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(159, 140);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 21;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            btnApply.Location = new System.Drawing.Point(237, 140);
            btnApply.Name = "btnApply";
            btnApply.Size = new System.Drawing.Size(75, 23);
            btnApply.TabIndex = 20;
            btnApply.Text = "Aplicar";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += new EventHandler(btnApply_Click);
            // 
            // FormConfigurations
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(337, 184);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Controls.Add(btnApply);
            Controls.Add(lblInfoConfigLanguage);
            Controls.Add(cmbLanguage);
            Controls.Add(lblChoseLanguage);
            Controls.Add(pictureBox2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormConfigurations";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Configurações";
            ((ISupportInitialize)pictureBox2).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion Methods
    }
}
