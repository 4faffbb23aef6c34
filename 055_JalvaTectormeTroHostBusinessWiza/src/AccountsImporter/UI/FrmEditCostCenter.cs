/*
 * Edits one node of the step 5 tree. On opening, the dialog reads the selected node's key and
 * managers from step 5. The user then changes the code, the name and the manager list. On OK the
 * values are checked and written back with EditCostCenter. Managers are added through
 * FrmInsertManager, which gets the list box itself.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter.UI
{
    using JalvaTec.Core.Globalization;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that changes the selected cost center of the step 5 tree: its code, name and
    /// managers, kept as "[code] - name" with the managers joined by semicolons, as
    /// <see cref="FrmInsertCostCenters"/> adds them.
    /// </summary>
    public class FrmEditCostCenter : Form
    {
        private readonly IntermediateStep5 _intermediateStep5;
        private readonly string _key;
        private readonly TextBox txtCostCenterCode = new TextBox { Location = new Point(130, 12), Width = 220 };
        private readonly TextBox txtCostCenterName = new TextBox { Location = new Point(130, 40), Width = 220 };
        private readonly ListBox lstManagers = new ListBox { Location = new Point(12, 92), Size = new Size(250, 95) };

        public FrmEditCostCenter(IntermediateStep5 intermediateStep5)
        {
            GlobalizationSettings.InitializeCulture();
            _intermediateStep5 = intermediateStep5;
            // Taken once on opening; BtnOK_Click compares the new key with it, so saving an
            // unchanged key is not counted as a clash with itself.
            _key = intermediateStep5.GetKeyNodeSelected();

            Text = ResourceHelper.GetString("EditAccount");
            ClientSize = new Size(370, 235);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            Button btnAdd = new Button { Location = new Point(270, 92), Width = 88, Text = ResourceHelper.GetString("Add") };
            Button btnRemove = new Button { Location = new Point(270, 122), Width = 88, Text = ResourceHelper.GetString("Remove") };
            Button btnOK = new Button { Location = new Point(190, 200), Width = 80, Text = ResourceHelper.GetString("OK") };
            Button btnCancel = new Button { Location = new Point(278, 200), Width = 80, Text = ResourceHelper.GetString("Cancel"), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[]
            {
                new Label { Location = new Point(12, 15), AutoSize = true, Text = ResourceHelper.GetString("CostAccountCode") + ":" },
                txtCostCenterCode,
                new Label { Location = new Point(12, 43), AutoSize = true, Text = ResourceHelper.GetString("AccountName") + ":" },
                txtCostCenterName,
                new Label { Location = new Point(12, 72), AutoSize = true, Text = ResourceHelper.GetString("Manager.ShortNamePlural") + ":" },
                lstManagers, btnAdd, btnRemove, btnOK, btnCancel
            });
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            // The key is "[code] - name".
            txtCostCenterCode.Text = _key.Substring(1, _key.IndexOf("]", StringComparison.Ordinal) - 1);
            // The name starts 4 characters after "]", past "] - ". For "[01.002] - Sales", "]" is
            // at index 7, so the code is Substring(1, 6) = "01.002" and the name starts at index
            // 11, giving "Sales".
            txtCostCenterName.Text = _key.Substring(_key.IndexOf("]", StringComparison.Ordinal) + 4);
            // The managers come as one string joined by ";"; RemoveEmptyEntries makes an empty
            // string give an empty list.
            foreach (string manager in intermediateStep5.GetManagers().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                lstManagers.Items.Add(manager);
            }

            btnAdd.Click += (sender, e) =>
            {
                // The manager dialog adds to the list box directly; nothing reaches step 5 until
                // OK.
                FrmInsertManager frmInsertManager = new FrmInsertManager(lstManagers);
                frmInsertManager.ShowInTaskbar = false;
                frmInsertManager.ShowDialog();
            };
            btnRemove.Click += (sender, e) => lstManagers.Items.Remove(lstManagers.SelectedItem);
            btnOK.Click += BtnOK_Click;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // A name of only spaces is refused; the dialog stays open because DialogResult is not
            // set.
            if (txtCostCenterName.Text.Trim() == "")
            {
                MessageBox.Show(ResourceHelper.GetString("InvalitedValueFromCostCenterName"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A blank code skips this check and gives the key "[] - name". Otherwise FindCode gets
            // the bracketed code and the new name, and false stops with the warning that the code
            // belongs to another cost center.
            if (txtCostCenterCode.Text.Trim() != "" && !_intermediateStep5.FindCode("[" + txtCostCenterCode.Text + "]", txtCostCenterName.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("InvalidCodeBelongOtherCostCenter"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The key is built from the untrimmed text, so spaces typed around the code or the
            // name stay in the key.
            string key = "[" + txtCostCenterCode.Text + "] - " + txtCostCenterName.Text;
            if (key != _key && _intermediateStep5.CostCenterExists(key))
            {
                MessageBox.Show(ResourceHelper.GetString("CostCenterExistsPleaseTypeOtherNameAndCode"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // For example, the items "a" and "b" give "a;b", and an empty list gives "".
            string managers = string.Empty;
            foreach (object manager in lstManagers.Items)
            {
                managers += (managers.Length > 0 ? ";" : string.Empty) + manager;
            }
            _intermediateStep5.EditCostCenter(key, managers);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
