using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Common.DirectoryHelper.Administration
{
    /// <summary>
    /// Edits the attribute map of the searcher: one row per Parameters value with the directory
    /// attribute or class name used for it. A blank row leaves the field to the searcher's
    /// default. OK returns the edited map in CustomParameters; any other close returns the map the
    /// form was opened with.
    /// </summary>
    public partial class FormCustomParameters : Form
    {
        private readonly Dictionary<Parameters, string> _originalParameters;

        public Dictionary<Parameters, string> CustomParameters { get; private set; }

        public FormCustomParameters(Dictionary<Parameters, string> customParameters)
        {
            InitializeComponent();

            _originalParameters = customParameters ?? new Dictionary<Parameters, string>();
            CustomParameters = _originalParameters;

            foreach (Parameters parameter in Enum.GetValues(typeof(Parameters)))
            {
                string value;
                _originalParameters.TryGetValue(parameter, out value);
                string defaultValue;
                LdapSearcher.DefaultParameters.TryGetValue(parameter, out defaultValue);
                dgvParameters.Rows.Add(parameter.ToString(), value ?? string.Empty, defaultValue ?? string.Empty);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            dgvParameters.EndEdit();

            var parameters = new Dictionary<Parameters, string>();
            foreach (DataGridViewRow row in dgvParameters.Rows)
            {
                string value = Convert.ToString(row.Cells["Attribute"].Value);
                if (string.IsNullOrWhiteSpace(value))
                    continue;

                parameters[(Parameters)Enum.Parse(typeof(Parameters), Convert.ToString(row.Cells["Parameter"].Value))] = value.Trim();
            }

            CustomParameters = parameters;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CustomParameters = _originalParameters;
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
