/*
 * A small modal dialog that collects a manager's name and domain. If both fields are non-blank, it
 * appends "domain\name" to a ListBox owned by the caller and closes. If either field is blank, it
 * shows a warning and stays open. Cancel closes the dialog without changing the list.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter.UI
{
    using JalvaTec.Core.Globalization;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FrmInsertManager : Form
    {
        private IContainer components = null;
        /// <summary>
        /// ListBox belonging to the calling form; this dialog only adds to it.
        /// </summary>
        private ListBox _lstManagers;
        private Label lblMgrName;
        private Label lblMgrDomain;
        private TextBox txtMgrName;
        private TextBox txtMgrDomain;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        public FrmInsertManager(ListBox lstManagers)
        {
            // Initialized the current UI Culture settings Culture.
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            _lstManagers = lstManagers;
        }

        /// <summary>
        /// Load the application label texts based on the current resources and culture information settings.
        /// </summary>
        private void LoadResources()
        {
            // Called from the Load handler, so these localized texts override the designer
            // defaults.
            this.Text = ResourceHelper.GetString("ManagerADD");
            this.lblMgrName.Text = string.Concat(ResourceHelper.GetString("ManagerName"), ":");
            this.lblMgrDomain.Text = string.Concat(ResourceHelper.GetString("ManagerDomain"), ":");
            this.btnCancel.Text = ResourceHelper.GetString("Cancel");
            this.btnOK.Text = ResourceHelper.GetString("Add");
        }


        private void FrmInsertManager_Load(object sender, EventArgs e)
        {
            this.LoadResources();
        }


        /// <summary>
        /// Cancel - Close
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// OK - Write and Close
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Blankness is tested on trimmed text, but the untrimmed values are stored. Duplicate
            // entries are not checked for.
            if (this.txtMgrName.Text.Trim() != "" && this.txtMgrDomain.Text.Trim() != "")
            {
                string manager = this.txtMgrDomain.Text + "\\" + this.txtMgrName.Text;

                _lstManagers.Items.Add(manager);

                // To Close
                this.Close();
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("InvalitedValuesPleaseTypeFieldsCorrects"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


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
        /// The designer texts set here are replaced by the localized strings when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmInsertManager));
            this.lblMgrName = new System.Windows.Forms.Label();
            this.lblMgrDomain = new System.Windows.Forms.Label();
            this.txtMgrName = new System.Windows.Forms.TextBox();
            this.txtMgrDomain = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMgrName
            // 
            this.lblMgrName.AutoSize = true;
            this.lblMgrName.Location = new System.Drawing.Point(9, 16);
            this.lblMgrName.Name = "lblMgrName";
            this.lblMgrName.Size = new System.Drawing.Size(81, 13);
            this.lblMgrName.TabIndex = 0;
            this.lblMgrName.Text = "Manager name:";
            // 
            // lblMgrDomain
            // 
            this.lblMgrDomain.AutoSize = true;
            this.lblMgrDomain.Location = new System.Drawing.Point(9, 47);
            this.lblMgrDomain.Name = "lblMgrDomain";
            this.lblMgrDomain.Size = new System.Drawing.Size(89, 13);
            this.lblMgrDomain.TabIndex = 1;
            this.lblMgrDomain.Text = "Manager domain:";
            // 
            // txtMgrName
            // 
            this.txtMgrName.Location = new System.Drawing.Point(116, 14);
            this.txtMgrName.Name = "txtMgrName";
            this.txtMgrName.Size = new System.Drawing.Size(155, 20);
            this.txtMgrName.TabIndex = 2;
            // 
            // txtMgrDomain
            // 
            this.txtMgrDomain.Location = new System.Drawing.Point(116, 44);
            this.txtMgrDomain.Name = "txtMgrDomain";
            this.txtMgrDomain.Size = new System.Drawing.Size(155, 20);
            this.txtMgrDomain.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::JalvaTec.tormeTro.Host.Business.WizardsImporter.Properties.Resources.Symbol_Delete_2;
            this.btnCancel.Location = new System.Drawing.Point(196, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Image = global::JalvaTec.tormeTro.Host.Business.WizardsImporter.Properties.Resources.Symbol_Check_2;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.Location = new System.Drawing.Point(116, 76);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "Add";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FrmInsertManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 111);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtMgrDomain);
            this.Controls.Add(this.txtMgrName);
            this.Controls.Add(this.lblMgrDomain);
            this.Controls.Add(this.lblMgrName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmInsertManager";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add manager";
            this.Load += new System.EventHandler(this.FrmInsertManager_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }


}
