/*
 * Lets an operator pick a folder to export host data into, or a recovery file to restore from, and
 * then runs the matching RecoveryManager call. Both actions go through Run, which creates a new
 * RecoveryManager for each click, disposes it afterwards and reports the outcome in a message box.
 * The browse buttons only fill the text boxes. The export and restore handlers read those boxes,
 * do nothing when they are blank, and pass on the trimmed text. A restore asks for confirmation
 * first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using tormeTro.Host.Application.Recovery;

namespace JalvaTec.tormeTro.Host.Administration.Recovery
{
    /// <summary>
    /// Backup of the host: exports the host and cache parameters, domain connections, HTTP
    /// credentials, SNMP entries, printers and registry values to HostRecovery.nhb in a chosen
    /// folder (RecoveryManager.ExportData), and restores them from such a file (ImportData).
    /// </summary>
    public class RecoveryForm : Form
    {
        private Label lblExport;
        private TextBox txtExportFolder;
        private Button btnBrowseFolder;
        private Button btnExport;
        private Label lblImport;
        private TextBox txtImportFile;
        private Button btnBrowseFile;
        private Button btnImport;
        private Button btnClose;

        public RecoveryForm()
        {
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            // Only these texts are localized; the export label and the export and browse buttons
            // keep the English texts set in InitializeComponent.
            Text = ResourceHelper.GetString("BackupHost");
            btnImport.Text = ResourceHelper.GetString("Restore");
            lblImport.Text = ResourceHelper.GetString("ImportData") + ":";
            btnClose.Text = ResourceHelper.GetString("Close");
        }

        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtExportFolder.Text = dialog.SelectedPath;
            }
        }

        private void btnBrowseFile_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Host recovery (*.nhb)|*.nhb", Multiselect = false })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtImportFile.Text = dialog.FileName;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtExportFolder.Text))
                return;

            // The folder is trimmed only when it is passed on; the text box keeps what was typed.
            Run(manager => manager.ExportData(txtExportFolder.Text.Trim()));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtImportFile.Text))
                return;

            // Cancel, or closing the confirmation box, returns without calling RecoveryManager.
            if (MessageBox.Show(ResourceHelper.GetString("Restore") + ": " + txtImportFile.Text + "?", Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;

            Run(manager => manager.ImportData(txtImportFile.Text.Trim()));
        }

        /// <summary>
        /// RecoveryManager wraps every failure with a localized message; the inner one says what
        /// failed.
        /// </summary>
        private void Run(Action<RecoveryManager> action)
        {
            try
            {
                // The finally block resets the cursor, so it reverts after success and failure
                // alike.
                Cursor.Current = Cursors.WaitCursor;
                // Each click gets its own manager, and it is disposed before the success message
                // appears, so a failure during disposal is reported as an error.
                using (var manager = new RecoveryManager())
                {
                    action(manager);
                }
                // An export shows the same success text as a restore.
                MessageBox.Show(ResourceHelper.GetString("ImportSuccessfullyFinished"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Only one level of inner exception is added: the outer message, then a newline,
                // then the inner message.
                MessageBox.Show(ex.Message + (ex.InnerException == null ? string.Empty : Environment.NewLine + ex.InnerException.Message), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            lblExport = new Label { AutoSize = true, Location = new Point(12, 15), Text = "Export to folder:" };
            txtExportFolder = new TextBox { Location = new Point(12, 35), Size = new Size(330, 20) };
            btnBrowseFolder = new Button { Text = "...", Location = new Point(348, 33), Size = new Size(30, 23) };
            btnExport = new Button { Text = "Export", Location = new Point(384, 33), Size = new Size(75, 23) };
            lblImport = new Label { AutoSize = true, Location = new Point(12, 75), Text = "Import data:" };
            txtImportFile = new TextBox { Location = new Point(12, 95), Size = new Size(330, 20) };
            btnBrowseFile = new Button { Text = "...", Location = new Point(348, 93), Size = new Size(30, 23) };
            btnImport = new Button { Text = "Restore", Location = new Point(384, 93), Size = new Size(75, 23) };
            btnClose = new Button { Text = "Close", Location = new Point(384, 140), Size = new Size(75, 23), DialogResult = DialogResult.OK };

            btnBrowseFolder.Click += btnBrowseFolder_Click;
            btnBrowseFile.Click += btnBrowseFile_Click;
            btnExport.Click += btnExport_Click;
            btnImport.Click += btnImport_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblExport, txtExportFolder, btnBrowseFolder, btnExport, lblImport, txtImportFile, btnBrowseFile, btnImport, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(471, 175);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "RecoveryForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
