using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI
{
    partial class FormConfigIPRange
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
            this.lvRanges = new ListView();
            this.colInitialIP = new ColumnHeader();
            this.colFinalIP = new ColumnHeader();
            this.colMask = new ColumnHeader();
            this.lblInitialIP = new Label();
            this.txtInitialIP = new TextBox();
            this.lblFinalIP = new Label();
            this.txtFinalIP = new TextBox();
            this.lblMask = new Label();
            this.txtMask = new TextBox();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // lvRanges
            // 
            this.lvRanges.Columns.AddRange(new ColumnHeader[] { this.colInitialIP, this.colFinalIP, this.colMask });
            this.lvRanges.FullRowSelect = true;
            this.lvRanges.HideSelection = false;
            this.lvRanges.Location = new System.Drawing.Point(12, 12);
            this.lvRanges.Name = "lvRanges";
            this.lvRanges.Size = new System.Drawing.Size(340, 150);
            this.lvRanges.TabIndex = 0;
            this.lvRanges.View = View.Details;
            this.colInitialIP.Width = 110;
            this.colFinalIP.Width = 110;
            this.colMask.Width = 110;
            // 
            // labels and text boxes
            // 
            this.lblInitialIP.Location = new System.Drawing.Point(12, 172);
            this.lblInitialIP.Name = "lblInitialIP";
            this.lblInitialIP.Size = new System.Drawing.Size(100, 20);
            this.txtInitialIP.Location = new System.Drawing.Point(112, 170);
            this.txtInitialIP.Name = "txtInitialIP";
            this.txtInitialIP.Size = new System.Drawing.Size(120, 20);
            this.txtInitialIP.TabIndex = 1;
            this.lblFinalIP.Location = new System.Drawing.Point(12, 198);
            this.lblFinalIP.Name = "lblFinalIP";
            this.lblFinalIP.Size = new System.Drawing.Size(100, 20);
            this.txtFinalIP.Location = new System.Drawing.Point(112, 196);
            this.txtFinalIP.Name = "txtFinalIP";
            this.txtFinalIP.Size = new System.Drawing.Size(120, 20);
            this.txtFinalIP.TabIndex = 2;
            this.lblMask.Location = new System.Drawing.Point(12, 224);
            this.lblMask.Name = "lblMask";
            this.lblMask.Size = new System.Drawing.Size(100, 20);
            this.txtMask.Location = new System.Drawing.Point(112, 222);
            this.txtMask.Name = "txtMask";
            this.txtMask.Size = new System.Drawing.Size(120, 20);
            this.txtMask.TabIndex = 3;
            this.txtMask.Text = "255.255.255.0";
            // 
            // buttons
            // 
            this.btnAdd.Location = new System.Drawing.Point(277, 168);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnRemove.Location = new System.Drawing.Point(277, 194);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 5;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(277, 256);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            // 
            // FormConfigIPRange
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(365, 291);
            this.Controls.AddRange(new Control[] { this.lvRanges, this.lblInitialIP, this.txtInitialIP, this.lblFinalIP, this.txtFinalIP, this.lblMask, this.txtMask, this.btnAdd, this.btnRemove, this.btnOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfigIPRange";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ListView lvRanges;
        private ColumnHeader colInitialIP;
        private ColumnHeader colFinalIP;
        private ColumnHeader colMask;
        private Label lblInitialIP;
        private TextBox txtInitialIP;
        private Label lblFinalIP;
        private TextBox txtFinalIP;
        private Label lblMask;
        private TextBox txtMask;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnOK;
    }
}
