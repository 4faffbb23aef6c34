/*
 * Shows a dialog for the 360 sync settings: users can change the sync interval, start a sync, or
 * start a full restore-and-sync. Both services come from the IoC container when the form is built.
 * On load, the form fills in localized text, reads the stored interval and places a fresh status
 * control in its panel. The interval is kept as a count of minutes but edited as a time of day in
 * the picker. It is written back only when the dialog closes. Both sync buttons first ask the API
 * whether a sync is already running, and pass the new sync's ID to the status control.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host.Administration.Properties;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Administration._360Sync
{
    public class _360SyncForm : Form
    {
        private readonly I360SyncApiService _360SyncApiService;
        private readonly I360SyncService _360SyncService;

        /// <summary>
        /// Interval in minutes as read at load time; the close handler compares the picker against
        /// it to decide whether to save.
        /// </summary>
        private int _currentSyncInterval;

        /// <summary>
        /// Made anew on each Load and disposed by the close handler right after Close.
        /// </summary>
        SyncStatusControl _syncStatusControl;

        private IContainer components;
        private TabControl tabControl;
        private TabPage tabPageSync;
        private TabPage tabPageRestore;
        private Button btnClose;
        private DateTimePicker dtSyncInterval;
        private Label lblSyncIntervalDescription;
        private Label lblSyncIntervalTitle;
        private GroupBox groupBox1;
        private Label lblFullSyncDescription;
        private PictureBox pbxFullSyncImage;
        private Button btnFullSync;
        private Label lblIntervalUnit;
        private Panel pnlSyncStatus;
        private Button btnSyncNow;

        public _360SyncForm()
        {
            InitializeComponent();
            _360SyncApiService = IoC.GetInstance().Get<I360SyncApiService>();
            _360SyncService = IoC.GetInstance().Get<I360SyncService>();
        }
        
        /// <summary>
        /// The interval is read before the status control is added, so a load error box appears
        /// before the panel is filled; clearing the panel removes anything already in it.
        /// </summary>
        private void _360SyncForm_Load(object sender, EventArgs e)
        {
            LoadResources();
            LoadSyncInterval();
            pnlSyncStatus.Controls.Clear();
            _syncStatusControl = new SyncStatusControl();
            pnlSyncStatus.Controls.Add(_syncStatusControl);
            _syncStatusControl.Focus();
        }

        /// <summary>
        /// Replaces the designer's default Portuguese texts and image with resource values, and
        /// adds a trailing colon to the unit label.
        /// </summary>
        private void LoadResources()
        {
            Text = "tormeTro Host";
            tabPageSync.Text = ResourceHelper.GetString("tabSynchronizationTitle");
            lblSyncIntervalDescription.Text = ResourceHelper.GetString("SyncIntervalDescription");
            lblSyncIntervalTitle.Text = ResourceHelper.GetString("lblSyncInterval");
            lblIntervalUnit.Text = ResourceHelper.GetString("lblIntervalUnit") +":";
            btnSyncNow.Text = ResourceHelper.GetString("SyncAction"); //Sincronizar
            tabPageRestore.Text = ResourceHelper.GetString("Restore"); // Restauração
            lblFullSyncDescription.Text = ResourceHelper.GetString("lblFullSyncDescription");
            btnFullSync.Text = ResourceHelper.GetString("btnRestoreAndSync");
            btnClose.Text = ResourceHelper.GetString("Close"); // Fechar
            pbxFullSyncImage.Image = Resources._360storage;
        }

        /// <summary>
        /// Minutes become a time on today's date, so 90 shows as 01.30 in the HH.mm picker. A value
        /// of 1440 or more rolls into the next day: 1500 shows as 01.00 and reads back as 60.
        /// </summary>
        private void LoadSyncInterval()
        {
            try
            {
                _currentSyncInterval = _360SyncService.GetSyncInterval();

                dtSyncInterval.Value = DateTime.Now.Date.AddMinutes(_currentSyncInterval);
            }
            catch (Exception ex)
            {
                // The baseline follows whatever the picker shows, so closing without edits saves nothing.
                _currentSyncInterval = GetMinutesInterval(dtSyncInterval.Value);

                MessageBox.Show($"{ResourceHelper.GetString("errorLoadingSyncInterval")}\r\n{ResourceHelper.GetString("Details")}: {ex}", ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The dialog closes whether or not the save succeeds; a save error is shown first.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                var minutesInterval = GetMinutesInterval(dtSyncInterval.Value);

                // The interval is only written when it differs from the loaded baseline. If
                // loading failed, the baseline is the picker's value, so only an edit is saved.
                if(minutesInterval != _currentSyncInterval)
                {
                    _360SyncService.SetSyncInterval(minutesInterval);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{ResourceHelper.GetString("errorOnSaveChanges")}.\r\n{ResourceHelper.GetString("Details")}: {ex}", ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Close();
            _syncStatusControl.Dispose();
        }

        /// <summary>
        /// Both "already running" and a start that reports no success lead to the same wait alert.
        /// Errors of either kind go to HandleHostApiException with the sync error text.
        /// </summary>
        private async void btnSyncNow_Click(object sender, EventArgs e)
        {
            try
            {
                var isProcessing = await _360SyncApiService.IsProcessing();
                if (!isProcessing)
                {
                    var result = await _360SyncApiService.StartSync();

                    if (result.Success)
                    {
                        _syncStatusControl.SignalNewSync(result.SyncInfoID);
                        return;
                    }
                }

                ShowOngoingSyncAlert();
                return;
            }
            catch(HostApiException hostEx)
            {
                HandleHostApiException(hostEx, ResourceHelper.GetString("ErrorStartingSync"));
            }
            catch (Exception ex)
            {
                HandleHostApiException(ex, ResourceHelper.GetString("ErrorStartingSync"));
            }
        }

        /// <summary>
        /// Follows the same steps as btnSyncNow_Click, but calls StartFullSync and reports errors
        /// with the restoration message.
        /// </summary>
        private async void btnFullSync_Click(object sender, EventArgs e)
        {
            try
            {
                var isProcessing = await _360SyncApiService.IsProcessing();
                if (!isProcessing)
                {
                    var result = await _360SyncApiService.StartFullSync();

                    if (result.Success)
                    {
                        _syncStatusControl.SignalNewSync(result.SyncInfoID);
                        return;
                    }
                }

                ShowOngoingSyncAlert();
                return;
            }
            catch (HostApiException hostEx)
            {
                HandleHostApiException(hostEx, ResourceHelper.GetString("ErrorStartingRestoration"));
            }
            catch (Exception ex)
            {
                HandleHostApiException(ex, ResourceHelper.GetString("ErrorStartingRestoration"));
            }
        }

        private void ShowOngoingSyncAlert()
        {
            MessageBox.Show(ResourceHelper.GetString("lblWaitOngoingSync"), ResourceHelper.GetString("lblWaitOngoingSyncTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Only a HostApiException of type HostApiNotFound gets the communication message, filled
        /// in with the API's name. Any other exception shows the given message plus the exception's
        /// Message.
        /// </summary>
        private void HandleHostApiException(Exception ex, string message)
        {
            if (ex is HostApiException && ((HostApiException)ex).Type == HostApiExceptionType.HostApiNotFound)
            {
                MessageBox.Show(string.Format(ResourceHelper.GetString("HostApiCommunicationErrorMessage"),"JalvaTec tormeTro Host Api"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show(message + "\r\n" + ResourceHelper.GetString("Details") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Uses only the hour and minute; the date and seconds are ignored. For example, 02:45
        /// gives 2*60+45 = 165.
        /// </summary>
        private int GetMinutesInterval(DateTime dateTime)
        {
            return ((dateTime.Hour * 60)+dateTime.Minute);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the Click and Load handlers. The picker uses a custom HH.mm
        /// format with up-down arrows, so only a time of day can be edited.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(_360SyncForm));
            tabControl = new TabControl();
            tabPageSync = new TabPage();
            btnSyncNow = new Button();
            pnlSyncStatus = new Panel();
            lblIntervalUnit = new Label();
            dtSyncInterval = new DateTimePicker();
            lblSyncIntervalDescription = new Label();
            lblSyncIntervalTitle = new Label();
            groupBox1 = new GroupBox();
            tabPageRestore = new TabPage();
            btnFullSync = new Button();
            lblFullSyncDescription = new Label();
            pbxFullSyncImage = new PictureBox();
            btnClose = new Button();
            tabControl.SuspendLayout();
            tabPageSync.SuspendLayout();
            tabPageRestore.SuspendLayout();
            ((ISupportInitialize)pbxFullSyncImage).BeginInit();
            SuspendLayout();
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabPageSync);
            tabControl.Controls.Add(tabPageRestore);
            tabControl.Location = new Point(12, 5);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(525, 200);
            tabControl.TabIndex = 0;
            // 
            // tabPageSync
            // 
            tabPageSync.BackColor = Color.Transparent;
            tabPageSync.Controls.Add(btnSyncNow);
            tabPageSync.Controls.Add(pnlSyncStatus);
            tabPageSync.Controls.Add(lblIntervalUnit);
            tabPageSync.Controls.Add(dtSyncInterval);
            tabPageSync.Controls.Add(lblSyncIntervalDescription);
            tabPageSync.Controls.Add(lblSyncIntervalTitle);
            tabPageSync.Controls.Add(groupBox1);
            tabPageSync.Location = new Point(4, 22);
            tabPageSync.Name = "tabPageSync";
            tabPageSync.Padding = new Padding(3);
            tabPageSync.Size = new Size(517, 174);
            tabPageSync.TabIndex = 0;
            tabPageSync.Text = "Sincronia";
            // 
            // btnSyncNow
            // 
            btnSyncNow.Location = new Point(67, 146);
            btnSyncNow.Name = "btnSyncNow";
            btnSyncNow.Size = new Size(108, 23);
            btnSyncNow.TabIndex = 212;
            btnSyncNow.Text = "Sincronizar";
            btnSyncNow.UseVisualStyleBackColor = true;
            btnSyncNow.Click += new EventHandler(btnSyncNow_Click);
            // 
            // pnlSyncStatus
            // 
            pnlSyncStatus.Location = new Point(3, 12);
            pnlSyncStatus.Name = "pnlSyncStatus";
            pnlSyncStatus.Size = new Size(236, 130);
            pnlSyncStatus.TabIndex = 210;
            // 
            // lblIntervalUnit
            // 
            lblIntervalUnit.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblIntervalUnit.Location = new Point(301, 106);
            lblIntervalUnit.Name = "lblIntervalUnit";
            lblIntervalUnit.Size = new Size(101, 13);
            lblIntervalUnit.TabIndex = 207;
            lblIntervalUnit.Text = "Intervalo em horas:";
            // 
            // dtSyncInterval
            // 
            dtSyncInterval.CustomFormat = "HH.mm";
            dtSyncInterval.Format = DateTimePickerFormat.Custom;
            dtSyncInterval.Location = new Point(407, 103);
            dtSyncInterval.Name = "dtSyncInterval";
            dtSyncInterval.ShowUpDown = true;
            dtSyncInterval.Size = new Size(52, 20);
            dtSyncInterval.TabIndex = 202;
            // 
            // lblSyncIntervalDescription
            // 
            lblSyncIntervalDescription.Location = new Point(249, 64);
            lblSyncIntervalDescription.Name = "lblSyncIntervalDescription";
            lblSyncIntervalDescription.Size = new Size(261, 40);
            lblSyncIntervalDescription.TabIndex = 201;
            lblSyncIntervalDescription.Text = "O sitema sincronizará os dados do tormeTro Portal 360 no intervalo de tempo definido abaixo.";
            lblSyncIntervalDescription.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblSyncIntervalTitle
            // 
            lblSyncIntervalTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblSyncIntervalTitle.Location = new Point(252, 33);
            lblSyncIntervalTitle.Name = "lblSyncIntervalTitle";
            lblSyncIntervalTitle.Size = new Size(258, 13);
            lblSyncIntervalTitle.TabIndex = 200;
            lblSyncIntervalTitle.Text = "Intervalo de sincronização";
            lblSyncIntervalTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            groupBox1.Location = new Point(239, 2);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(4, 165);
            groupBox1.TabIndex = 198;
            groupBox1.TabStop = false;
            // 
            // tabPageRestore
            // 
            tabPageRestore.BackColor = Color.Transparent;
            tabPageRestore.Controls.Add(btnFullSync);
            tabPageRestore.Controls.Add(lblFullSyncDescription);
            tabPageRestore.Controls.Add(pbxFullSyncImage);
            tabPageRestore.Location = new Point(4, 22);
            tabPageRestore.Name = "tabPageRestore";
            tabPageRestore.Padding = new Padding(3);
            tabPageRestore.Size = new Size(517, 174);
            tabPageRestore.TabIndex = 1;
            tabPageRestore.Text = "Restauração";
            // 
            // btnFullSync
            // 
            btnFullSync.Location = new Point(165, 87);
            btnFullSync.Name = "btnFullSync";
            btnFullSync.Size = new Size(179, 23);
            btnFullSync.TabIndex = 208;
            btnFullSync.Text = "Restaurar banco e sincronizar";
            btnFullSync.UseVisualStyleBackColor = true;
            btnFullSync.Click += new EventHandler(btnFullSync_Click);
            // 
            // lblFullSyncDescription
            // 
            lblFullSyncDescription.Location = new Point(53, 13);
            lblFullSyncDescription.Name = "lblFullSyncDescription";
            lblFullSyncDescription.Size = new Size(409, 31);
            lblFullSyncDescription.TabIndex = 200;
            lblFullSyncDescription.Text = "Ao executar a restauração, os dados sincronizados serão removidos e uma nova sincronização com o tormeTro 360 será executada.";
            lblFullSyncDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pbxFullSyncImage
            // 
            pbxFullSyncImage.Image = Resources.Load;
            pbxFullSyncImage.Location = new Point(7, 8);
            pbxFullSyncImage.Name = "pbxFullSyncImage";
            pbxFullSyncImage.Size = new Size(40, 36);
            pbxFullSyncImage.SizeMode = PictureBoxSizeMode.Zoom;
            pbxFullSyncImage.TabIndex = 207;
            pbxFullSyncImage.TabStop = false;
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(456, 207);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(77, 23);
            btnClose.TabIndex = 178;
            btnClose.Text = "Fechar";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // _360SyncForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(549, 238);
            Controls.Add(btnClose);
            Controls.Add(tabControl);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "_360SyncForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "tormeTro Host";
            Load += new EventHandler(_360SyncForm_Load);
            tabControl.ResumeLayout(false);
            tabPageSync.ResumeLayout(false);
            tabPageRestore.ResumeLayout(false);
            ((ISupportInitialize)pbxFullSyncImage).EndInit();
            ResumeLayout(false);
        }
    }
}
