using System;

namespace JalvaTec.Core.Components.UI.ActionControl
{
    partial class ActionControl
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbHeaderWarning = new System.Windows.Forms.Label();
            this.lbHeaderError = new System.Windows.Forms.Label();
            this.lbTotalWarnings = new System.Windows.Forms.Label();
            this.lbTotalErrors = new System.Windows.Forms.Label();
            this.lbHeaderSuccess = new System.Windows.Forms.Label();
            this.lbHeaderTotal = new System.Windows.Forms.Label();
            this.lbTotalSuccesses = new System.Windows.Forms.Label();
            this.lbTotalActions = new System.Windows.Forms.Label();
            this.lbHeaderStatus = new System.Windows.Forms.Label();
            this.imgHeader = new System.Windows.Forms.PictureBox();
            this.GridActions = new System.Windows.Forms.DataGridView();
            this.cImg = new System.Windows.Forms.DataGridViewImageColumn();
            this.cAction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cMessage = new System.Windows.Forms.DataGridViewLinkColumn();
            this.cActionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cImgIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actionNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actionMessageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actionStatusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actionImgIndexDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dsActions = new System.Data.DataSet();
            this.tActions = new System.Data.DataTable();
            this.dbActionName = new System.Data.DataColumn();
            this.dbAction = new System.Data.DataColumn();
            this.dbActionMessage = new System.Data.DataColumn();
            this.dbActionStatus = new System.Data.DataColumn();
            this.dbActionImgIndex = new System.Data.DataColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imgSuccess = new System.Windows.Forms.PictureBox();
            this.imgWarning = new System.Windows.Forms.PictureBox();
            this.imgError = new System.Windows.Forms.PictureBox();
            this.lbDetails = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnSaveLogToFile = new System.Windows.Forms.Button();
            this.imgCanceled = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgCanceled)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.lbHeaderWarning);
            this.panel1.Controls.Add(this.lbHeaderError);
            this.panel1.Controls.Add(this.lbTotalWarnings);
            this.panel1.Controls.Add(this.lbTotalErrors);
            this.panel1.Controls.Add(this.lbHeaderSuccess);
            this.panel1.Controls.Add(this.lbHeaderTotal);
            this.panel1.Controls.Add(this.lbTotalSuccesses);
            this.panel1.Controls.Add(this.lbTotalActions);
            this.panel1.Controls.Add(this.lbHeaderStatus);
            this.panel1.Controls.Add(this.imgHeader);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(459, 55);
            this.panel1.TabIndex = 0;
            // 
            // lbHeaderWarning
            // 
            this.lbHeaderWarning.AutoSize = true;
            this.lbHeaderWarning.Location = new System.Drawing.Point(330, 29);
            this.lbHeaderWarning.Name = "lbHeaderWarning";
            this.lbHeaderWarning.Size = new System.Drawing.Size(47, 13);
            this.lbHeaderWarning.TabIndex = 9;
            this.lbHeaderWarning.Text = "Warning";
            // 
            // lbHeaderError
            // 
            this.lbHeaderError.AutoSize = true;
            this.lbHeaderError.Location = new System.Drawing.Point(330, 11);
            this.lbHeaderError.Name = "lbHeaderError";
            this.lbHeaderError.Size = new System.Drawing.Size(29, 13);
            this.lbHeaderError.TabIndex = 8;
            this.lbHeaderError.Text = "Error";
            // 
            // lbTotalWarnings
            // 
            this.lbTotalWarnings.Location = new System.Drawing.Point(294, 29);
            this.lbTotalWarnings.Name = "lbTotalWarnings";
            this.lbTotalWarnings.Size = new System.Drawing.Size(35, 13);
            this.lbTotalWarnings.TabIndex = 7;
            this.lbTotalWarnings.Text = "00";
            this.lbTotalWarnings.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbTotalErrors
            // 
            this.lbTotalErrors.Location = new System.Drawing.Point(294, 11);
            this.lbTotalErrors.Name = "lbTotalErrors";
            this.lbTotalErrors.Size = new System.Drawing.Size(35, 13);
            this.lbTotalErrors.TabIndex = 6;
            this.lbTotalErrors.Text = "00";
            this.lbTotalErrors.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbHeaderSuccess
            // 
            this.lbHeaderSuccess.AutoSize = true;
            this.lbHeaderSuccess.Location = new System.Drawing.Point(217, 29);
            this.lbHeaderSuccess.Name = "lbHeaderSuccess";
            this.lbHeaderSuccess.Size = new System.Drawing.Size(48, 13);
            this.lbHeaderSuccess.TabIndex = 5;
            this.lbHeaderSuccess.Text = "Success";
            // 
            // lbHeaderTotal
            // 
            this.lbHeaderTotal.AutoSize = true;
            this.lbHeaderTotal.Location = new System.Drawing.Point(217, 11);
            this.lbHeaderTotal.Name = "lbHeaderTotal";
            this.lbHeaderTotal.Size = new System.Drawing.Size(31, 13);
            this.lbHeaderTotal.TabIndex = 4;
            this.lbHeaderTotal.Text = "Total";
            // 
            // lbTotalSuccesses
            // 
            this.lbTotalSuccesses.Location = new System.Drawing.Point(181, 29);
            this.lbTotalSuccesses.Name = "lbTotalSuccesses";
            this.lbTotalSuccesses.Size = new System.Drawing.Size(35, 13);
            this.lbTotalSuccesses.TabIndex = 3;
            this.lbTotalSuccesses.Text = "00";
            this.lbTotalSuccesses.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbTotalActions
            // 
            this.lbTotalActions.Location = new System.Drawing.Point(181, 11);
            this.lbTotalActions.Name = "lbTotalActions";
            this.lbTotalActions.Size = new System.Drawing.Size(35, 13);
            this.lbTotalActions.TabIndex = 2;
            this.lbTotalActions.Text = "00";
            this.lbTotalActions.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbHeaderStatus
            // 
            this.lbHeaderStatus.AutoSize = true;
            this.lbHeaderStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHeaderStatus.Location = new System.Drawing.Point(51, 23);
            this.lbHeaderStatus.Name = "lbHeaderStatus";
            this.lbHeaderStatus.Size = new System.Drawing.Size(43, 13);
            this.lbHeaderStatus.TabIndex = 1;
            this.lbHeaderStatus.Text = "Status";
            // 
            // imgHeader
            // 
            this.imgHeader.Image = global::JalvaTec.Core.Components.UI.ActionControl.Properties.Resources.ajax_loader;
            this.imgHeader.Location = new System.Drawing.Point(9, 8);
            this.imgHeader.Name = "imgHeader";
            this.imgHeader.Size = new System.Drawing.Size(36, 36);
            this.imgHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgHeader.TabIndex = 0;
            this.imgHeader.TabStop = false;
            // 
            // GridActions
            // 
            this.GridActions.AllowUserToAddRows = false;
            this.GridActions.AllowUserToDeleteRows = false;
            this.GridActions.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.GridActions.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.GridActions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridActions.AutoGenerateColumns = false;
            this.GridActions.BackgroundColor = System.Drawing.Color.White;
            this.GridActions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.GridActions.CausesValidation = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridActions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.GridActions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.GridActions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cImg,
            this.cAction,
            this.cStatus,
            this.cMessage,
            this.cActionName,
            this.cImgIndex,
            this.actionNameDataGridViewTextBoxColumn,
            this.actionDataGridViewTextBoxColumn,
            this.actionMessageDataGridViewTextBoxColumn,
            this.actionStatusDataGridViewTextBoxColumn,
            this.actionImgIndexDataGridViewTextBoxColumn});
            this.GridActions.DataMember = "Actions";
            this.GridActions.DataSource = this.dsActions;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridActions.DefaultCellStyle = dataGridViewCellStyle3;
            this.GridActions.EnableHeadersVisualStyles = false;
            this.GridActions.Location = new System.Drawing.Point(6, 85);
            this.GridActions.MultiSelect = false;
            this.GridActions.Name = "GridActions";
            this.GridActions.ReadOnly = true;
            this.GridActions.RowHeadersVisible = false;
            this.GridActions.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.GridActions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridActions.ShowEditingIcon = false;
            this.GridActions.Size = new System.Drawing.Size(456, 283);
            this.GridActions.StandardTab = true;
            this.GridActions.TabIndex = 1;
            this.GridActions.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridActions_CellContentClick);
            this.GridActions.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.GridActions_DataBindingComplete);
            // 
            // cImg
            // 
            this.cImg.Frozen = true;
            this.cImg.HeaderText = "";
            this.cImg.Name = "cImg";
            this.cImg.ReadOnly = true;
            this.cImg.Width = 20;
            // 
            // cAction
            // 
            this.cAction.DataPropertyName = "Action";
            this.cAction.Frozen = true;
            this.cAction.HeaderText = "Action";
            this.cAction.Name = "cAction";
            this.cAction.ReadOnly = true;
            this.cAction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cAction.Width = 180;
            // 
            // cStatus
            // 
            this.cStatus.DataPropertyName = "ActionStatus";
            this.cStatus.HeaderText = "Status";
            this.cStatus.Name = "cStatus";
            this.cStatus.ReadOnly = true;
            this.cStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cStatus.Width = 65;
            // 
            // cMessage
            // 
            this.cMessage.ActiveLinkColor = System.Drawing.Color.Blue;
            this.cMessage.DataPropertyName = "ActionMessage";
            this.cMessage.HeaderText = "Message";
            this.cMessage.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.cMessage.Name = "cMessage";
            this.cMessage.ReadOnly = true;
            this.cMessage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cMessage.VisitedLinkColor = System.Drawing.Color.Blue;
            this.cMessage.Width = 200;
            // 
            // cActionName
            // 
            this.cActionName.DataPropertyName = "ActionName";
            this.cActionName.HeaderText = "ActionName";
            this.cActionName.Name = "cActionName";
            this.cActionName.ReadOnly = true;
            this.cActionName.Visible = false;
            this.cActionName.Width = 90;
            // 
            // cImgIndex
            // 
            this.cImgIndex.DataPropertyName = "ActionImgIndex";
            this.cImgIndex.HeaderText = "ActionImgIndex";
            this.cImgIndex.Name = "cImgIndex";
            this.cImgIndex.ReadOnly = true;
            this.cImgIndex.Visible = false;
            this.cImgIndex.Width = 105;
            // 
            // actionNameDataGridViewTextBoxColumn
            // 
            this.actionNameDataGridViewTextBoxColumn.DataPropertyName = "ActionName";
            this.actionNameDataGridViewTextBoxColumn.HeaderText = "ActionName";
            this.actionNameDataGridViewTextBoxColumn.Name = "actionNameDataGridViewTextBoxColumn";
            this.actionNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // actionDataGridViewTextBoxColumn
            // 
            this.actionDataGridViewTextBoxColumn.DataPropertyName = "Action";
            this.actionDataGridViewTextBoxColumn.HeaderText = "Action";
            this.actionDataGridViewTextBoxColumn.Name = "actionDataGridViewTextBoxColumn";
            this.actionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // actionMessageDataGridViewTextBoxColumn
            // 
            this.actionMessageDataGridViewTextBoxColumn.DataPropertyName = "ActionMessage";
            this.actionMessageDataGridViewTextBoxColumn.HeaderText = "ActionMessage";
            this.actionMessageDataGridViewTextBoxColumn.Name = "actionMessageDataGridViewTextBoxColumn";
            this.actionMessageDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // actionStatusDataGridViewTextBoxColumn
            // 
            this.actionStatusDataGridViewTextBoxColumn.DataPropertyName = "ActionStatus";
            this.actionStatusDataGridViewTextBoxColumn.HeaderText = "ActionStatus";
            this.actionStatusDataGridViewTextBoxColumn.Name = "actionStatusDataGridViewTextBoxColumn";
            this.actionStatusDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // actionImgIndexDataGridViewTextBoxColumn
            // 
            this.actionImgIndexDataGridViewTextBoxColumn.DataPropertyName = "ActionImgIndex";
            this.actionImgIndexDataGridViewTextBoxColumn.HeaderText = "ActionImgIndex";
            this.actionImgIndexDataGridViewTextBoxColumn.Name = "actionImgIndexDataGridViewTextBoxColumn";
            this.actionImgIndexDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dsActions
            // 
            this.dsActions.DataSetName = "dsActions";
            this.dsActions.Tables.AddRange(new System.Data.DataTable[] {
            this.tActions});
            // 
            // tActions
            // 
            this.tActions.Columns.AddRange(new System.Data.DataColumn[] {
            this.dbActionName,
            this.dbAction,
            this.dbActionMessage,
            this.dbActionStatus,
            this.dbActionImgIndex});
            this.tActions.TableName = "Actions";
            // 
            // dbActionName
            // 
            this.dbActionName.AllowDBNull = false;
            this.dbActionName.Caption = "ActionName";
            this.dbActionName.ColumnName = "ActionName";
            // 
            // dbAction
            // 
            this.dbAction.AllowDBNull = false;
            this.dbAction.Caption = "Action";
            this.dbAction.ColumnName = "Action";
            // 
            // dbActionMessage
            // 
            this.dbActionMessage.Caption = "ActionMessage";
            this.dbActionMessage.ColumnName = "ActionMessage";
            // 
            // dbActionStatus
            // 
            this.dbActionStatus.Caption = "ActionStatus";
            this.dbActionStatus.ColumnName = "ActionStatus";
            // 
            // dbActionImgIndex
            // 
            this.dbActionImgIndex.Caption = "ActionImgIndex";
            this.dbActionImgIndex.ColumnName = "ActionImgIndex";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Symbol Check 2.png");
            this.imageList1.Images.SetKeyName(1, "Symbol Warning .png");
            this.imageList1.Images.SetKeyName(2, "Symbol Error.png");
            this.imageList1.Images.SetKeyName(3, "img_akauam.gif");
            this.imageList1.Images.SetKeyName(4, "Symbol Forward.png");
            this.imageList1.Images.SetKeyName(5, "Navigation Stop.png");
            // 
            // imgSuccess
            // 
            this.imgSuccess.Image = ((System.Drawing.Image)(resources.GetObject("imgSuccess.Image")));
            this.imgSuccess.Location = new System.Drawing.Point(328, 50);
            this.imgSuccess.Name = "imgSuccess";
            this.imgSuccess.Size = new System.Drawing.Size(36, 36);
            this.imgSuccess.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgSuccess.TabIndex = 10;
            this.imgSuccess.TabStop = false;
            this.imgSuccess.Visible = false;
            // 
            // imgWarning
            // 
            this.imgWarning.Image = ((System.Drawing.Image)(resources.GetObject("imgWarning.Image")));
            this.imgWarning.Location = new System.Drawing.Point(281, 50);
            this.imgWarning.Name = "imgWarning";
            this.imgWarning.Size = new System.Drawing.Size(36, 36);
            this.imgWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgWarning.TabIndex = 10;
            this.imgWarning.TabStop = false;
            this.imgWarning.Visible = false;
            // 
            // imgError
            // 
            this.imgError.Image = ((System.Drawing.Image)(resources.GetObject("imgError.Image")));
            this.imgError.Location = new System.Drawing.Point(239, 50);
            this.imgError.Name = "imgError";
            this.imgError.Size = new System.Drawing.Size(36, 36);
            this.imgError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgError.TabIndex = 11;
            this.imgError.TabStop = false;
            this.imgError.Visible = false;
            // 
            // lbDetails
            // 
            this.lbDetails.AutoSize = true;
            this.lbDetails.Location = new System.Drawing.Point(3, 68);
            this.lbDetails.Name = "lbDetails";
            this.lbDetails.Size = new System.Drawing.Size(42, 13);
            this.lbDetails.TabIndex = 10;
            this.lbDetails.Text = "Details:";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "txt";
            this.saveFileDialog1.FileName = "Log.txt";
            this.saveFileDialog1.Filter = "Text Files|*.txt|All Files|*.*";
            this.saveFileDialog1.SupportMultiDottedExtensions = true;
            this.saveFileDialog1.Title = "Save Log";
            // 
            // btnSaveLogToFile
            // 
            this.btnSaveLogToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveLogToFile.Enabled = false;
            this.btnSaveLogToFile.Location = new System.Drawing.Point(6, 374);
            this.btnSaveLogToFile.Name = "btnSaveLogToFile";
            this.btnSaveLogToFile.Size = new System.Drawing.Size(109, 23);
            this.btnSaveLogToFile.TabIndex = 12;
            this.btnSaveLogToFile.Text = "Save Log";
            this.btnSaveLogToFile.UseVisualStyleBackColor = true;
            this.btnSaveLogToFile.Click += new System.EventHandler(this.btnSaveLogToFile_Click);
            // 
            // imgCanceled
            // 
            this.imgCanceled.Image = ((System.Drawing.Image)(resources.GetObject("imgCanceled.Image")));
            this.imgCanceled.Location = new System.Drawing.Point(197, 50);
            this.imgCanceled.Name = "imgCanceled";
            this.imgCanceled.Size = new System.Drawing.Size(36, 36);
            this.imgCanceled.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgCanceled.TabIndex = 13;
            this.imgCanceled.TabStop = false;
            this.imgCanceled.Visible = false;
            // 
            // ActionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imgCanceled);
            this.Controls.Add(this.btnSaveLogToFile);
            this.Controls.Add(this.lbDetails);
            this.Controls.Add(this.imgError);
            this.Controls.Add(this.imgWarning);
            this.Controls.Add(this.imgSuccess);
            this.Controls.Add(this.GridActions);
            this.Controls.Add(this.panel1);
            this.Name = "TORRELIOWizardControl";
            this.Size = new System.Drawing.Size(465, 397);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgCanceled)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox imgHeader;
        private System.Windows.Forms.Label lbHeaderWarning;
        private System.Windows.Forms.Label lbHeaderError;
        private System.Windows.Forms.Label lbTotalWarnings;
        private System.Windows.Forms.Label lbTotalErrors;
        private System.Windows.Forms.Label lbHeaderSuccess;
        private System.Windows.Forms.Label lbHeaderTotal;
        private System.Windows.Forms.Label lbTotalSuccesses;
        private System.Windows.Forms.Label lbTotalActions;
        private System.Windows.Forms.Label lbHeaderStatus;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox imgSuccess;
        private System.Windows.Forms.PictureBox imgWarning;
        private System.Windows.Forms.PictureBox imgError;
        private System.Windows.Forms.Label lbDetails;
        private System.Windows.Forms.DataGridViewTextBoxColumn cActionNameDataGridViewTextBoxColumn;
        private System.Data.DataSet dsActions;
        private System.Data.DataTable tActions;
        private System.Data.DataColumn dbActionName;
        private System.Data.DataColumn dbAction;
        private System.Data.DataColumn dbActionMessage;
        private System.Data.DataColumn dbActionStatus;
        private System.Data.DataColumn dbActionImgIndex;
        private System.Windows.Forms.DataGridView GridActions;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button btnSaveLogToFile;
        private System.Windows.Forms.PictureBox imgCanceled;
        private System.Windows.Forms.DataGridViewImageColumn cImg;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAction;
        private System.Windows.Forms.DataGridViewTextBoxColumn cStatus;
        private System.Windows.Forms.DataGridViewLinkColumn cMessage;
        private System.Windows.Forms.DataGridViewTextBoxColumn cActionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cImgIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn actionNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn actionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn actionMessageDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn actionStatusDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn actionImgIndexDataGridViewTextBoxColumn;
    }
}
