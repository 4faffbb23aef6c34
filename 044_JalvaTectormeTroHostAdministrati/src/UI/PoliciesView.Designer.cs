namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class PoliciesView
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PoliciesView));
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCLose = new System.Windows.Forms.Button();
            this.dgvPolicyList = new System.Windows.Forms.DataGridView();
            this.policyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.policyJobType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.policyBehavior = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.policyStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPolicyList)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(13, 33);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(367, 20);
            this.lblDescription.TabIndex = 94;
            this.lblDescription.Text = "Nesta tela e possível visualizar as politicas sincronizadas no tormeTro Host.";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(13, 14);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(138, 13);
            this.lblTitle.TabIndex = 93;
            this.lblTitle.Text = "Políticas sincronizadas";
            // 
            // btnCLose
            // 
            this.btnCLose.Location = new System.Drawing.Point(450, 325);
            this.btnCLose.Name = "btnCLose";
            this.btnCLose.Size = new System.Drawing.Size(75, 23);
            this.btnCLose.TabIndex = 95;
            this.btnCLose.Text = "Fechar";
            this.btnCLose.UseVisualStyleBackColor = true;
            this.btnCLose.Click += new System.EventHandler(this.btnCLose_Click);
            // 
            // dgvPolicyList
            // 
            this.dgvPolicyList.AllowUserToAddRows = false;
            this.dgvPolicyList.AllowUserToDeleteRows = false;
            this.dgvPolicyList.AllowUserToResizeRows = false;
            this.dgvPolicyList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPolicyList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.policyName,
            this.policyJobType,
            this.policyBehavior,
            this.policyStatus});
            this.dgvPolicyList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvPolicyList.Location = new System.Drawing.Point(12, 67);
            this.dgvPolicyList.Name = "dgvPolicyList";
            this.dgvPolicyList.ReadOnly = true;
            this.dgvPolicyList.RowHeadersVisible = false;
            this.dgvPolicyList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvPolicyList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPolicyList.Size = new System.Drawing.Size(513, 252);
            this.dgvPolicyList.StandardTab = true;
            this.dgvPolicyList.TabIndex = 96;
            // 
            // policyName
            // 
            this.policyName.HeaderText = "Name";
            this.policyName.Name = "policyName";
            this.policyName.ReadOnly = true;
            // 
            // policyJobType
            // 
            this.policyJobType.HeaderText = "JobType";
            this.policyJobType.Name = "policyJobType";
            this.policyJobType.ReadOnly = true;
            // 
            // policyBehavior
            // 
            this.policyBehavior.HeaderText = "Behavior";
            this.policyBehavior.Name = "policyBehavior";
            this.policyBehavior.ReadOnly = true;
            // 
            // policyStatus
            // 
            this.policyStatus.HeaderText = "Status";
            this.policyStatus.Name = "policyStatus";
            this.policyStatus.ReadOnly = true;
            // 
            // PoliciesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(537, 356);
            this.Controls.Add(this.dgvPolicyList);
            this.Controls.Add(this.btnCLose);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblTitle);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PoliciesView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PoliciesView";
            this.Load += new System.EventHandler(this.PoliciesView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPolicyList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnCLose;
        private System.Windows.Forms.DataGridView dgvPolicyList;
        private System.Windows.Forms.DataGridViewTextBoxColumn policyName;
        private System.Windows.Forms.DataGridViewTextBoxColumn policyJobType;
        private System.Windows.Forms.DataGridViewTextBoxColumn policyBehavior;
        private System.Windows.Forms.DataGridViewTextBoxColumn policyStatus;
    }
}
