using JalvaTec.tormeTro.Host.Administration.Properties;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class SchedulingControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblImportSchedule = new System.Windows.Forms.Label();
            this.dgvScheduling = new System.Windows.Forms.DataGridView();
            this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImportType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Schedule = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastExecution = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NextExecution = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pbxRefreshAnimation = new System.Windows.Forms.PictureBox();
            this.pbxRefresh = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnRemove = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvScheduling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRefreshAnimation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRefresh)).BeginInit();
            this.SuspendLayout();
            // 
            // lblImportSchedule
            // 
            this.lblImportSchedule.AutoSize = true;
            this.lblImportSchedule.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblImportSchedule.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImportSchedule.Location = new System.Drawing.Point(51, 21);
            this.lblImportSchedule.Name = "lblImportSchedule";
            this.lblImportSchedule.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.lblImportSchedule.Size = new System.Drawing.Size(295, 50);
            this.lblImportSchedule.TabIndex = 33;
            this.lblImportSchedule.Text = "Agendamentos de Importação";
            // 
            // dgvScheduling
            // 
            this.dgvScheduling.AllowUserToAddRows = false;
            this.dgvScheduling.AllowUserToDeleteRows = false;
            this.dgvScheduling.AllowUserToResizeRows = false;
            this.dgvScheduling.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvScheduling.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvScheduling.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvScheduling.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Source,
            this.ImportType,
            this.Schedule,
            this.LastExecution,
            this.NextExecution});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvScheduling.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvScheduling.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvScheduling.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvScheduling.Location = new System.Drawing.Point(51, 71);
            this.dgvScheduling.MultiSelect = false;
            this.dgvScheduling.Name = "dgvScheduling";
            this.dgvScheduling.RowHeadersVisible = false;
            this.dgvScheduling.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvScheduling.ShowCellErrors = false;
            this.dgvScheduling.ShowEditingIcon = false;
            this.dgvScheduling.ShowRowErrors = false;
            this.dgvScheduling.Size = new System.Drawing.Size(776, 342);
            this.dgvScheduling.TabIndex = 34;
            this.dgvScheduling.SelectionChanged += new System.EventHandler(this.dgvScheduling_SelectionChanged);
            // 
            // Source
            // 
            this.Source.HeaderText = "Origem";
            this.Source.Name = "Source";
            // 
            // ImportType
            // 
            this.ImportType.HeaderText = "Tipo de Importação";
            this.ImportType.Name = "ImportType";
            // 
            // Schedule
            // 
            this.Schedule.HeaderText = "Agendamento";
            this.Schedule.Name = "Schedule";
            // 
            // LastExecution
            // 
            this.LastExecution.HeaderText = "Ultima Execução";
            this.LastExecution.Name = "LastExecution";
            // 
            // NextExecution
            // 
            this.NextExecution.HeaderText = "Próxima Execução";
            this.NextExecution.Name = "NextExecution";
            // 
            // pbxRefreshAnimation
            // 
            this.pbxRefreshAnimation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxRefreshAnimation.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbxRefreshAnimation.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Rolling_bk;
            this.pbxRefreshAnimation.Location = new System.Drawing.Point(789, 24);
            this.pbxRefreshAnimation.Name = "pbxRefreshAnimation";
            this.pbxRefreshAnimation.Size = new System.Drawing.Size(35, 35);
            this.pbxRefreshAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxRefreshAnimation.TabIndex = 40;
            this.pbxRefreshAnimation.TabStop = false;
            // 
            // pbxRefresh
            // 
            this.pbxRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxRefresh.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_refresh_black_36dp_2x;
            this.pbxRefresh.Location = new System.Drawing.Point(785, 20);
            this.pbxRefresh.Name = "pbxRefresh";
            this.pbxRefresh.Size = new System.Drawing.Size(42, 42);
            this.pbxRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxRefresh.TabIndex = 39;
            this.pbxRefresh.TabStop = false;
            this.pbxRefresh.Click += new System.EventHandler(this.pbxRefreshOverview_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(752, 419);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 41;
            this.btnRemove.Text = "Remover";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // SchedulingControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.pbxRefreshAnimation);
            this.Controls.Add(this.pbxRefresh);
            this.Controls.Add(this.dgvScheduling);
            this.Controls.Add(this.lblImportSchedule);
            this.Name = "SchedulingControl";
            this.Padding = new System.Windows.Forms.Padding(51, 21, 51, 50);
            this.Size = new System.Drawing.Size(878, 463);
            this.Load += new System.EventHandler(this.SchedulingControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvScheduling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRefreshAnimation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRefresh)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lblImportSchedule;
        private System.Windows.Forms.DataGridView dgvScheduling;
        private System.Windows.Forms.PictureBox pbxRefreshAnimation;
        private System.Windows.Forms.PictureBox pbxRefresh;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.DataGridViewTextBoxColumn Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn ImportType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Schedule;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastExecution;
        private System.Windows.Forms.DataGridViewTextBoxColumn NextExecution;
    }
}
