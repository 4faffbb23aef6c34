/*
 * Lets the user pick the domain sync interval as hours and minutes on an up-down picker, kept
 * between 60 and 1440 minutes, and queue an immediate normal or full sync. The picker writes its
 * value straight into the SyncSettings of the DomainConnectionSettings passed to the constructor,
 * so the caller sees the change through that same object. Load reads the current interval into the
 * picker and registers the picker with the hosting DomainSyncConfigurationForm, reached through
 * Parent.Parent. Both sync buttons first make that form save pending changes, then call
 * SyncExecutionApiService.ForceSyncNow, and they differ only in the flag they pass.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    public class ConfigSyncInterval : UserControl
    {
        /// <summary>
        /// Shared with the caller: the picker handler writes SyncInterval into it, and both sync
        /// requests send it unchanged.
        /// </summary>
        private readonly DomainConnectionSettings _domainConnectionSettings;
        private readonly SyncExecutionApiService _syncApiHelper;
        /// <summary>
        /// Bounds in minutes applied by dateTimePicker1_ValueChanged; the lower bound also serves
        /// as the minutes-per-hour factor in GetMinutesInterval.
        /// </summary>
        private const int MIN_SYNC_INTERVAL_MINUTES = 60;
        private const int MAX_SYNC_INTERVAL_MINUTES = 1440;

        private IContainer components = null;
        private GroupBox Printer;
        private Label lblTitle;
        private Label lblDescription;
        private Label lblResume;
        private DateTimePicker dateTimePicker1;
        private Button btnSyncNow;
        private Label lblSetSyncTime;
        private Button btnExecuteFullSync;
        private GroupBox groupBox1;
        private Label lblFullSyncDescription;

        /// <summary>
        /// InitializeComponent must run before SetResources because it creates the labels and
        /// buttons whose text is set there, so the designer's Portuguese text is always replaced by
        /// the resource strings.
        /// </summary>
        public ConfigSyncInterval(DomainConnectionSettings domainConnectionSettings)
        {
            this._syncApiHelper = new SyncExecutionApiService();
            this._domainConnectionSettings = domainConnectionSettings;
            InitializeComponent();
            SetResources();
        }

        private void SetResources()
        {
            this.lblTitle.Text = ResourceHelper.GetString("SyncIntervalTabTitle");
            this.lblDescription.Text = ResourceHelper.GetString("SyncIntervalTabDescription");
            this.lblResume.Text = ResourceHelper.GetString("DailySyncDescription");
            this.lblSetSyncTime.Text = ResourceHelper.GetString("SetDailySyncTimeLabel");
            this.btnSyncNow.Text = ResourceHelper.GetString("SyncNowButton");
            this.lblFullSyncDescription.Text = ResourceHelper.GetString("ExecuteFullSyncDescription");
            this.btnExecuteFullSync.Text = ResourceHelper.GetString("ExecuteFullSync");
        }

        private void ConfigSyncInterval_Load(object sender, EventArgs e)
        {
            // The sync buttons are usable only when the form is not editing a new domain; the cast
            // expects this control to sit two levels below a DomainSyncConfigurationForm and
            // throws InvalidCastException otherwise.
            this.btnSyncNow.Enabled = !((DomainSyncConfigurationForm)this.Parent.Parent).IsNewDomain;
            this.btnExecuteFullSync.Enabled = !((DomainSyncConfigurationForm)this.Parent.Parent).IsNewDomain;
            // Assigning the stored interval raises ValueChanged when it differs from the picker's
            // current value, so an out-of-range stored interval is clamped and written back to the
            // settings before the picker is registered.
            this.dateTimePicker1.Value = GetDateTimeFromMinutes(_domainConnectionSettings.SyncSettings.SyncInterval);
            ((DomainSyncConfigurationForm)this.ParentForm).RegisterControllers(this.dateTimePicker1);
        }

        /// <summary>
        /// Clamps the picked time to the allowed range and stores it as minutes. Example: 00.45
        /// gives 45, which is below 60, so the picker is reset to 01.00; that assignment raises
        /// this handler again with 60, which is in range, and both calls then store 60. Reading the
        /// picker again on the last line, rather than reusing minutesInterval, is what makes the
        /// clamped value the one stored.
        /// </summary>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            int minutesInterval = GetMinutesInterval(this.dateTimePicker1.Value);

            if (minutesInterval > MAX_SYNC_INTERVAL_MINUTES)
                this.dateTimePicker1.Value = GetDateTimeFromMinutes(MAX_SYNC_INTERVAL_MINUTES);

            if (minutesInterval < MIN_SYNC_INTERVAL_MINUTES)
                this.dateTimePicker1.Value = GetDateTimeFromMinutes(MIN_SYNC_INTERVAL_MINUTES);

            _domainConnectionSettings.SyncSettings.SyncInterval = GetMinutesInterval(this.dateTimePicker1.Value);
        }

        /// <summary>
        /// Uses only the time of day: 02.30 gives 2 * 60 + 30 = 150, and the date part is ignored.
        /// </summary>
        private int GetMinutesInterval(DateTime dateTime)
        {
            return (dateTime.Hour * MIN_SYNC_INTERVAL_MINUTES) + dateTime.Minute;
        }

        /// <summary>
        /// Returns today's midnight plus the given minutes, so 150 becomes today at 02:30; only the
        /// time part matters to the picker's HH.mm format.
        /// </summary>
        private DateTime GetDateTimeFromMinutes(int minutes)
        {
            DateTime dateTime = DateTime.Now;
            dateTime = dateTime.Date;
            return dateTime.AddMinutes(minutes);
        }

        /// <summary>
        /// Queues a normal sync by calling ForceSyncNow with false. Unsaved changes, shown by an
        /// enabled Apply button, must be saved first: OK saves through SaveChanges(false) and
        /// disables Apply, while Cancel ends the click without contacting the service.
        /// </summary>
        private void btnSyncNow_Click(object sender, EventArgs e)
        {
            if (_syncApiHelper == null) return;

            if(((DomainSyncConfigurationForm)this.Parent.Parent).btnApply.Enabled)
            {
                if (MessageBox.Show(
                   ResourceHelper.GetString("MustApplySettingsMessage"),
                   string.Empty,
                   MessageBoxButtons.OKCancel,
                   MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    ((DomainSyncConfigurationForm)this.Parent.Parent).SaveChanges(false);
                }
                else
                {
                    return;
                }

                ((DomainSyncConfigurationForm)this.Parent.Parent).btnApply.Enabled = false;
            }

            try
            {
                // When the service reports a sync in progress, both Yes and No go on to queue the
                // sync; only Cancel stops.
                if (_syncApiHelper.IsProcessing())
                {
                    if (MessageBox.Show(
                        ResourceHelper.GetString("OngoingProcessMessage"),
                        ResourceHelper.GetString("OngoingProcessMessageTitle"),
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return;
                    }
                    else
                    {
                        _syncApiHelper.ForceSyncNow(this._domainConnectionSettings, false);
                    }
                }
                else
                {
                    _syncApiHelper.ForceSyncNow(this._domainConnectionSettings, false);
                }

                MessageBox.Show(
                    ResourceHelper.GetString("SyncNowConfirmationMessage"),
                    ResourceHelper.GetString("Warning"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                // After a successful request both sync buttons stay disabled; in this code only
                // Load sets them otherwise.
                this.btnExecuteFullSync.Enabled = false;
                this.btnSyncNow.Enabled = false;
            }
            catch (Domain.Exceptions.HostApiException apiEx)
            {
                // HostApiNotFound gets the communication-error message with the API name filled
                // in; any other HostApiException shows the queueing error with the exception
                // message appended.
                if(apiEx.Type == Domain.Exceptions.HostApiExceptionType.HostApiNotFound)
                    MessageBox.Show(
                            string.Format(ResourceHelper.GetString("HostApiCommunicationErrorMessage"), "JalvaTec tormeTro Host Api"),
                            ResourceHelper.GetString("Error"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                else
                    MessageBox.Show(
                            string.Format(
                                ResourceHelper.GetString("ErrorQueueingSync") + "\r\n" + ResourceHelper.GetString("Details") + ": " + apiEx.Message,
                            "JalvaTec tormeTro Host Api"),
                            ResourceHelper.GetString("Error"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Any other failure shows its stack trace as the message text and its message as
                // the caption.
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Follows the same flow as btnSyncNow_Click, except that ForceSyncNow receives true to
        /// request a full sync.
        /// </summary>
        private void btnExecuteFullSync_Click(object sender, EventArgs e)
        {
            if (_syncApiHelper == null) return;

            if (((DomainSyncConfigurationForm)this.Parent.Parent).btnApply.Enabled)
            {
                if (MessageBox.Show(
                   ResourceHelper.GetString("MustApplySettingsMessage"),
                   string.Empty,
                   MessageBoxButtons.OKCancel,
                   MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    ((DomainSyncConfigurationForm)this.Parent.Parent).SaveChanges(false);
                }
                else
                {
                    return;
                }

                ((DomainSyncConfigurationForm)this.Parent.Parent).btnApply.Enabled = false;
            }


            try
            {
                if (_syncApiHelper.IsProcessing())
                {
                    if (MessageBox.Show(
                        ResourceHelper.GetString("OngoingProcessMessage"),
                        ResourceHelper.GetString("OngoingProcessMessageTitle"),
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return;
                    }
                    else
                    {
                        _syncApiHelper.ForceSyncNow(this._domainConnectionSettings, true);
                    }
                }
                else
                {
                    _syncApiHelper.ForceSyncNow(this._domainConnectionSettings, true);
                }

                MessageBox.Show(
                    ResourceHelper.GetString("SyncNowConfirmationMessage"),
                    ResourceHelper.GetString("Warning"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                this.btnExecuteFullSync.Enabled = false;
                this.btnSyncNow.Enabled = false;
            }
            catch (Domain.Exceptions.HostApiException apiEx)
            {
                if (apiEx.Type == Domain.Exceptions.HostApiExceptionType.HostApiNotFound)
                    MessageBox.Show(
                            string.Format(ResourceHelper.GetString("HostApiCommunicationErrorMessage"), "JalvaTec tormeTro Host Api"),
                            ResourceHelper.GetString("Error"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                else
                    MessageBox.Show(
                            string.Format(
                                ResourceHelper.GetString("ErrorQueueingSync") + "\r\n" + ResourceHelper.GetString("Details") + ": " + apiEx.Message,
                            "JalvaTec tormeTro Host Api"),
                            ResourceHelper.GetString("Error"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Designer layout. The picker uses the custom HH.mm format with ShowUpDown, so the user
        /// edits only hours and minutes. ValueChanged, both button clicks and Load are wired here,
        /// and SetResources later replaces the Portuguese texts.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigSyncInterval));
            this.Printer = new GroupBox();
            this.lblTitle = new Label();
            this.lblDescription = new Label();
            this.lblResume = new Label();
            this.dateTimePicker1 = new DateTimePicker();
            this.btnSyncNow = new Button();
            this.lblSetSyncTime = new Label();
            this.btnExecuteFullSync = new Button();
            this.groupBox1 = new GroupBox();
            this.lblFullSyncDescription = new Label();
            this.SuspendLayout();
            // 
            // Printer
            // 
            this.Printer.Location = new Point(16, 79);
            this.Printer.Name = "Printer";
            this.Printer.Size = new Size(467, 10);
            this.Printer.TabIndex = 89;
            this.Printer.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new Point(13, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(132, 13);
            this.lblTitle.TabIndex = 88;
            this.lblTitle.Text = "Intervalo de Sincronia";
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new Point(23, 39);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(459, 50);
            this.lblDescription.TabIndex = 87;
            this.lblDescription.Text = "Defina o intervalo de tempo em que a sincronia ocorrerá.";
            // 
            // lblResume
            // 
            this.lblResume.Location = new Point(16, 111);
            this.lblResume.Name = "lblResume";
            this.lblResume.Size = new Size(468, 50);
            this.lblResume.TabIndex = 90;
            this.lblResume.Text = resources.GetString("lblResume.Text");
            this.lblResume.TextAlign = ContentAlignment.TopCenter;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "HH.mm";
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new Point(222, 213);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Size = new Size(52, 20);
            this.dateTimePicker1.TabIndex = 92;
            this.dateTimePicker1.ValueChanged += new EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // btnSyncNow
            // 
            this.btnSyncNow.Location = new Point(198, 263);
            this.btnSyncNow.Name = "btnSyncNow";
            this.btnSyncNow.Size = new Size(99, 23);
            this.btnSyncNow.TabIndex = 93;
            this.btnSyncNow.Text = "Sincronizar Agora";
            this.btnSyncNow.UseVisualStyleBackColor = true;
            this.btnSyncNow.Click += new EventHandler(this.btnSyncNow_Click);
            // 
            // lblSetSyncTime
            // 
            this.lblSetSyncTime.Location = new Point(16, 194);
            this.lblSetSyncTime.Name = "lblSetSyncTime";
            this.lblSetSyncTime.Size = new Size(468, 13);
            this.lblSetSyncTime.TabIndex = 94;
            this.lblSetSyncTime.Text = "Defina o intervalo de tempo em que ocorrerá a sincronia:";
            this.lblSetSyncTime.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnExecuteFullSync
            // 
            this.btnExecuteFullSync.Location = new Point(156, 382);
            this.btnExecuteFullSync.Name = "btnExecuteFullSync";
            this.btnExecuteFullSync.Size = new Size(189, 23);
            this.btnExecuteFullSync.TabIndex = 95;
            this.btnExecuteFullSync.Text = "Executar Sincronia Completa";
            this.btnExecuteFullSync.UseVisualStyleBackColor = true;
            this.btnExecuteFullSync.Click += new EventHandler(this.btnExecuteFullSync_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new Point(15, 303);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(467, 10);
            this.groupBox1.TabIndex = 90;
            this.groupBox1.TabStop = false;
            // 
            // lblFullSyncDescription
            // 
            this.lblFullSyncDescription.Location = new Point(16, 329);
            this.lblFullSyncDescription.Name = "lblFullSyncDescription";
            this.lblFullSyncDescription.Size = new Size(468, 50);
            this.lblFullSyncDescription.TabIndex = 96;
            this.lblFullSyncDescription.Text = "Ao executar a sincronia completa o cache de sincronia será limpo e uma nova sincronia com o domínio será executada";
            this.lblFullSyncDescription.TextAlign = ContentAlignment.TopCenter;
            // 
            // ConfigSyncInterval
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblFullSyncDescription);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnExecuteFullSync);
            this.Controls.Add(this.lblSetSyncTime);
            this.Controls.Add(this.btnSyncNow);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.lblResume);
            this.Controls.Add(this.Printer);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblDescription);
            this.Name = "ConfigSyncInterval";
            this.Size = new Size(500, 445);
            this.Load += new EventHandler(this.ConfigSyncInterval_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
