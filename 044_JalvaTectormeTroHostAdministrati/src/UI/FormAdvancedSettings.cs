/*
 * Lists the name/value pairs in WindowsRegistry.SequenceValues and lets the user add and remove
 * them. Load calls WindowsRegistry.Load and then fills the list. After each add or remove the
 * whole list is rebuilt from SequenceValues, so the rows always reflect the registry object rather
 * than edits made in the list. Selecting a single row copies its name and value into the edit
 * boxes, and Remove is enabled only while rows are selected. Registry errors are shown in message
 * boxes and leave the form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// Opened by "-config": the host's custom values under its registry key (WindowsRegistry),
    /// listed by name, added and removed. The reserved names the host keeps for itself are
    /// neither listed nor accepted. The title contains "Advanced Settings", which the
    /// single-instance check looks for.
    /// </summary>
    public class FormAdvancedSettings : Form
    {
        private readonly WindowsRegistry _windowsRegistry;

        private ListView lvSequenceValues;
        private ColumnHeader columnName;
        private ColumnHeader columnValue;
        private Label lblName;
        private TextBox txtName;
        private Label lblValue;
        private TextBox txtValue;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnClose;

        public FormAdvancedSettings()
        {
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            SetResources();
            // Created after InitializeComponent; nothing reads it before Load, which runs when the
            // form is shown.
            _windowsRegistry = new WindowsRegistry();
        }

        private void SetResources()
        {
            // The suffix stays in English in every culture, unlike the product name before it.
            Text = ResourceHelper.GetString("tormeTroHostAdministration") + " - Advanced Settings";
            columnName.Text = lblName.Text = ResourceHelper.GetString("Name");
            btnAdd.Text = ResourceHelper.GetString("Add");
            btnRemove.Text = ResourceHelper.GetString("Remove");
            btnClose.Text = ResourceHelper.GetString("Close");
        }

        private void FormAdvancedSettings_Load(object sender, EventArgs e)
        {
            try
            {
                _windowsRegistry.Load();
                LoadSequenceValues();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LoadSequenceValues()
        {
            // The list is cleared first, so each rebuild replaces the rows instead of adding to
            // them.
            lvSequenceValues.Items.Clear();
            foreach (var sequenceValue in _windowsRegistry.SequenceValues)
            {
                // Key becomes the first subitem, which is the Name column and the item.Text that
                // Remove passes back, and Value becomes the second.
                lvSequenceValues.Items.Add(new ListViewItem(new[] { sequenceValue.Key, sequenceValue.Value }));
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtName.Text))
                return;

            try
            {
                // WindowsRegistry refuses names already listed or reserved to the host.
                _windowsRegistry.Add(txtName.Text.Trim(), txtValue.Text);
                LoadSequenceValues();
                // The boxes are cleared only after a successful add, so a refused entry stays in
                // place for correction.
                txtName.Text = txtValue.Text = string.Empty;
            }
            catch (Exception ex)
            {
                // A refused add is shown as a warning rather than an error.
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lvSequenceValues.SelectedItems.Count == 0)
                return;

            try
            {
                // Each selected row is removed by its name; an exception stops the loop and skips
                // the refresh below, so the list can still show names already removed.
                foreach (ListViewItem item in lvSequenceValues.SelectedItems)
                {
                    _windowsRegistry.Remove(item.Text);
                }
                LoadSequenceValues();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lvSequenceValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRemove.Enabled = lvSequenceValues.SelectedItems.Count > 0;
            // With several rows selected, the edit boxes keep their current text; only a single
            // selection fills them.
            if (lvSequenceValues.SelectedItems.Count == 1)
            {
                // SubItems[0] holds the name and SubItems[1] the value, in the order
                // LoadSequenceValues adds them.
                txtName.Text = lvSequenceValues.SelectedItems[0].SubItems[0].Text;
                txtValue.Text = lvSequenceValues.SelectedItems[0].SubItems[1].Text;
            }
        }

        private void InitializeComponent()
        {
            columnName = new ColumnHeader { Text = "Name", Width = 220 };
            columnValue = new ColumnHeader { Text = "Value", Width = 280 };
            lvSequenceValues = new ListView
            {
                Location = new Point(12, 12), Size = new Size(520, 260), View = View.Details, FullRowSelect = true,
                HideSelection = false, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            lvSequenceValues.Columns.AddRange(new[] { columnName, columnValue });
            lblName = new Label { Text = "Name", AutoSize = true, Location = new Point(12, 285), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            txtName = new TextBox { Location = new Point(12, 303), Size = new Size(200, 20), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            lblValue = new Label { Text = "Value", AutoSize = true, Location = new Point(222, 285), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            txtValue = new TextBox { Location = new Point(222, 303), Size = new Size(229, 20), Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            btnAdd = new Button { Text = "Add", Location = new Point(457, 301), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnRemove = new Button { Text = "Remove", Location = new Point(12, 340), Size = new Size(75, 23), Enabled = false, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnClose = new Button { Text = "Close", Location = new Point(457, 340), Size = new Size(75, 23), DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

            lvSequenceValues.SelectedIndexChanged += lvSequenceValues_SelectedIndexChanged;
            btnAdd.Click += btnAdd_Click;
            btnRemove.Click += btnRemove_Click;
            btnClose.Click += (s, e) => Close();

            SuspendLayout();
            Controls.AddRange(new Control[] { lvSequenceValues, lblName, txtName, lblValue, txtValue, btnAdd, btnRemove, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(544, 375);
            StartPosition = FormStartPosition.CenterScreen;
            Name = "FormAdvancedSettings";
            Load += FormAdvancedSettings_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
