namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class FormUsbPrinterAdd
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAddUsbPrinterInformation = new System.Windows.Forms.Label();
            this.lblUsbManufacturer = new System.Windows.Forms.Label();
            this.lblUsbModel = new System.Windows.Forms.Label();
            this.txtUsbManufacturer = new System.Windows.Forms.TextBox();
            this.txtUsbModel = new System.Windows.Forms.TextBox();
            this.btnUsbAdd = new System.Windows.Forms.Button();
            this.btnUsbCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAddUsbPrinterInformation
            // 
            this.lblAddUsbPrinterInformation.AutoSize = true;
            this.lblAddUsbPrinterInformation.Location = new System.Drawing.Point(12, 9);
            this.lblAddUsbPrinterInformation.Name = "lblAddUsbPrinterInformation";
            this.lblAddUsbPrinterInformation.Size = new System.Drawing.Size(324, 13);
            this.lblAddUsbPrinterInformation.TabIndex = 0;
            this.lblAddUsbPrinterInformation.Text = "Adicione o fabricante e modelo para a captura de contadores USB.";
            // 
            // lblUsbManufacturer
            // 
            this.lblUsbManufacturer.AutoSize = true;
            this.lblUsbManufacturer.Location = new System.Drawing.Point(12, 40);
            this.lblUsbManufacturer.Name = "lblUsbManufacturer";
            this.lblUsbManufacturer.Size = new System.Drawing.Size(60, 13);
            this.lblUsbManufacturer.TabIndex = 1;
            this.lblUsbManufacturer.Text = "Fabricante:";
            // 
            // lblUsbModel
            // 
            this.lblUsbModel.AutoSize = true;
            this.lblUsbModel.Location = new System.Drawing.Point(12, 95);
            this.lblUsbModel.Name = "lblUsbModel";
            this.lblUsbModel.Size = new System.Drawing.Size(45, 13);
            this.lblUsbModel.TabIndex = 2;
            this.lblUsbModel.Text = "Modelo:";
            // 
            // txtUsbManufacturer
            // 
            this.txtUsbManufacturer.Location = new System.Drawing.Point(18, 56);
            this.txtUsbManufacturer.Name = "txtUsbManufacturer";
            this.txtUsbManufacturer.Size = new System.Drawing.Size(356, 20);
            this.txtUsbManufacturer.TabIndex = 3;
            // 
            // txtUsbModel
            // 
            this.txtUsbModel.Location = new System.Drawing.Point(18, 111);
            this.txtUsbModel.Name = "txtUsbModel";
            this.txtUsbModel.Size = new System.Drawing.Size(356, 20);
            this.txtUsbModel.TabIndex = 4;
            // 
            // btnUsbAdd
            // 
            this.btnUsbAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnUsbAdd.Location = new System.Drawing.Point(218, 148);
            this.btnUsbAdd.Name = "btnUsbAdd";
            this.btnUsbAdd.Size = new System.Drawing.Size(75, 23);
            this.btnUsbAdd.TabIndex = 5;
            this.btnUsbAdd.Text = "Adicionar";
            this.btnUsbAdd.UseVisualStyleBackColor = true;
            this.btnUsbAdd.Click += new System.EventHandler(this.btnUsbAdd_Click);
            // 
            // btnUsbCancel
            // 
            this.btnUsbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnUsbCancel.Location = new System.Drawing.Point(299, 148);
            this.btnUsbCancel.Name = "btnUsbCancel";
            this.btnUsbCancel.Size = new System.Drawing.Size(75, 23);
            this.btnUsbCancel.TabIndex = 6;
            this.btnUsbCancel.Text = "Cancelar";
            this.btnUsbCancel.UseVisualStyleBackColor = true;
            // 
            // FormUsbPrinterAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnUsbCancel;
            this.ClientSize = new System.Drawing.Size(392, 183);
            this.Controls.Add(this.btnUsbCancel);
            this.Controls.Add(this.btnUsbAdd);
            this.Controls.Add(this.txtUsbModel);
            this.Controls.Add(this.txtUsbManufacturer);
            this.Controls.Add(this.lblUsbModel);
            this.Controls.Add(this.lblUsbManufacturer);
            this.Controls.Add(this.lblAddUsbPrinterInformation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUsbPrinterAdd";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Adicionar fabricante e modelo";
            this.Load += new System.EventHandler(this.FormUsbPrinterAdd_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblAddUsbPrinterInformation;
        private System.Windows.Forms.Label lblUsbManufacturer;
        private System.Windows.Forms.Label lblUsbModel;
        private System.Windows.Forms.TextBox txtUsbManufacturer;
        private System.Windows.Forms.TextBox txtUsbModel;
        private System.Windows.Forms.Button btnUsbAdd;
        private System.Windows.Forms.Button btnUsbCancel;
    }
}
