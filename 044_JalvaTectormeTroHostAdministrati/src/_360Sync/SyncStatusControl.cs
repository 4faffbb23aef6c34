/*
 * Shows the state of the most recent 360 sync run in a small panel with an icon, a status text or
 * link, and a date line, and keeps it current by polling. The Load handler makes the first poll,
 * and after that a threading timer calls TimerStatus_Elapsed, which stops itself, reads the latest
 * execution record through a fresh unit of work, and rearms. It polls every 500 ms while a run is
 * in flight or changing, then waits out the configured sync interval in lazy mode. SignalNewSync
 * lets other code force fast polling until a given execution ID turns up. State in _lastSyncInfo
 * is shared with the link-click handler under one static lock.
 */
using System.Globalization;
using System.Threading;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Administration.Properties;
using JalvaTec.tormeTro.Host.Administration.UI;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper;

namespace JalvaTec.tormeTro.Host.Administration._360Sync
{
    public class SyncStatusControl : System.Windows.Forms.UserControl
    {
        #region Campos Privados
        /// <summary>
        /// Set once by Dispose; the next timer callback sees it and disposes the timer, since
        /// Dispose itself never touches _timerSyncStatus.
        /// </summary>
        private bool _disposed;
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        /// <summary>
        /// Execution seen on the previous poll: HasPendingSync compares against it,
        /// GetIntervalUntilNextSync measures from its FinalDateTime, and the link handler reads it.
        /// </summary>
        private _360SyncExecutionInfo _lastSyncInfo;
        private readonly string _shortDateTimeFormatPattern;
        /// <summary>
        /// A System.Threading.Timer, so callbacks after the first Load-driven one run on pool
        /// threads, not the UI thread.
        /// </summary>
        private readonly Timer _timerSyncStatus;
        /// <summary>
        /// Static, so one lock is shared by every instance of this control as well as by polling
        /// and link clicks.
        /// </summary>
        private static readonly object _padlock = new object();
        /// <summary>
        /// Together with _flaggedSyncInfoID, this keeps polling fast after SignalNewSync until the
        /// newest execution has the flagged ID.
        /// </summary>
        private bool _newPendingSyncFlag;
        private int _flaggedSyncInfoID;
        /// <summary>
        /// Number of enum names minus two; the two are matched by Starting and Finished, which
        /// GetStepResource shows without a step counter.
        /// </summary>
        private readonly int _totalSteps;
        #endregion

        #region Controles
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel lblSyncStatusLink;
        private System.Windows.Forms.Label lblSyncStatusText;
        private System.Windows.Forms.Label lblLastSync;
        private System.Windows.Forms.PictureBox pbxSyncStatusImage;
        #endregion

        #region Propriedades Gerais
        /// <summary>
        /// When UpdateSyncStatus sets this, the next rearm waits for the sync interval instead of
        /// 500 ms; SetLazyTimer clears it again.
        /// </summary>
        private bool LazyRefreshEnabled { get; set; }
        #endregion

        #region Construtores
        public SyncStatusControl()
        {
            InitializeComponent();

            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();

            // Created with no due time, so nothing fires until the first Change call in
            // TimerStatus_Elapsed.
            _timerSyncStatus = new Timer(TimerStatus_Elapsed);
            // Captured once, so a culture change after construction does not affect the dates
            // shown.
            _shortDateTimeFormatPattern = GetDateTimeFormatPattern();

            LazyRefreshEnabled = false;

            _newPendingSyncFlag = false;

            _totalSteps = System.Enum.GetNames(typeof(_360SyncStep)).Length - 2;
        }

        #endregion

        #region Eventos

        private void SyncStatusControl_Load(object sender, System.EventArgs e)
        {
            // The first poll runs on the UI thread and also starts the timer.
            TimerStatus_Elapsed(null);
        }

        /// <summary>
        /// Builds the processing text: a "step X of Y" line, a line break, then the step
        /// description. Starting, Finished and unknown steps get no counter.
        /// </summary>
        private string GetStepResource(_360SyncStep currentStep)
        {
            // The displayed number is the enum value minus one, so a step whose underlying value
            // is 2 shows as step 1 of _totalSteps.
            var stepNumber = (int) currentStep - 1;
            var stepString = string.Format(ResourceHelper.GetString("StepXOfY"), stepNumber, _totalSteps) + "\r\n";

            switch (currentStep)
            {
                case _360SyncStep.Starting:
                    return ResourceHelper.GetString("BegginingSync");
                case _360SyncStep.Finished:
                    return ResourceHelper.GetString("FinishingSync");
                case _360SyncStep.ResettingDB:
                    return stepString + ResourceHelper.GetString("RestoringDB");
                case _360SyncStep.ServerSettings:
                    return stepString + ResourceHelper.GetString("SyncingServerSettings");
                case _360SyncStep.ServerParameters:
                    return stepString + ResourceHelper.GetString("SyncingServerParameters");
                case _360SyncStep.Accounts:
                    return stepString + ResourceHelper.GetString("SyncingAccounts");
                case _360SyncStep.UserDomains:
                    return stepString + ResourceHelper.GetString("SyncingUserDomains");
                case _360SyncStep.UserDomainRules:
                    return stepString + ResourceHelper.GetString("SyncingUserDomainRules");
                case _360SyncStep.Users:
                    return stepString + ResourceHelper.GetString("SyncingUsers");
                case _360SyncStep.MergedUsers:
                    return stepString + ResourceHelper.GetString("SyncingMergedUsers");
                case _360SyncStep.UserGroups:
                    return stepString + ResourceHelper.GetString("SyncingUserGroups");
                case _360SyncStep.UserSelectableAccounts:
                    return stepString + ResourceHelper.GetString("SyncingUserSelectableAccounts");
                case _360SyncStep.Printers:
                    return stepString + ResourceHelper.GetString("SyncingPrinters");
                case _360SyncStep.PrinterCostGroups:
                    return stepString + ResourceHelper.GetString("SyncingPrinterCostGroups");
                case _360SyncStep.DisablePrinterAccountingRules:
                    return stepString + ResourceHelper.GetString("SyncingDisablePrinterAccountingRules");
                case _360SyncStep.PrintApplications:
                    return stepString + ResourceHelper.GetString("SyncingPrintApplications");
                case _360SyncStep.Policies:
                    return stepString + ResourceHelper.GetString("SyncingPolicies");
                case _360SyncStep.PolicyMembers:
                    return stepString + ResourceHelper.GetString("SyncingPolicyMembers");
                case _360SyncStep.SendPhysicalIdentifiers:
                    return stepString + ResourceHelper.GetString("SyncingPhysicalIdentifiers");
                case _360SyncStep.QuotaInfo:
                    return stepString + ResourceHelper.GetString("SyncingQuotaInfo");
                case _360SyncStep.Quotas:
                    return stepString + ResourceHelper.GetString("SyncingQuotas");
                case _360SyncStep.ScanFlowLicenseDevices:
                    return stepString + ResourceHelper.GetString("SyncScanFlowLicenseDevices");
                case _360SyncStep.ScanFlows:
                    return stepString + ResourceHelper.GetString("SyncingScanFlows");
                case _360SyncStep.ScanFlowMembers:
                    return stepString + ResourceHelper.GetString("SyncingScanFlowMembers");
                case _360SyncStep.ScanFlowFtpSettings:
                    return stepString + ResourceHelper.GetString("SyncingScanFlowFtpSettings");
                case _360SyncStep.ScanFlowSharePointSettings:
                    return stepString + ResourceHelper.GetString("SyncingScanFlowSharePointSettings");
                case _360SyncStep.SaveTonerRules:
                    return stepString + ResourceHelper.GetString("SyncingSaveTonerRules");
                case _360SyncStep.SaveTonerRuleMembers:
                    return stepString + ResourceHelper.GetString("SyncingSaveTonerRuleMembers");
                default:
                    return string.Empty;
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Forces an immediate poll and fast polling until the newest execution's ID equals
        /// syncInfoID, after which HasPendingSync clears the flag.
        /// </summary>
        public void SignalNewSync(int syncInfoID)
        {
            _newPendingSyncFlag = true;
            _flaggedSyncInfoID = syncInfoID;
            LazyRefreshEnabled = false;
            TimerStatus_Elapsed(null);
        }

        /// <summary>
        /// Timer callback and manual refresh entry point. It stops the timer first so a slow update
        /// cannot overlap with the next tick, then decides how to rearm.
        /// </summary>
        private void TimerStatus_Elapsed(object state)
        {
            _timerSyncStatus.Change(Timeout.Infinite, Timeout.Infinite);

            // Disposal is finished here rather than in Dispose, so the timer is only released from
            // inside its own callback.
            if (_disposed)
            {
                _timerSyncStatus.Dispose();
                return;
            }

            UpdateSyncStatus();

            // With lazy mode on, the next tick is computed from the sync interval; otherwise it
            // polls again every 500 ms.
            if (LazyRefreshEnabled)
                SetLazyTimer();
            else
                _timerSyncStatus.Change(System.TimeSpan.FromMilliseconds(500), System.TimeSpan.FromMilliseconds(500));
        }

        /// <summary>
        /// Schedules the next poll for when the next sync is due. It clears the lazy flag so the
        /// following tick goes back to fast polling unless UpdateSyncStatus sets it again.
        /// </summary>
        private void SetLazyTimer()
        {
            LazyRefreshEnabled = false;

            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                // The parameter is stored as text and parsed as whole minutes.
                int syncIntervalMinutes = int.Parse(uow.Parameters.Retrieve(ParameterType.SyncIntervalMinutes).ParameterValue);
                int minutesUntilNextSync = GetIntervalUntilNextSync(syncIntervalMinutes);

                // Example: interval 30, last run finished 12.7 minutes ago, giving 30 − 12 = 18
                // minutes. If the sync is already due (zero or less), it polls every 500 ms.
                if (minutesUntilNextSync > 0)
                    _timerSyncStatus.Change(System.TimeSpan.FromMinutes(minutesUntilNextSync), System.TimeSpan.FromMinutes(minutesUntilNextSync));
                else
                    _timerSyncStatus.Change(System.TimeSpan.FromMilliseconds(500), System.TimeSpan.FromMilliseconds(500));
            }
        }

        /// <summary>
        /// Reads the newest execution and picks a view by its status. A run that has finished and
        /// is not waited on turns on lazy mode. Any exception, including one from the data layer,
        /// switches to the error view.
        /// </summary>
        private void UpdateSyncStatus()
        {
            try
            {
                lock (_padlock)
                {
                    _360SyncExecutionInfo lastSyncExecutionInfo;

                    using (var uow = _host360UnitOfWorkFactory.Create())
                        lastSyncExecutionInfo = uow._360SyncExecutionsInfo.GetLastSyncExecutionInfo();

                    if (lastSyncExecutionInfo != null)
                    {
                        switch (lastSyncExecutionInfo.Status)
                        {
                            case _360SyncStatus.Processing:
                                SetProcessingStatusView(lastSyncExecutionInfo);
                                break;
                            case _360SyncStatus.Success:
                                SetSuccessStatusView(lastSyncExecutionInfo);
                                break;
                            case _360SyncStatus.Failed:
                                // Failed and aborted views also need the last successful run,
                                // which takes a second unit of work.
                                using (var uow = _host360UnitOfWorkFactory.Create())
                                    SetFailureStatusView(lastSyncExecutionInfo,
                                        uow._360SyncExecutionsInfo.GetLastSuccessfulSyncExecutionInfo());
                                break;
                            case _360SyncStatus.Aborted:
                                using (var uow = _host360UnitOfWorkFactory.Create())
                                    SetAbortedStatusView(lastSyncExecutionInfo,
                                        uow._360SyncExecutionsInfo.GetLastSuccessfulSyncExecutionInfo());
                                break;
                        }

                        // Lazy mode is only turned on from here, so while no execution exists the
                        // control keeps polling every 500 ms.
                        if (lastSyncExecutionInfo.HasFinished() && !HasPendingSync(lastSyncExecutionInfo))
                            LazyRefreshEnabled = true;

                        _lastSyncInfo = lastSyncExecutionInfo;
                    }
                    else
                    {
                        SetUnsyncedStatusView();
                    }
                }
            }
            catch (System.Exception ex)
            {
                SetErrorGettingStatusView(ex);
            }
        }

        /// <summary>
        /// Returns true, keeping fast polling, when a flagged execution has not yet appeared as the
        /// newest, or when this is the first check, or when the newest execution has the same ID
        /// and status as the last poll.
        /// </summary>
        private bool HasPendingSync(_360SyncExecutionInfo syncInfo)
        {
            bool isNewerSyncWithFlagged = false;

            if (_newPendingSyncFlag)
            {
                // A differing ID means the flagged run is not yet the newest; a match clears the
                // flag so it is only waited for once.
                isNewerSyncWithFlagged = syncInfo.SyncExecutionInfoID != _flaggedSyncInfoID;
                if (!isNewerSyncWithFlagged)
                    _newPendingSyncFlag = false;
            }

            // Because && binds tighter than ||, this is "no previous info, or same ID with same
            // status". Lazy mode therefore starts only on a poll where the finished run's ID or
            // status has just changed.
            bool hasStatusChangedSinceLastCheck = _lastSyncInfo == null ||
                    _lastSyncInfo.SyncExecutionInfoID == syncInfo.SyncExecutionInfoID && _lastSyncInfo.Status == syncInfo.Status;

            return isNewerSyncWithFlagged || hasStatusChangedSinceLastCheck;
        }

        /// <summary>
        /// Shows the error as a link. It replaces _lastSyncInfo with a new execution passed to Fail
        /// with the exception, so the link handler and the lazy-timer arithmetic have an object to
        /// read.
        /// </summary>
        private void SetErrorGettingStatusView(System.Exception exception)
        {
            UpdateStatusView(Resources._360syncingIssues, ResourceHelper.GetString("ErrorGettingSyncStatus"), null, true);

            _lastSyncInfo = _360SyncExecutionInfo.StartIncrementalSync();
            _lastSyncInfo.Fail(exception);
        }

        private void SetUnsyncedStatusView()
        {
            UpdateStatusView(Resources._360pendent, ResourceHelper.GetString("lblSyncStatusNotSynced"), null, false);
        }

        /// <summary>
        /// Shows the date of the last successful run when there is one; otherwise it shows when the
        /// failed attempt ended.
        /// </summary>
        private void SetFailureStatusView(_360SyncExecutionInfo lastSyncInfo, _360SyncExecutionInfo lastSuccessfulSyncInfo)
        {
            var lastSyncDescription = string.Format("{0}: {1}", ResourceHelper.GetString("lblLastSyncAttempt"),
                lastSyncInfo.FinalDateTime.ToString(_shortDateTimeFormatPattern, CultureInfo.InvariantCulture));

            if (lastSuccessfulSyncInfo != null)
            {
                lastSyncDescription = string.Format("{0}: {1}", ResourceHelper.GetString("lblLastSyncDate"),
                    lastSuccessfulSyncInfo.FinalDateTime.ToString(_shortDateTimeFormatPattern, CultureInfo.InvariantCulture));
            }

            UpdateStatusView(Resources._360error, ResourceHelper.GetString("lblSyncStatusError"), lastSyncDescription, true);
        }

        /// <summary>
        /// Same date choice as the failure view, with the aborted icon and text.
        /// </summary>
        private void SetAbortedStatusView(_360SyncExecutionInfo lastSyncInfo, _360SyncExecutionInfo lastSuccessfulSyncInfo)
        {
            var lastSyncDescription = string.Format("{0}: {1}", ResourceHelper.GetString("lblLastSyncAttempt"),
                lastSyncInfo.FinalDateTime.ToString(_shortDateTimeFormatPattern, CultureInfo.InvariantCulture));

            if (lastSuccessfulSyncInfo != null)
            {
                lastSyncDescription = string.Format("{0}: {1}", ResourceHelper.GetString("lblLastSyncDate"),
                    lastSuccessfulSyncInfo.FinalDateTime.ToString(_shortDateTimeFormatPattern, CultureInfo.InvariantCulture));
            }

            UpdateStatusView(Resources._360aborted, ResourceHelper.GetString("lblSyncStatusAborted"), lastSyncDescription, true);
        }

        private void SetSuccessStatusView(_360SyncExecutionInfo lastSyncInfo)
        {
            UpdateStatusView(Resources._360success, ResourceHelper.GetString("lblSyncStatusSuccess"),
                string.Format("{0}: {1}", ResourceHelper.GetString("lblLastSyncDate"),
                lastSyncInfo.FinalDateTime.ToString(_shortDateTimeFormatPattern, CultureInfo.InvariantCulture)), false);
        }

        /// <summary>
        /// Shows the current step and the run's start time, not its end time, because the run has
        /// not finished.
        /// </summary>
        private void SetProcessingStatusView(_360SyncExecutionInfo lastSyncInfo)
        {
            UpdateStatusView(Resources._360syncing, GetStepResource(lastSyncInfo.CurrentStep),
                string.Format("{0}: {1}", ResourceHelper.GetString("lblLastSyncStartDate"),
                lastSyncInfo.InitialDateTime.ToString(_shortDateTimeFormatPattern, CultureInfo.InvariantCulture)), false);
        }

        /// <summary>
        /// Exactly one of the link and the plain label is visible, and the description goes only to
        /// that one. A null lastSyncDescription clears the date line. Each change goes through
        /// SafeInvoke because callers may be on a timer thread.
        /// </summary>
        private void UpdateStatusView(System.Drawing.Bitmap icon, string description, string lastSyncDescription, bool linkedStatus)
        {
            pbxSyncStatusImage.SafeInvoke(() => pbxSyncStatusImage.Image = icon);
            lblLastSync.SafeInvoke(() => lblLastSync.Text = lastSyncDescription);
            lblSyncStatusLink.SafeInvoke(() => lblSyncStatusLink.Visible = linkedStatus);
            lblSyncStatusText.SafeInvoke(() => lblSyncStatusText.Visible = !linkedStatus);

            if (linkedStatus)
                lblSyncStatusLink.SafeInvoke(() => lblSyncStatusLink.Text = description);
            else
                lblSyncStatusText.SafeInvoke(() => lblSyncStatusText.Text = description);
        }

        /// <summary>
        /// Opens a details dialog for a failed run (with its error message) or an aborted run (with
        /// a fixed message). Other statuses do nothing.
        /// </summary>
        private void lblSyncStatus_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The dialog is shown inside the lock, so timer polls of any instance wait on _padlock
            // until it closes.
            lock (_padlock)
            {
                string errorTitle = string.Empty;
                string errorDescription = string.Empty;

                if (_lastSyncInfo.Status == _360SyncStatus.Failed)
                {
                    errorTitle = ResourceHelper.GetString("Error");
                    errorDescription = string.Format("{0}: {1}{2}{3}", 
                        ResourceHelper.GetString("lblLastSyncAttempt"),
                        _lastSyncInfo.FinalDateTime.ToString(_shortDateTimeFormatPattern, CultureInfo.InvariantCulture),
                        System.Environment.NewLine + System.Environment.NewLine, _lastSyncInfo.ErrorMessage);
                }
                else if (_lastSyncInfo.Status == _360SyncStatus.Aborted)
                {
                    errorTitle = ResourceHelper.GetString("Warning");
                    errorDescription = string.Format("{0}: {1}{2}{3}",
                        ResourceHelper.GetString("lblLastSyncAttempt"),
                        _lastSyncInfo.FinalDateTime.ToString(_shortDateTimeFormatPattern, CultureInfo.InvariantCulture),
                        System.Environment.NewLine + System.Environment.NewLine,
                        ResourceHelper.GetString("AbortedSyncMessage"));
                }
                else
                {
                    return;
                }

                var frmErrorDescription = new FormErrorDescription(errorTitle, errorDescription);
                frmErrorDescription.ShowDialog();
            }
        }

        /// <summary>
        /// Joins the current culture's short date and short time patterns, e.g. "dd/MM/yyyy" and
        /// "HH:mm" give "dd/MM/yyyy HH:mm". Dates are then formatted with this pattern under the
        /// invariant culture.
        /// </summary>
        private string GetDateTimeFormatPattern()
        {
            string datePattern = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            string timePattern = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

            return string.Format(@"{0} {1}", datePattern, timePattern);
        }

        /// <summary>
        /// Configured minutes minus the whole minutes elapsed since the last run's FinalDateTime;
        /// the fraction is truncated, so the result can be zero or negative.
        /// </summary>
        private int GetIntervalUntilNextSync(int syncConfiguredInterval)
        {
            return syncConfiguredInterval - (int)System.Math.Truncate((System.DateTime.Now - _lastSyncInfo.FinalDateTime).TotalMinutes);
        }
        #endregion

        /// <summary>
        /// Idempotent. _disposed is set last, after the base class has released the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
            _disposed = true;
        }

        /// <summary>
        /// Builds the layout. The link label starts hidden with its click handler wired, the Load
        /// event starts polling, and the design-time texts and icon are replaced on the first
        /// update.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSyncStatusLink = new System.Windows.Forms.LinkLabel();
            this.lblSyncStatusText = new System.Windows.Forms.Label();
            this.lblLastSync = new System.Windows.Forms.Label();
            this.pbxSyncStatusImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxSyncStatusImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSyncStatusLink
            // 
            this.lblSyncStatusLink.Location = new System.Drawing.Point(6, 55);
            this.lblSyncStatusLink.Name = "lblSyncStatusLink";
            this.lblSyncStatusLink.Size = new System.Drawing.Size(219, 18);
            this.lblSyncStatusLink.TabIndex = 213;
            this.lblSyncStatusLink.TabStop = true;
            this.lblSyncStatusLink.Text = "Erro ao sincronizar";
            this.lblSyncStatusLink.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSyncStatusLink.Visible = false;
            this.lblSyncStatusLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSyncStatus_LinkClicked);
            // 
            // lblSyncStatusText
            // 
            this.lblSyncStatusText.Location = new System.Drawing.Point(0, 47);
            this.lblSyncStatusText.Name = "lblSyncStatusText";
            this.lblSyncStatusText.Size = new System.Drawing.Size(236, 58);
            this.lblSyncStatusText.TabIndex = 220;
            this.lblSyncStatusText.Text = "Etapa 1 de 5\r\nSincronizado com sucesso";
            this.lblSyncStatusText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblLastSync
            // 
            this.lblLastSync.Location = new System.Drawing.Point(3, 105);
            this.lblLastSync.Name = "lblLastSync";
            this.lblLastSync.Size = new System.Drawing.Size(225, 18);
            this.lblLastSync.TabIndex = 219;
            this.lblLastSync.Text = "Última sincronização: 03/03/2020 13:45";
            this.lblLastSync.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbxSyncStatusImage
            // 
            this.pbxSyncStatusImage.Image = Resources.Ok;
            this.pbxSyncStatusImage.Location = new System.Drawing.Point(98, 5);
            this.pbxSyncStatusImage.Name = "pbxSyncStatusImage";
            this.pbxSyncStatusImage.Size = new System.Drawing.Size(40, 36);
            this.pbxSyncStatusImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxSyncStatusImage.TabIndex = 218;
            this.pbxSyncStatusImage.TabStop = false;
            // 
            // SyncStatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSyncStatusText);
            this.Controls.Add(this.lblLastSync);
            this.Controls.Add(this.pbxSyncStatusImage);
            this.Controls.Add(this.lblSyncStatusLink);
            this.Name = "SyncStatusControl";
            this.Size = new System.Drawing.Size(236, 130);
            this.Load += new System.EventHandler(this.SyncStatusControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbxSyncStatusImage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
