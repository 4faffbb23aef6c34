/*
 * Shows the domain attribute mapped to each AdvancedParameters value in a two-column grid: the
 * first column holds a localized display name and the second holds the editable attribute name.
 * The dictionary passed to the constructor is completed with defaults for every missing enum value
 * and then used as the single store: Load fills the grid from it and Leave writes the grid back
 * into it. Display names are built once in _parametersResources and looked up in both directions,
 * so the read-only first column is what ties a row back to its parameter. Restore default rewrites
 * only the grid, and the dictionary changes on the next Leave.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    public class DomainAttributeMapping : UserControl
    {
        /// <summary>
        /// Maps each parameter to its display name and is filled by SetAdvancedParametersResources;
        /// the reverse lookup takes the first entry whose name matches, ignoring case.
        /// </summary>
        private Dictionary<AdvancedParameters, string> _parametersResources;
        /// <summary>
        /// The caller's dictionary, changed in place by LoadMissingAdvancedParameters and by the
        /// Leave handler.
        /// </summary>
        private readonly Dictionary<AdvancedParameters, string> _advancedParameters;

        private IContainer components = null;
        private Button btnRestoreDefault;
        private Label lblDescription;
        private DataGridView dgvParameters;
        private DataGridViewTextBoxColumn Properties;
        private DataGridViewTextBoxColumn AttributeName;
        private Label lblTitle;
        private GroupBox Printer;

        /// <summary>
        /// Order matters: missing parameters must be added before SetResources builds the display
        /// names, because names are made only for keys already in the dictionary and
        /// GetParameterDisplayName throws KeyNotFoundException for any other key.
        /// </summary>
        public DomainAttributeMapping(Dictionary<AdvancedParameters, string> advancedParameters)
        {
            InitializeComponent();
            this._advancedParameters = advancedParameters;
            LoadMissingAdvancedParameters();
            SetResources();
        }

        private void DomainAttributeMapping_Load(object sender, EventArgs e)
        {
            LoadParameters();
            this.dgvParameters.Columns["Properties"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvParameters.Columns["AttributeName"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            ((DomainSyncConfigurationForm)this.ParentForm).RegisterControllers(this.dgvParameters);
        }

        private void SetResources()
        {
            this.SetAdvancedParametersResources();
            this.lblTitle.Text = ResourceHelper.GetString("MappingTabTitle");
            this.lblDescription.Text = ResourceHelper.GetString("MappingTabDescription");
            this.btnRestoreDefault.Text = ResourceHelper.GetString("RestoreDefaultButton");
            this.dgvParameters.Columns["Properties"].HeaderText = ResourceHelper.GetString("ProprietiesTableHeader");
            this.dgvParameters.Columns["AttributeName"].HeaderText = ResourceHelper.GetString("AttributeNameTableHeader");
        }

        /// <summary>
        /// Rows follow the dictionary's enumeration order.
        /// </summary>
        private void LoadParameters()
        {
            foreach (KeyValuePair<AdvancedParameters, string> parameter in _advancedParameters)
                this.dgvParameters.Rows.Add(GetParameterDisplayName(parameter.Key), parameter.Value);
        }

        /// <summary>
        /// Adds every enum value not yet in the dictionary, using its value from
        /// GetDefaultParameters, and leaves existing entries untouched. TryGetValue always assigns
        /// its out argument, so a value with no default is added as null rather than string.Empty.
        /// </summary>
        private void LoadMissingAdvancedParameters()
        {
            var advancedParametersDefault = DomainConnectionSettings.GetDefaultParameters();
            var parametersQuantity = Enum.GetValues(typeof(AdvancedParameters));

            foreach (AdvancedParameters item in parametersQuantity)
            {
                string defaultValue = string.Empty;
                advancedParametersDefault.TryGetValue(item, out defaultValue);

                if (!_advancedParameters.ContainsKey(item))
                    _advancedParameters.Add(item, defaultValue);
            }
        }

        private void SetAdvancedParametersResources()
        {
            this._parametersResources = new Dictionary<AdvancedParameters, string>();
            foreach (var parameter in this._advancedParameters)
            {
                // Known parameters get a localized name; any other enum value falls back to its
                // identifier as returned by ToString().
                switch (parameter.Key)
                {
                    case AdvancedParameters.FullName:
                        _parametersResources.Add(AdvancedParameters.FullName, ResourceHelper.GetString("TablePropertyFullName"));
                        break;
                    case AdvancedParameters.GroupName:
                        _parametersResources.Add(AdvancedParameters.GroupName, ResourceHelper.GetString("TablePropertyGroupName"));
                        break;
                    case AdvancedParameters.AccountName:
                        _parametersResources.Add(AdvancedParameters.AccountName, ResourceHelper.GetString("TablePropertyUserAccountName"));
                        break;
                    case AdvancedParameters.AccountCode:
                        _parametersResources.Add(AdvancedParameters.AccountCode, ResourceHelper.GetString("TablePropertyUserAccountCode"));
                        break;
                    case AdvancedParameters.SecurePIN:
                        _parametersResources.Add(AdvancedParameters.SecurePIN, ResourceHelper.GetString("TablePropertySecurePin"));
                        break;
                    case AdvancedParameters.PhysicalIdentifier:
                        _parametersResources.Add(AdvancedParameters.PhysicalIdentifier, ResourceHelper.GetString("TablePropertyPhysicalIdentifier"));
                        break;
                    case AdvancedParameters.OrganizationalUnitName:
                        _parametersResources.Add(AdvancedParameters.OrganizationalUnitName, ResourceHelper.GetString("TablePropertyOrganizationalUnitName"));
                        break;
                    case AdvancedParameters.ScanDirectory:
                        _parametersResources.Add(AdvancedParameters.ScanDirectory, ResourceHelper.GetString("ScanDirectory"));
                        break;
                    default:
                        _parametersResources.Add(parameter.Key, parameter.Key.ToString());
                        break;
                }
            }
        }

        private string GetParameterDisplayName(AdvancedParameters parameter)
        {
            return _parametersResources[parameter];
        }

        /// <summary>
        /// Throws InvalidOperationException if no name matches; rows are created only from these
        /// names and their column is read-only, so each row's text has a match.
        /// </summary>
        private AdvancedParameters GetParameterByDisplayName(string name)
        {
            return _parametersResources.First(p => p.Value.Equals(name, StringComparison.InvariantCultureIgnoreCase)).Key;
        }

        /// <summary>
        /// Rebuilds the rows from the defaults without touching _advancedParameters. TryGetValue
        /// overwrites the current value that defaultValue starts with, so a parameter with no
        /// default gets a null cell.
        /// </summary>
        private void btnRestoreDefault_Click(object sender, EventArgs e)
        {
            var advancedParametersDefault = DomainConnectionSettings.GetDefaultParameters();

            this.dgvParameters.Rows.Clear();
            foreach (var parameter in this._advancedParameters)
            {
                string defaultValue = parameter.Value;
                advancedParametersDefault.TryGetValue(parameter.Key, out defaultValue);
                this.dgvParameters.Rows.Add(GetParameterDisplayName(parameter.Key), defaultValue);
            }
        }

        /// <summary>
        /// Writes each row back when focus leaves the control: the first cell is mapped back to its
        /// parameter, an empty attribute cell (null) becomes string.Empty, and the entry is updated
        /// or added.
        /// </summary>
        private void DomainAttributeMapping_Leave(object sender, EventArgs e)
        {
            foreach (DataGridViewRow item in this.dgvParameters.Rows)
            {
                var parameter = GetParameterByDisplayName(item.Cells[0].Value.ToString());
                string value;
                if (item.Cells[1].Value != null)
                    value = item.Cells[1].Value.ToString();
                else
                    value = string.Empty;

                if (_advancedParameters.ContainsKey(parameter))
                    _advancedParameters[parameter] = value;
                else
                    _advancedParameters.Add(parameter, value);
            }
        }

        /// <summary>
        /// Selects the attribute cell of the parameter's row, scrolls that row to the top and
        /// focuses the grid. It stops at the first row whose name matches, ignoring case, and does
        /// nothing if none matches.
        /// </summary>
        public void FocusOnParameter(AdvancedParameters parameter)
        {
            var displayName = GetParameterDisplayName(parameter);
            foreach (DataGridViewRow item in this.dgvParameters.Rows)
            {
                if (item.Cells["Properties"].Value.ToString().Equals(displayName, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.dgvParameters.ClearSelection();
                    item.Cells["AttributeName"].Selected = true;
                    this.dgvParameters.FirstDisplayedScrollingRowIndex = item.Index;
                    this.dgvParameters.Focus();
                    return;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. AllowUserToAddRows is off and the Properties column is read-only, which
        /// keeps every row's first cell one of the generated display names. Load and Leave are
        /// wired here, and SetResources later replaces the header texts.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRestoreDefault = new Button();
            this.lblDescription = new Label();
            this.dgvParameters = new DataGridView();
            this.Properties = new DataGridViewTextBoxColumn();
            this.AttributeName = new DataGridViewTextBoxColumn();
            this.lblTitle = new Label();
            this.Printer = new GroupBox();
            ((ISupportInitialize)(this.dgvParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRestoreDefault
            // 
            this.btnRestoreDefault.Location = new Point(335, 411);
            this.btnRestoreDefault.Name = "btnRestoreDefault";
            this.btnRestoreDefault.Size = new Size(149, 23);
            this.btnRestoreDefault.TabIndex = 46;
            this.btnRestoreDefault.Text = "Restaurar padrão";
            this.btnRestoreDefault.UseVisualStyleBackColor = true;
            this.btnRestoreDefault.Click += new EventHandler(this.btnRestoreDefault_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new Point(23, 39);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(459, 50);
            this.lblDescription.TabIndex = 45;
            this.lblDescription.Text = "Os atributos serão utilizados na sincronização de propriedades e na autenticação de usuários.Caso deseje mapear mais de um atributo por parâmetro, utilize \";\" como caractere delimitador.";
            // 
            // dgvParameters
            // 
            this.dgvParameters.AllowUserToAddRows = false;
            this.dgvParameters.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvParameters.Columns.AddRange(new DataGridViewColumn[] {
            this.Properties,
            this.AttributeName});
            this.dgvParameters.Location = new Point(26, 98);
            this.dgvParameters.Name = "dgvParameters";
            this.dgvParameters.Size = new Size(455, 299);
            this.dgvParameters.TabIndex = 44;
            // 
            // Properties
            // 
            this.Properties.HeaderText = "Properties";
            this.Properties.Name = "Properties";
            this.Properties.ReadOnly = true;
            // 
            // AttributeName
            // 
            this.AttributeName.HeaderText = "Attribute Name";
            this.AttributeName.Name = "AttributeName";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new Point(13, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(151, 13);
            this.lblTitle.TabIndex = 47;
            this.lblTitle.Text = "Mapeamento de Atributos";
            // 
            // Printer
            // 
            this.Printer.Location = new Point(16, 79);
            this.Printer.Name = "Printer";
            this.Printer.Size = new Size(467, 10);
            this.Printer.TabIndex = 86;
            this.Printer.TabStop = false;
            // 
            // DomainAttributeMapping
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Printer);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnRestoreDefault);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.dgvParameters);
            this.Name = "DomainAttributeMapping";
            this.Size = new Size(500, 445);
            this.Load += new EventHandler(this.DomainAttributeMapping_Load);
            this.Leave += new EventHandler(this.DomainAttributeMapping_Leave);
            ((ISupportInitialize)(this.dgvParameters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
