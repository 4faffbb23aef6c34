using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI
{
    partial class FormConfigBroadcast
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
            this.lvBroadcasts = new ListView();
            this.colAddress = new ColumnHeader();
            this.colMask = new ColumnHeader();
            this.lblAddress = new Label();
            this.txtAddress = new TextBox();
            this.lblMask = new Label();
            this.txtMask = new TextBox();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lvBroadcasts
            // 
            this.lvBroadcasts.Columns.AddRange(new ColumnHeader[] { this.colAddress, this.colMask });
            this.lvBroadcasts.FullRowSelect = true;
            this.lvBroadcasts.HideSelection = false;
            this.lvBroadcasts.Location = new System.Drawing.Point(12, 12);
            this.lvBroadcasts.Name = "lvBroadcasts";
            this.lvBroadcasts.Size = new System.Drawing.Size(300, 150);
            this.lvBroadcasts.TabIndex = 0;
            this.lvBroadcasts.View = View.Details;
            this.colAddress.Width = 150;
            this.colMask.Width = 140;
            // 
            // lblAddress, txtAddress, lblMask, txtMask
            // 
            this.lblAddress.Location = new System.Drawing.Point(12, 172);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(100, 20);
            this.txtAddress.Location = new System.Drawing.Point(112, 170);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(120, 20);
            this.txtAddress.TabIndex = 1;
            this.lblMask.Location = new System.Drawing.Point(12, 198);
            this.lblMask.Name = "lblMask";
            this.lblMask.Size = new System.Drawing.Size(100, 20);
            this.txtMask.Location = new System.Drawing.Point(112, 196);
            this.txtMask.Name = "txtMask";
            this.txtMask.Size = new System.Drawing.Size(120, 20);
            this.txtMask.TabIndex = 2;
            // 
            // btnAdd, btnRemove
            // 
            this.btnAdd.Location = new System.Drawing.Point(238, 168);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnRemove.Location = new System.Drawing.Point(238, 194);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnOK, btnCancel
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(157, 232);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(238, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            // 
            // FormConfigBroadcast
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(325, 267);
            this.Controls.AddRange(new Control[] { this.lvBroadcasts, this.lblAddress, this.txtAddress, this.lblMask, this.txtMask, this.btnAdd, this.btnRemove, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfigBroadcast";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ListView lvBroadcasts;
        private ColumnHeader colAddress;
        private ColumnHeader colMask;
        private Label lblAddress;
        private TextBox txtAddress;
        private Label lblMask;
        private TextBox txtMask;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnOK;
        private Button btnCancel;
    }
}
