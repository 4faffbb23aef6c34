/*
 * Fills spin boxes and check boxes from a settings object, or from a fresh SearchSettings when
 * none is given, and builds a new SearchSettings from those controls only when OK is clicked.
 * Cancel and Esc close the form through btnCancel's DialogResult without running any code here, so
 * UpdatedSearchSettings stays null. Callers should read it only after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;

namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    /// <summary>
    /// Edits the LDAP search settings of a domain connection: page size, timeout, size limit and
    /// the paging and search-options controls. The values are handed back in
    /// UpdatedSearchSettings when the dialog closes with OK; the settings passed in stay as they
    /// were.
    /// </summary>
    public class SearchSettingsForm : Form
    {
        private Label lblPageSize;
        private NumericUpDown numPageSize;
        private Label lblTimeout;
        private NumericUpDown numTimeout;
        private Label lblSizeLimit;
        private NumericUpDown numSizeLimit;
        private CheckBox ckbPageControlServerSide;
        private CheckBox ckbPageControlIsCritical;
        private CheckBox ckbSearchOptionsControlServerSide;
        private CheckBox ckbSearchOptionsControlIsCritical;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The values chosen in the dialog. Set only when the dialog closes with OK.
        /// </summary>
        public SearchSettings UpdatedSearchSettings { get; private set; }

        public SearchSettingsForm(SearchSettings searchSettings)
        {
            // The controls are created in InitializeComponent, so it must run before SetResources
            // and before any value is assigned below; otherwise those fields are null.
            InitializeComponent();
            SetResources();

            // A domain without search settings shows the defaults of a new SearchSettings.
            var current = searchSettings ?? new SearchSettings();
            // Assigning NumericUpDown.Value outside Minimum..Maximum throws, so each stored value
            // is clamped first. For example, a PageSize of 0 shows as 1 and a Timeout of 7200
            // shows as 3600; pressing OK then saves the clamped value.
            numPageSize.Value = Math.Min(numPageSize.Maximum, Math.Max(numPageSize.Minimum, current.PageSize));
            numTimeout.Value = Math.Min(numTimeout.Maximum, Math.Max(numTimeout.Minimum, current.Timeout));
            numSizeLimit.Value = Math.Min(numSizeLimit.Maximum, Math.Max(numSizeLimit.Minimum, current.SizeLimit));
            ckbPageControlServerSide.Checked = current.PageControlServerSide;
            ckbPageControlIsCritical.Checked = current.PageControlIsCritical;
            ckbSearchOptionsControlServerSide.Checked = current.SearchOptionsControlServerSide;
            ckbSearchOptionsControlIsCritical.Checked = current.SearchOptionsControlIsCritical;
        }

        private void SetResources()
        {
            // Only the title, the timeout label and Cancel are localized; the other captions keep
            // the fixed English text set in InitializeComponent.
            Text = ResourceHelper.GetString("SearchSettings");
            lblTimeout.Text = ResourceHelper.GetString("TimeoutSeconds") + ":";
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The spin boxes have no decimal places and their maxima fit in an int, so
            // Convert.ToInt32 gets whole numbers and does not overflow.
            UpdatedSearchSettings = new SearchSettings
            {
                PageSize = Convert.ToInt32(numPageSize.Value),
                Timeout = Convert.ToInt32(numTimeout.Value),
                SizeLimit = Convert.ToInt32(numSizeLimit.Value),
                PageControlServerSide = ckbPageControlServerSide.Checked,
                PageControlIsCritical = ckbPageControlIsCritical.Checked,
                SearchOptionsControlServerSide = ckbSearchOptionsControlServerSide.Checked,
                SearchOptionsControlIsCritical = ckbSearchOptionsControlIsCritical.Checked
            };
            // Setting DialogResult is what lets ShowDialog return OK. Close then ends the modal
            // loop.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// AcceptButton routes Enter to btnOK_Click. CancelButton maps Esc to btnCancel, whose
        /// DialogResult is Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            lblPageSize = new Label { Text = "Page size:", Location = new Point(15, 18), AutoSize = true };
            numPageSize = new NumericUpDown { Location = new Point(180, 15), Width = 90, Minimum = 1, Maximum = 100000 };
            lblTimeout = new Label { Text = "Timeout (seconds):", Location = new Point(15, 48), AutoSize = true };
            numTimeout = new NumericUpDown { Location = new Point(180, 45), Width = 90, Minimum = 1, Maximum = 3600 };
            lblSizeLimit = new Label { Text = "Size limit (0 = none):", Location = new Point(15, 78), AutoSize = true };
            numSizeLimit = new NumericUpDown { Location = new Point(180, 75), Width = 90, Minimum = 0, Maximum = 1000000 };
            ckbPageControlServerSide = new CheckBox { Text = "Paging control on the server", Location = new Point(15, 110), AutoSize = true };
            ckbPageControlIsCritical = new CheckBox { Text = "Paging control is critical", Location = new Point(15, 135), AutoSize = true };
            ckbSearchOptionsControlServerSide = new CheckBox { Text = "Search options control on the server", Location = new Point(15, 160), AutoSize = true };
            ckbSearchOptionsControlIsCritical = new CheckBox { Text = "Search options control is critical", Location = new Point(15, 185), AutoSize = true };
            btnOK = new Button { Text = "OK", Location = new Point(130, 225), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(211, 225), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblPageSize, numPageSize, lblTimeout, numTimeout, lblSizeLimit, numSizeLimit,
                                              ckbPageControlServerSide, ckbPageControlIsCritical, ckbSearchOptionsControlServerSide,
                                              ckbSearchOptionsControlIsCritical, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(300, 262);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "SearchSettingsForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
