/*
 * A modal dialog for adding a cost center to the wizard grid held by the supplied
 * IntermediateStep5. The user enters a name and an optional code, and can build a list of managers
 * through FrmInsertManager, which writes into this form's ListBox directly. When OK is clicked,
 * the code is first checked through IntermediateStep5.FindCode and then the name must be
 * non-blank. The cost center is then stored as "[code] - name", together with the managers joined
 * by semicolons, unless that exact text already exists in the grid.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter.UI
{
    using JalvaTec.Core.Globalization;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FrmInsertCostCenters : System.Windows.Forms.Form
    {
        private IContainer components;
        /// <summary>
        /// Wizard step that validates codes, detects duplicates and receives the finished cost
        /// center; it is set once in the constructor.
        /// </summary>
        private IntermediateStep5 _intermediateStep5;
        private Label lblDescription;
        private GroupBox grpCostCenter;
        private TextBox txtCostCenterCode;
        private TextBox txtCostCenterName;
        private Label lblCostCenterCode;
        private Label lblCostCenterName;
        private GroupBox grpManagers;
        private Button btnRemove;
        private Button btnAdd;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Public and passed by reference to FrmInsertManager, which appends "domain\name" entries
        /// to it.
        /// </summary>
        public ListBox lstManagers;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        public FrmInsertCostCenters(IntermediateStep5 intermediateStep5)
        {
            // Initialized the current UI Culture settings Culture.
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            // Stored after InitializeComponent, so the form holds the step for its whole lifetime.
            _intermediateStep5 = intermediateStep5;
        }

        /// <summary>
        /// Load the application label texts based on the current resources and culture information settings.
        /// </summary>
        private void LoadResources()
        {
            // Runs on Load, after InitializeComponent, so these localized strings replace the
            // designer's default texts.
            this.Text = ResourceHelper.GetString("AddAccount");
            // Collapses each run of three backslash characters in the resource text into a single
            // backslash.
            this.lblDescription.Text = ResourceHelper.GetString("PleaseEnterTheNameAndCode").Replace("\\\\\\", "\\");
            this.grpCostCenter.Text = string.Concat(ResourceHelper.GetString("Account"), ":");
            this.lblCostCenterName.Text = string.Concat(ResourceHelper.GetString("AccountName"), ":");
            this.lblCostCenterCode.Text = string.Concat(ResourceHelper.GetString("CostAccountCode"), ":");
            this.grpManagers.Text = string.Concat(ResourceHelper.GetString("Manager.ShortNamePlural"), ":");
            this.btnAdd.Text = ResourceHelper.GetString("Add");
            this.btnRemove.Text = ResourceHelper.GetString("Remove");
            this.btnOK.Text = ResourceHelper.GetString("Add");
            this.btnCancel.Text = ResourceHelper.GetString("Cancel");

        }

        /// <summary>
        /// Checks whether the Code can be used for this Cost Center.
        /// </summary>
        /// <param name="code">Code to verify</param>
        /// <param name="name">Cost Center Name</param>
        /// <returns></returns>
        private bool CodeCanBeInserted(string code, string name)
        {
            // The code is wrapped in brackets to match the "[code]" prefix that btnOK_Click
            // stores. The caller treats a false result as the code being unusable for this name.
            return _intermediateStep5.FindCode("[" + code + "]", name);
        }

        /// <summary>
        /// Converts and returns the Managers ListBox values to sendiing them to the Step5 Grid
        /// </summary>
        /// <returns>String with ListBox values</returns>
        public string ManagersListBox()
        {
            string managers = "";

            for (int i = 0; i < lstManagers.Items.Count; i++)
            {
                managers += lstManagers.Items[i].ToString() + ";";
            }
            if (managers == "")
            {
                // When there are no managers, nothing was appended, so the result is an empty
                // string and Substring is never reached with a length of -1.
                return managers;
            }
            else
            {
                return managers.Substring(0, (managers.Length - 1));
            }
        }


        /// <summary>
        /// Load Form
        /// </summary>
        private void FrmInsertCostCenters_Load(object sender, EventArgs e)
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
            string valueToInsert = "";

            // Testing name and code
            if (this.txtCostCenterCode.Text.Trim() != "" &&
                !CodeCanBeInserted(this.txtCostCenterCode.Text, this.txtCostCenterName.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("InvalidCodeBelongOtherCostCenter"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (this.txtCostCenterName.Text.Trim() != "")
            {
                // The untrimmed code and name are combined. For example, code "10" and name
                // "Sales" give "[10] - Sales", and duplicate detection compares this exact string.
                valueToInsert = "[" + this.txtCostCenterCode.Text + "] - " + this.txtCostCenterName.Text;

                if (!this._intermediateStep5.CostCenterExists(valueToInsert))
                {
                    // Add to Grid
                    this._intermediateStep5.AddCostCenter(valueToInsert, ManagersListBox());

                    // Close
                    this.Close();
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("CostCenterExistsPleaseTypeOtherNameAndCode"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("InvalitedValueFromCostCenterName"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Calls FrmInsertManager to add more managers
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The child dialog receives the live ListBox, so a manager it accepts appears here as
            // soon as the modal ShowDialog call returns.
            FrmInsertManager frmInsertManager = new FrmInsertManager(lstManagers);
            frmInsertManager.ShowInTaskbar = false;
            frmInsertManager.ShowDialog();
        }

        /// <summary>
        /// Removes listbox managers item selected.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Removes whichever manager is currently selected.
            lstManagers.Items.Remove(lstManagers.SelectedItem);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer texts set here are only defaults. Layout is suspended while the controls
        /// are built and resumed at the end, so positions are calculated once.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmInsertCostCenters));
            this.lblDescription = new Label();
            this.grpCostCenter = new GroupBox();
            this.txtCostCenterCode = new TextBox();
            this.txtCostCenterName = new TextBox();
            this.lblCostCenterCode = new Label();
            this.lblCostCenterName = new Label();
            this.grpManagers = new GroupBox();
            this.btnRemove = new Button();
            this.btnAdd = new Button();
            this.lstManagers = new ListBox();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.grpCostCenter.SuspendLayout();
            this.grpManagers.SuspendLayout();
            base.SuspendLayout();
            this.lblDescription.Location = new Point(12, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(434, 34);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Please, enter Cost Center name and code and then click \"Add\". You are also able to add and remove managers.";
            this.grpCostCenter.Controls.Add(this.txtCostCenterCode);
            this.grpCostCenter.Controls.Add(this.txtCostCenterName);
            this.grpCostCenter.Controls.Add(this.lblCostCenterCode);
            this.grpCostCenter.Controls.Add(this.lblCostCenterName);
            this.grpCostCenter.Location = new Point(12, 46);
            this.grpCostCenter.Name = "grpCostCenter";
            this.grpCostCenter.Padding = new Padding(10);
            this.grpCostCenter.Size = new Size(210, 137);
            this.grpCostCenter.TabIndex = 1;
            this.grpCostCenter.TabStop = false;
            this.grpCostCenter.Text = "Cost Center:";
            this.txtCostCenterCode.Location = new Point(13, 92);
            this.txtCostCenterCode.Name = "txtCostCenterCode";
            this.txtCostCenterCode.Size = new Size(184, 20);
            this.txtCostCenterCode.TabIndex = 3;
            this.txtCostCenterName.Location = new Point(13, 41);
            this.txtCostCenterName.Name = "txtCostCenterName";
            this.txtCostCenterName.Size = new Size(184, 20);
            this.txtCostCenterName.TabIndex = 2;
            this.lblCostCenterCode.AutoSize = true;
            this.lblCostCenterCode.Location = new Point(10, 76);
            this.lblCostCenterCode.Name = "lblCostCenterCode";
            this.lblCostCenterCode.Size = new Size(91, 13);
            this.lblCostCenterCode.TabIndex = 1;
            this.lblCostCenterCode.Text = "Cost center code:";
            this.lblCostCenterName.AutoSize = true;
            this.lblCostCenterName.Location = new Point(10, 25);
            this.lblCostCenterName.Name = "lblCostCenterName";
            this.lblCostCenterName.Size = new Size(93, 13);
            this.lblCostCenterName.TabIndex = 0;
            this.lblCostCenterName.Text = "Cost center name:";
            this.grpManagers.Controls.Add(this.btnRemove);
            this.grpManagers.Controls.Add(this.btnAdd);
            this.grpManagers.Controls.Add(this.lstManagers);
            this.grpManagers.Location = new Point(236, 46);
            this.grpManagers.Name = "grpManagers";
            this.grpManagers.Padding = new Padding(5);
            this.grpManagers.Size = new Size(210, 137);
            this.grpManagers.TabIndex = 2;
            this.grpManagers.TabStop = false;
            this.grpManagers.Text = "Managers:";
            this.btnRemove.Image = Business.WizardsImporter.Properties.Resources.Group_Delete;
            this.btnRemove.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnRemove.Location = new Point(127, 48);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 24);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remove";
            this.btnRemove.TextAlign = ContentAlignment.MiddleLeft;
            this.btnRemove.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.btnAdd.Image = Business.WizardsImporter.Properties.Resources.Group_Add;
            this.btnAdd.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnAdd.Location = new Point(127, 19);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 24);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add";
            this.btnAdd.TextAlign = ContentAlignment.MiddleLeft;
            this.btnAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.lstManagers.FormattingEnabled = true;
            this.lstManagers.Location = new Point(8, 19);
            this.lstManagers.Name = "lstManagers";
            this.lstManagers.Size = new Size(113, 108);
            this.lstManagers.TabIndex = 0;
            this.btnCancel.Image = Business.WizardsImporter.Properties.Resources.Symbol_Delete_2;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(371, 189);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnOK.Image = Business.WizardsImporter.Properties.Resources.Symbol_Check_2;
            this.btnOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOK.Location = new Point(290, 189);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 24);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "Add";
            this.btnOK.TextAlign = ContentAlignment.MiddleLeft;
            this.btnOK.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(458, 224);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.grpManagers);
            base.Controls.Add(this.grpCostCenter);
            base.Controls.Add(this.lblDescription);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "FrmInsertCostCenters";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add cost center";
            base.Load += new EventHandler(this.FrmInsertCostCenters_Load);
            this.grpCostCenter.ResumeLayout(false);
            this.grpCostCenter.PerformLayout();
            this.grpManagers.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
