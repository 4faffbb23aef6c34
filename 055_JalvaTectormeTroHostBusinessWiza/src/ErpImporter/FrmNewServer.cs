/*
 * Shows a dialog for editing one ERP server entry held as a comma-separated "name,ip,mask" string.
 * On load the string is split into three text boxes. Leaving the IP box fills in a default mask
 * when none is set. Update validates the name and IP, asks for confirmation, rebuilds the string
 * and closes. The caller reads ERPServerAttributes and IsUpdate after the form closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;


namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
	public class FrmNewServer : Form
    {
        /// <summary>
        /// Holds the "name,ip,mask" text: the value passed in at construction, then the rebuilt
        /// value once Update passes validation.
        /// </summary>
        private string _erpServerAttributes;
        /// <summary>
        /// Becomes true only when the user answers Yes to the confirmation; Cancel and a No answer
        /// both leave it false.
        /// </summary>
        private bool _isUpdate;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblERPServerData;
        private System.Windows.Forms.Label lblERPServerName;
        private System.Windows.Forms.Label lblERPServerIP;
        private System.Windows.Forms.Label lblERPServerMask;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtERPServerName;
        private System.Windows.Forms.TextBox txtERPServerIP;
        private System.Windows.Forms.TextBox txtERPServerMask;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnUpdate;

        public FrmNewServer(string erpServerAttributes)
        {
            InitializeComponent();
            _erpServerAttributes = erpServerAttributes;
            _isUpdate = false;
        }

        public string ERPServerAttributes
        {
            get { return _erpServerAttributes; }
        }

        public bool IsUpdate
        {
            get { return _isUpdate; }
        }

        /// <summary>
        /// Labels are localized before the fields are filled, so the form is complete the first
        /// time it is shown.
        /// </summary>
        private void FrmNewServer_Load(object sender, EventArgs e)
        {
            LoadResourcesHelper();
            LoadERPServerData();
        }

        private void LoadResourcesHelper()
        {
            this.Text = ResourceHelper.GetString("ERPDataImportWizard");
            lblERPServerData.Text = ResourceHelper.GetString("DataServerERP");
            lblERPServerName.Text = ResourceHelper.GetString("Name");
            lblERPServerIP.Text = ResourceHelper.GetString("IP");
            lblERPServerMask.Text = ResourceHelper.GetString("Mask");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
            btnUpdate.Text = ResourceHelper.GetString("Update");
        }

        private void LoadERPServerData()
        {
            // Expects at least three comma-separated fields; fewer makes the indexing below throw
            // IndexOutOfRangeException, and any fields past the third are ignored.
            string[] fileds = _erpServerAttributes.Split(new char[] {','});
            txtERPServerName.Text = fileds[0];
            txtERPServerIP.Text = fileds[1];
            txtERPServerMask.Text = fileds[2];
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private bool VerifyAddress(string address)
        {
            string[] octs = address.Split(new char[] { '.' });

            if (octs.Length == 4)
            {
                //verifica se os elementos do endereco são numeros
                for (int i = 0; i < 4; i++)
                {
                    try
                    {
                        // The parse is used only as a format check; an empty part throws
                        // FormatException and a part too large for Int32 throws OverflowException.
                        Convert.ToInt32(octs[i]);
                    }
                    catch (FormatException)
                    {
                        return false;
                    }
                    catch (OverflowException)
                    {
                        return false;
                    }
                }

                //Verifica se elementos estão no referem-se a um IP válido
                for (int i = 0; i < 4; i++)
                    if (Convert.ToInt32(octs[i]) < 0 || Convert.ToInt32(octs[i]) > 255)
                        return false;

                return true;
            }
            else
                return false;
        }

        private void txtERPServerIP_Leave(object sender, EventArgs e)
        {
            // Runs only for a valid IP and an empty mask, so a mask the user typed is never
            // overwritten.
            if (VerifyAddress(txtERPServerIP.Text) && txtERPServerMask.Text == "")
            {                
                // VerifyAddress has already limited this part to 0–255, so the conversion to byte
                // fits.
                byte ipFirstElement = Convert.ToByte(txtERPServerIP.Text.Split(new char[] { '.' })[0]);
              
                if (ipFirstElement <= 127)
                    txtERPServerMask.Text = "255.0.0.0";
                else if (ipFirstElement <= 191)
                    txtERPServerMask.Text = "255.255.0.0";
                else if (ipFirstElement <= 223)
                    txtERPServerMask.Text = "255.255.255.0";
                else
                    txtERPServerMask.Text = "255.255.255.255";
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            UpdateERPServerData();
        }

        private void UpdateERPServerData()
        {
            if (ValidateInterface())
            {
                // This answer sets only IsUpdate; the attribute string below is rebuilt and the
                // form closes whether the user picks Yes or No.
                if (MessageBox.Show(ResourceHelper.GetString("UpdateDataServer"), "ERP Importer Wizard",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _isUpdate = true;
                }

                // Joins the fields with commas, so a name that contains a comma would shift the
                // fields when the string is split again on load.
                _erpServerAttributes = txtERPServerName.Text + "," + txtERPServerIP.Text + "," + txtERPServerMask.Text;
                this.Close();
            }
        }

        /// <summary>
        /// Checks that the name is not blank and that the IP passes VerifyAddress; the mask is not
        /// checked. On the first failure it shows a message, moves focus to that box and returns
        /// false.
        /// </summary>
        private bool ValidateInterface()
        {
            if (txtERPServerName.Text.Trim() == "")
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseNameServer"), "ERPImporter", MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                txtERPServerName.Focus();
                return false;
            }

            if (!VerifyAddress(txtERPServerIP.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseAddressIP"), "ERPImporter", MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                txtERPServerIP.Focus();
                return false;
            }
            
            return true;
        }
        
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Code generated by the Windows Forms Designer

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNewServer));
            this.lblERPServerData = new System.Windows.Forms.Label();
            this.lblERPServerName = new System.Windows.Forms.Label();
            this.lblERPServerIP = new System.Windows.Forms.Label();
            this.lblERPServerMask = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtERPServerName = new System.Windows.Forms.TextBox();
            this.txtERPServerIP = new System.Windows.Forms.TextBox();
            this.txtERPServerMask = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblERPServerData
            // 
            this.lblERPServerData.AutoSize = true;
            this.lblERPServerData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblERPServerData.Location = new System.Drawing.Point(13, 13);
            this.lblERPServerData.Name = "lblERPServerData";
            this.lblERPServerData.Size = new System.Drawing.Size(104, 13);
            this.lblERPServerData.TabIndex = 0;
            this.lblERPServerData.Text = "ERP Server Data";
            // 
            // lblERPServerName
            // 
            this.lblERPServerName.AutoSize = true;
            this.lblERPServerName.Location = new System.Drawing.Point(9, 48);
            this.lblERPServerName.Name = "lblERPServerName";
            this.lblERPServerName.Size = new System.Drawing.Size(38, 13);
            this.lblERPServerName.TabIndex = 2;
            this.lblERPServerName.Text = "Name:";
            // 
            // lblERPServerIP
            // 
            this.lblERPServerIP.AutoSize = true;
            this.lblERPServerIP.Location = new System.Drawing.Point(9, 84);
            this.lblERPServerIP.Name = "lblERPServerIP";
            this.lblERPServerIP.Size = new System.Drawing.Size(20, 13);
            this.lblERPServerIP.TabIndex = 4;
            this.lblERPServerIP.Text = "IP:";
            // 
            // lblERPServerMask
            // 
            this.lblERPServerMask.AutoSize = true;
            this.lblERPServerMask.Location = new System.Drawing.Point(9, 119);
            this.lblERPServerMask.Name = "lblERPServerMask";
            this.lblERPServerMask.Size = new System.Drawing.Size(36, 13);
            this.lblERPServerMask.TabIndex = 6;
            this.lblERPServerMask.Text = "Mask:";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(12, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(204, 9);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(12, 148);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(204, 9);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            // 
            // txtERPServerName
            // 
            this.txtERPServerName.Location = new System.Drawing.Point(65, 45);
            this.txtERPServerName.Name = "txtERPServerName";
            this.txtERPServerName.Size = new System.Drawing.Size(151, 20);
            this.txtERPServerName.TabIndex = 3;
            // 
            // txtERPServerIP
            // 
            this.txtERPServerIP.Location = new System.Drawing.Point(65, 81);
            this.txtERPServerIP.Name = "txtERPServerIP";
            this.txtERPServerIP.Size = new System.Drawing.Size(103, 20);
            this.txtERPServerIP.TabIndex = 5;
            this.txtERPServerIP.Leave += new System.EventHandler(this.txtERPServerIP_Leave);
            // 
            // txtERPServerMask
            // 
            this.txtERPServerMask.Location = new System.Drawing.Point(65, 116);
            this.txtERPServerMask.Name = "txtERPServerMask";
            this.txtERPServerMask.Size = new System.Drawing.Size(100, 20);
            this.txtERPServerMask.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(12, 163);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 27);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(116, 163);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(100, 27);
            this.btnUpdate.TabIndex = 10;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // FrmNewServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(226, 197);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtERPServerMask);
            this.Controls.Add(this.txtERPServerIP);
            this.Controls.Add(this.txtERPServerName);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblERPServerMask);
            this.Controls.Add(this.lblERPServerIP);
            this.Controls.Add(this.lblERPServerName);
            this.Controls.Add(this.lblERPServerData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(232, 221);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(232, 221);
            this.Name = "FrmNewServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "  ERP Importer";
            this.Load += new System.EventHandler(this.FrmNewServer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
