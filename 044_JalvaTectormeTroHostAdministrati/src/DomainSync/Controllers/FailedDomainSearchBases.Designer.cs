namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    partial class FailedDomainSearchBases
    {
        /// <summary> 
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox Printer;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblTitle;
        private MyListView listFailedFilters;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Label lblRemainingFiltersCount;
        public System.Windows.Forms.LinkLabel lblReturnToFiltersTab;

        #region Component Designer generated code

        /// <summary> 
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.Printer = new System.Windows.Forms.GroupBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.lblRemainingFiltersCount = new System.Windows.Forms.Label();
            this.lblReturnToFiltersTab = new System.Windows.Forms.LinkLabel();
            this.listFailedFilters = new MyListView();
            this.SuspendLayout();
            // 
            // Printer
            // 
            this.Printer.Location = new System.Drawing.Point(22, 69);
            this.Printer.Name = "Printer";
            this.Printer.Size = new System.Drawing.Size(461, 10);
            this.Printer.TabIndex = 93;
            this.Printer.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(23, 39);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(445, 41);
            this.lblDescription.TabIndex = 92;
            this.lblDescription.Text = "Os caminhos apresentados abaixo não foram encontrados no servidor. Verifique os c" +
    "aminhos listados para evitar inconsistências no processo de sincronia.";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(13, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(156, 13);
            this.lblTitle.TabIndex = 91;
            this.lblTitle.Text = "Gerenciar filtros com falha";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new System.Drawing.Point(312, 392);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 101;
            this.btnUpdate.Text = "Alterar";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(393, 392);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 102;
            this.btnRemove.Text = "Remover";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(32, 395);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(274, 20);
            this.txtFilter.TabIndex = 103;
            // 
            // lblRemainingFiltersCount
            // 
            this.lblRemainingFiltersCount.AutoSize = true;
            this.lblRemainingFiltersCount.Location = new System.Drawing.Point(29, 92);
            this.lblRemainingFiltersCount.Name = "lblRemainingFiltersCount";
            this.lblRemainingFiltersCount.Size = new System.Drawing.Size(99, 13);
            this.lblRemainingFiltersCount.TabIndex = 104;
            this.lblRemainingFiltersCount.Text = "Filtros pendentes: 2";
            // 
            // lblReturnToFiltersTab
            // 
            this.lblReturnToFiltersTab.AutoSize = true;
            this.lblReturnToFiltersTab.Location = new System.Drawing.Point(29, 90);
            this.lblReturnToFiltersTab.Name = "lblReturnToFiltersTab";
            this.lblReturnToFiltersTab.Size = new System.Drawing.Size(330, 13);
            this.lblReturnToFiltersTab.TabIndex = 105;
            this.lblReturnToFiltersTab.TabStop = true;
            this.lblReturnToFiltersTab.Text = "Não há mais filtros para gerenciar. Retornar à configuração de filtros.";
            this.lblReturnToFiltersTab.Visible = false;
            // 
            // listFailedFilters
            // 
            this.listFailedFilters.BackColor = System.Drawing.SystemColors.Window;
            this.listFailedFilters.FullRowSelect = true;
            this.listFailedFilters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listFailedFilters.HideSelection = false;
            this.listFailedFilters.Location = new System.Drawing.Point(32, 117);
            this.listFailedFilters.Name = "listFailedFilters";
            this.listFailedFilters.Size = new System.Drawing.Size(436, 258);
            this.listFailedFilters.TabIndex = 100;
            this.listFailedFilters.UseCompatibleStateImageBehavior = false;
            this.listFailedFilters.View = System.Windows.Forms.View.Details;
            this.listFailedFilters.SelectedIndexChanged += new System.EventHandler(this.listCustomFilter_SelectedIndexChanged);
            // 
            // FailedDomainSearchBases
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblReturnToFiltersTab);
            this.Controls.Add(this.lblRemainingFiltersCount);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.listFailedFilters);
            this.Controls.Add(this.Printer);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblTitle);
            this.Name = "FailedDomainSearchBases";
            this.Size = new System.Drawing.Size(500, 445);
            this.Load += new System.EventHandler(this.FailedDomainSearchBases_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
