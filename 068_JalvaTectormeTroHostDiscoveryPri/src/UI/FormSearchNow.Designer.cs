using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI
{
    partial class FormSearchNow
    {
        private IContainer components;
        private PictureBox pictureBoxMainIcon;
        private Label lblTitle;
        private Label lblDescription;
        private Button btnAddAllPrinters;
        private ListView lvwPrinters;
        private ColumnHeader ColunaIP;
        private ColumnHeader ColunaModelo;
        private ColumnHeader ColunaNumeroSerie;
        private Button btOK;
        private Button btCancel;
        private GroupBox groupBoxBottom;
        private GroupBox groupBoxTop;
        private Button btnunMarkAll;

        private PictureBox pictureBoxLoadingIcon;
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FormSearchNow));
            this.lblTitle = new Label();
            this.lblDescription = new Label();
            this.btnAddAllPrinters = new Button();
            this.lvwPrinters = new ListView();
            this.ColunaIP = new ColumnHeader();
            this.ColunaModelo = new ColumnHeader();
            this.ColunaNumeroSerie = new ColumnHeader();
            this.btOK = new Button();
            this.btCancel = new Button();
            this.groupBoxBottom = new GroupBox();
            this.groupBoxTop = new GroupBox();
            this.btnunMarkAll = new Button();
            this.pictureBoxLoadingIcon = new PictureBox();
            pictureBoxMainIcon = new PictureBox();

            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoadingIcon)).BeginInit();



            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 9F);
            this.lblTitle.Location = new Point(84, 13);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(0, 15);
            this.lblTitle.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new Point(87, 32);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(264, 45);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            // 
            // btnAddAllPrinters
            // 
            this.btnAddAllPrinters.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnAddAllPrinters.Location = new Point(68, 378);
            this.btnAddAllPrinters.Name = "btnAddAllPrinters";
            this.btnAddAllPrinters.Size = new Size(205, 23);
            this.btnAddAllPrinters.TabIndex = 5;
            this.btnAddAllPrinters.Text = "Add all selected";
            this.btnAddAllPrinters.UseVisualStyleBackColor = true;
            this.btnAddAllPrinters.Click += new EventHandler(this.BtnAddSelectedPrintersClick);
            // 
            // lvwPrinters
            // 
            this.lvwPrinters.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lvwPrinters.CheckBoxes = true;
            this.lvwPrinters.Columns.AddRange(new ColumnHeader[] {
            this.ColunaIP,
            this.ColunaModelo,
            this.ColunaNumeroSerie});
            this.lvwPrinters.FullRowSelect = true;
            this.lvwPrinters.Location = new Point(13, 112);
            this.lvwPrinters.MultiSelect = false;
            this.lvwPrinters.Name = "lvwPrinters";
            this.lvwPrinters.ShowItemToolTips = true;
            this.lvwPrinters.Size = new Size(339, 225);
            this.lvwPrinters.TabIndex = 6;
            this.lvwPrinters.UseCompatibleStateImageBehavior = false;
            this.lvwPrinters.View = View.Details;
            // 
            // ColunaIP
            // 
            this.ColunaIP.Width = 111;
            // 
            // ColunaModelo
            // 
            this.ColunaModelo.Width = 103;
            // 
            // ColunaNumeroSerie
            // 
            this.ColunaNumeroSerie.Width = 109;
            // 
            // btOK
            // 
            this.btOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btOK.Location = new Point(277, 378);
            this.btOK.Name = "btOK";
            this.btOK.Size = new Size(75, 23);
            this.btOK.TabIndex = 7;
            this.btOK.Text = "Cancel";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.BtOkClick);
            // 
            // btCancel
            // 
            this.btCancel.Location = new Point(13, 83);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 8;
            this.btCancel.Text = "Init Search";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.BtCancelClick);
            // 
            // groupBoxBottom
            // 
            this.groupBoxBottom.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxBottom.Location = new Point(12, 365);
            this.groupBoxBottom.Name = "groupBoxBottom";
            this.groupBoxBottom.Size = new Size(339, 10);
            this.groupBoxBottom.TabIndex = 9;
            this.groupBoxBottom.TabStop = false;
            // 
            // groupBoxTop
            // 
            this.groupBoxTop.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxTop.Location = new Point(115, 18);
            this.groupBoxTop.Name = "groupBoxTop";
            this.groupBoxTop.Size = new Size(208, 11);
            this.groupBoxTop.TabIndex = 10;
            this.groupBoxTop.TabStop = false;
            // 
            // btnunMarkAll
            // 
            this.btnunMarkAll.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnunMarkAll.Location = new Point(13, 343);
            this.btnunMarkAll.Name = "btnunMarkAll";
            this.btnunMarkAll.Size = new Size(108, 24);
            this.btnunMarkAll.TabIndex = 11;
            this.btnunMarkAll.Text = "UnMark";
            this.btnunMarkAll.UseVisualStyleBackColor = true;
            this.btnunMarkAll.Click += new EventHandler(this.BtnUnmarkAllClicked);
            // 
            // pictureBoxLoadingIcon
            // 
            this.pictureBoxLoadingIcon.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.pictureBoxLoadingIcon.BackColor = Color.Transparent;
            this.pictureBoxLoadingIcon.Image = (Image)Properties.Resources.loading1;
            this.pictureBoxLoadingIcon.Location = new Point(327, 83);
            this.pictureBoxLoadingIcon.Name = "pictureBoxLoadingIcon";
            this.pictureBoxLoadingIcon.Size = new Size(24, 24);
            this.pictureBoxLoadingIcon.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxLoadingIcon.TabIndex = 12;
            this.pictureBoxLoadingIcon.TabStop = false;
            // 
            // pictureBoxMainIcon
            // 
            this.pictureBoxMainIcon.ErrorImage = null;
            this.pictureBoxMainIcon.Image = (Image)Properties.Resources.Printer_Search1;
            this.pictureBoxMainIcon.Location = new Point(13, 13);
            this.pictureBoxMainIcon.Name = "pictureBoxMainIcon";
            this.pictureBoxMainIcon.Size = new Size(64, 64);
            this.pictureBoxMainIcon.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxMainIcon.TabIndex = 0;
            this.pictureBoxMainIcon.TabStop = false;
            // 
            // FormSearchNow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(364, 412);
            this.Controls.Add(this.pictureBoxLoadingIcon);
            this.Controls.Add(this.btnunMarkAll);
            this.Controls.Add(this.groupBoxTop);
            this.Controls.Add(this.groupBoxBottom);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lvwPrinters);
            this.Controls.Add(this.btnAddAllPrinters);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pictureBoxMainIcon);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "FormSearchNow";
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosing += new FormClosingEventHandler(this.FormSearchNowFormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoadingIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
