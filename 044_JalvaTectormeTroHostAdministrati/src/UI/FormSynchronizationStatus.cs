/*
 * Shows, in a Windows Forms window, the last synchronization status for each cache type, and lets
 * the user force a sync of one type. The constructor creates the status service and the controls,
 * then LoadStatusCache fills _executionInfoList and binds it to the grid. The list holds entries
 * from SyncUpdateData.GetChanges, plus three types that are always queried separately. The grid's
 * InitializeRow event turns each row's Status text into an image, a description and a button
 * caption. CheckProgressSync and the row button click both disable every "sync now" button, so
 * only one forced run is started from here while a sync is Processing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Sync.Business;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync;
using tormeTro.Host.CacheSyncManager.Contracts;
using JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using ControlIds = JalvaTec.tormeTro.Host.Cache.Business.ControlIds;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public class FormSynchronizationStatus : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnRefresh;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugdStatusInfo;

        /// <summary>
        /// Replaced by a new list on each load and used as the grid's DataSource. It stays null if
        /// the first load fails before the list is created, and SetupStatusGrid then leaves the
        /// grid unbound.
        /// </summary>
        private List<SyncExecutionStatus> _executionInfoList;
        /// <summary>
        /// One instance, created in the constructor. It serves both the per-type last-status
        /// lookups and the scan for a run in progress.
        /// </summary>
        private readonly ICacheSyncExecutionInfoService _cacheSyncExecutionInfoService;
        private LinkLabel linbTraces;
        private Label lblDescription;

        /// <summary>
        /// The order is required: the service must exist before LoadStatusCache queries it, and the
        /// grid must exist before it is bound. SetResources runs last so its localized texts
        /// replace the designer defaults set in InitializeComponent.
        /// </summary>
        public FormSynchronizationStatus()
        {          
            _cacheSyncExecutionInfoService = new CacheSyncExecutionInfoService();
            InitializeComponent();
            LoadStatusCache();
            CheckProgressSync();
            SetResources();

        }

        private void SetResources()
        {
            this.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("LdapSyncExecutionStatusTabTitle");
            lblDescription.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("SyncViewDescription");
            btnRefresh.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("RefreshButton");
            linbTraces.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("SyncExecutionStatusLinkDirectory");
        }

        /// <summary>
        /// The column keys are property names of SyncExecutionStatus. CacheSyncType is hidden but
        /// still bound, because the button click handler reads the enum name from that cell.
        /// </summary>
        private void SetupStatusGrid()
        {
            if (_executionInfoList != null)
            {
                this.ugdStatusInfo.DataSource = _executionInfoList;
                this.ugdStatusInfo.DisplayLayout.Bands[0].Columns["CacheType"].Header.Caption = JalvaTec.Core.Globalization.ResourceHelper.GetString("Informations");
                this.ugdStatusInfo.DisplayLayout.Bands[0].Columns["Status"].Header.Caption = JalvaTec.Core.Globalization.ResourceHelper.GetString("Status");
                this.ugdStatusInfo.DisplayLayout.Bands[0].Columns["Description"].Header.Caption = JalvaTec.Core.Globalization.ResourceHelper.GetString("Description");
                this.ugdStatusInfo.DisplayLayout.Bands[0].Columns["SincronizeNowBtn"].Header.Caption = JalvaTec.Core.Globalization.ResourceHelper.GetString("SincronizeNow");
                this.ugdStatusInfo.DisplayLayout.Bands[0].Columns["CacheSyncType"].Hidden = true;
            }
        }


       
        /// <summary>
        /// LoadSyscStatus already binds the grid when it succeeds. The extra SetupStatusGrid call
        /// here also runs after a caught failure, binding whatever list is current at that point.
        /// </summary>
        private void LoadStatusCache()
        {
            LoadSyscStatus();
            SetupStatusGrid();
        }

        /// <summary>
        /// Builds a fresh status list and binds it. Any exception is reported in a message box and
        /// not rethrown, so the list may be left partly filled.
        /// </summary>
        private void LoadSyscStatus()
        {
            try
            {
                
                // The control ids, together with the enterprise key, select which changes
                // GetChanges reports.
                var controlIds = new ControlIds().GetControlIdValues(false);

                var syncUpdateData = new SyncUpdateData();
                _executionInfoList = new List<SyncExecutionStatus>();

                var enterpriseKey = GetEnterpriseKey();

                // Each pair has a cache type name as Key and a bool as Value. A true Value goes
                // through the stored-status rules below. A false Value is shown as
                // FinishedSuccessfully without asking the service.
                foreach (var item in syncUpdateData.GetChanges(enterpriseKey, controlIds))
                {
                    if (item.Value)
                    {
                        SyncExecutionStatus status = new SyncExecutionStatus() { CacheType = GetCacheType(item.Key) };
                        status.CacheSyncType = GetCacheEnum(item.Key);
                        var cacheSyncExecutionInfo = _cacheSyncExecutionInfoService.RetrieveLastStatusByType(status.CacheSyncType);

                        // A stored FinishedSuccessfully status is not shown for a type that has changes; it
                        // falls back to Pending, as does a type with no history.
                        if (cacheSyncExecutionInfo != null && cacheSyncExecutionInfo.Status != CacheSyncStatus.FinishedSuccessfully)
                        {
                            status.Status = cacheSyncExecutionInfo.Status;
                        }
                        else
                        {
                            status.Status = CacheSyncStatus.Pending;
                        }

                        // For CacheMachines with a true Value, this overrides whatever was chosen
                        // above, even a stored Failed or Processing, so that type always shows
                        // WaitingNext.
                        if (status.CacheSyncType == CacheSyncType.CacheMachines)
                        {
                            status.Status = CacheSyncStatus.WaitingNext;
                        }

                        _executionInfoList.Add(status);
                    }
                    else
                    {
                        SyncExecutionStatus status = new SyncExecutionStatus() { CacheType = GetCacheType(item.Key) };
                        status.CacheSyncType = GetCacheEnum(item.Key);
                        status.Status = CacheSyncStatus.FinishedSuccessfully;
                        _executionInfoList.Add(status);
                    }
                }

                // These three types are appended after the GetChanges entries on every load,
                // whatever GetChanges returned. Each reads its own last stored status and applies
                // its own mapping.
                GetCredentialsSyncStatus();
                GetQuotaInfoSyncStatus();
                GetQuotaBalancesSyncStatus();

                SetupStatusGrid();

            }
            catch (Exception ex)
            {
                MessageBox.Show(JalvaTec.Core.Globalization.ResourceHelper.GetString("FailedToGetSyncStatus") + ":\n" + ex.Message, JalvaTec.Core.Globalization.ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cloud servers use the cloud enterprise key. Hybrid servers use the 360 key only when its
        /// flag is set. Every other case, including a Hybrid server without the flag, yields an
        /// empty string.
        /// </summary>
        private static string GetEnterpriseKey()
        {
            switch (Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    return ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                case ServerSettings.ServerType.Hybrid:
                    return ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A stored FinishedSuccessfully is shown as WaitingNext. No stored record shows Pending.
        /// </summary>
        private void GetQuotaBalancesSyncStatus()
        {
            // The enum name is passed back through GetCacheType to get the localized label, so
            // "CacheQuotabalance" is displayed with the "QuotaInformation" text.
            SyncExecutionStatus status = new SyncExecutionStatus() { CacheType = GetCacheType(CacheSyncType.CacheQuotabalance.ToString()), CacheSyncType = CacheSyncType.CacheQuotabalance };

            var balanceCacheSyncExecutionInfo = _cacheSyncExecutionInfoService.RetrieveLastStatusByType(CacheSyncType.CacheQuotabalance);

            if (balanceCacheSyncExecutionInfo != null)
            {
                if (balanceCacheSyncExecutionInfo.Status == CacheSyncStatus.FinishedSuccessfully)
                {
                    status.Status = CacheSyncStatus.WaitingNext;
                }
                else
                {
                    status.Status = balanceCacheSyncExecutionInfo.Status;
                }
            }
            else
            {
                status.Status = CacheSyncStatus.Pending;
            }

            _executionInfoList.Add(status);
        }

        /// <summary>
        /// Uses the same mapping as the quota balance row: a stored FinishedSuccessfully becomes
        /// WaitingNext, any other stored status is shown as it is, and no stored record gives
        /// Pending.
        /// </summary>
        private void GetQuotaInfoSyncStatus()
        {
            SyncExecutionStatus status = new SyncExecutionStatus() { CacheType = GetCacheType(CacheSyncType.CacheQuotaInfo.ToString()), CacheSyncType = CacheSyncType.CacheQuotaInfo };

            var quotaInfoCacheSyncExecutionInfo = _cacheSyncExecutionInfoService.RetrieveLastStatusByType(CacheSyncType.CacheQuotaInfo);

            if (quotaInfoCacheSyncExecutionInfo != null)
            {
                if (quotaInfoCacheSyncExecutionInfo.Status == CacheSyncStatus.FinishedSuccessfully)
                {
                    status.Status = CacheSyncStatus.WaitingNext;
                }
                else
                {
                    status.Status = quotaInfoCacheSyncExecutionInfo.Status;
                }
            }
            else
            {
                status.Status = CacheSyncStatus.Pending;
            }

            _executionInfoList.Add(status);
        }

        /// <summary>
        /// Unlike the two quota rows, a missing record also gives WaitingNext. The credentials row
        /// therefore never shows Pending or FinishedSuccessfully.
        /// </summary>
        private void GetCredentialsSyncStatus()
        {
            SyncExecutionStatus status = new SyncExecutionStatus() { CacheType = GetCacheType(CacheSyncType.CacheCredentials.ToString()) , CacheSyncType = CacheSyncType.CacheCredentials};

            var cacheSyncExecutionInfo = _cacheSyncExecutionInfoService.RetrieveLastStatusByType(status.CacheSyncType);

            if (cacheSyncExecutionInfo != null)
            {
                if (cacheSyncExecutionInfo.Status == CacheSyncStatus.FinishedSuccessfully)
                {
                    status.Status = CacheSyncStatus.WaitingNext;
                }
                else
                {
                    status.Status = cacheSyncExecutionInfo.Status;
                }
            }
            else
            {
                status.Status = CacheSyncStatus.WaitingNext;
            }

            _executionInfoList.Add(status);
        }

        /// <summary>
        /// The TryParse result is ignored, so a key that does not name a member yields
        /// default(CacheSyncType), the member with value zero. A numeric string would also parse.
        /// </summary>
        private CacheSyncType GetCacheEnum(string key)
        {
            CacheSyncType cacheCacheSyncType;
            Enum.TryParse(key, out cacheCacheSyncType);
            return cacheCacheSyncType;
        }

        /// <summary>
        /// Maps a CacheSyncType member name to its localized grid label. An unknown key returns an
        /// empty string, and its row is still added, with a blank type cell.
        /// </summary>
        private string GetCacheType(string key)
        {
            switch (key)
            {
                case "CacheAccounts":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("Users");
                case "CacheDomains":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("Domais");
                case "CacheCostAccounts":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("Accounts");
                case "CacheAccountsGroups":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("CostAccountsGroups");
                case "CachePrintersDevices":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("Printers");
                case "CachePrintersQueues":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("Queues");
                case "CacheMachines":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("Computers");
                case "CachePrintersDevicesGroups":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("PrinterGroups");
                case "CachePrintersDevicesBillingRules":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("BillingRules");
                case "CachePrintApplications":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("PrintApplications");
                case "CachePrintQualities":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("PrintQualities");
                case "CachePolicies":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("Policies");
                case "CachePoliciesFeaturesParameters":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("PolicyFeatures");
                case "CachePoliciesMembers":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("PoliciesMembers");
                case "CachePoliciesMessages":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("PoliciesMessages");
                case "CachePoliciesBehaviorsParameters":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("PolicyBehavior");
                case "CachePoliciesParameters":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("PolicyParameters");
                case "CacheAccountsAliases":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("UsersAliasesButton");
                case "CachePrintersDevicesConsolidation":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("ConsolidatedPrinters");
                case "CacheDriversQualities":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("DriverQualities");
                case "CacheCredentials":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("CredentialsSyncDivider");
                case "CacheQuotaInfo":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("QuotaConfiguration");
                case "CacheQuotabalance":
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("QuotaInformation");
                default:
                    return string.Empty;
            }
        }


        /// <summary>
        /// Fires for each row the grid creates when it is bound. The Exists check skips the work
        /// when the bound list has no Status column.
        /// </summary>
        private void ugdStatusSync_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            if (e.Row.Cells.Exists("Status"))
            {
                SetRowResources(e.Row);
            }
        }

        /// <summary>
        /// Runs after the designer settings and replaces several of them. The band view changes
        /// from OutlookGroupBy to Horizontal, a header click selects instead of sorting, and a cell
        /// click selects the row instead of editing it.
        /// </summary>
        private void ugdStatusSync_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            this.ugdStatusInfo.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.Horizontal;
            this.ugdStatusInfo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ugdStatusInfo.DisplayLayout.Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            this.ugdStatusInfo.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.ugdStatusInfo.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ugdStatusInfo.DisplayLayout.Override.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
            this.ugdStatusInfo.DisplayLayout.Override.GroupByRowDescriptionMask = "[caption]: [value] ([count] itens)";
            this.ugdStatusInfo.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugdStatusInfo.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ugdStatusInfo.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ugdStatusInfo.DisplayLayout.Bands[0].Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
          
        }

        /// <summary>
        /// Gives each data row its status image, its description text and its button state. The
        /// button cell is only ever set to NoEdit here and never re-enabled.
        /// </summary>
        private void SetRowResources(Infragistics.Win.UltraWinGrid.UltraGridRow row)
        {
            // Group-by rows have no data cells, so the cell lookups below would fail on them.
            if (row.IsGroupByRow)
            {
                return;
            }
            row.Cells["Status"].Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            row.Cells["Status"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
            row.Cells["SincronizeNowBtn"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;

            // Matches the displayed text of the Status cell, which is the CacheSyncStatus member
            // name, so renaming an enum member silently drops its row out of this switch. A status
            // not listed here gets no image, no description and no button text.
            switch (row.Cells["Status"].Text)
            {
                // Each case sets an image, writes a description without firing update events (the
                // false argument), and then either disables the button or gives it its
                // "Synchronize" caption. Canceled does neither of the last two.
                case "FinishedSuccessfully":
                    row.Cells["Status"].Appearance.ImageBackground = tormeTro.Host.Administration.Properties.Resources.Ok;
                    row.Cells["Description"].SetValue(JalvaTec.Core.Globalization.ResourceHelper.GetString("Updated"), false);
                    row.Cells["SincronizeNowBtn"].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                    break;
                case "Pending":
                    row.Cells["Status"].Appearance.ImageBackground = tormeTro.Host.Administration.Properties.Resources.Load;
                    row.Cells["Description"].SetValue(JalvaTec.Core.Globalization.ResourceHelper.GetString("OutDate"), false);
                    row.Cells["SincronizeNowBtn"].SetValue(JalvaTec.Core.Globalization.ResourceHelper.GetString("Synchronize"), false);
                    break;
                case "ServerUnavailable":
                    row.Cells["Status"].Appearance.ImageBackground = tormeTro.Host.Administration.Properties.Resources.Alert;
                    row.Cells["Description"].SetValue(JalvaTec.Core.Globalization.ResourceHelper.GetString("SyncStatusServerUnavailable"), false);
                    row.Cells["SincronizeNowBtn"].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                    break;
                case "Processing":
                    row.Cells["Status"].Appearance.ImageBackground = tormeTro.Host.Administration.Properties.Resources.Load;
                    row.Cells["Description"].SetValue(JalvaTec.Core.Globalization.ResourceHelper.GetString("SyncStatusProcessing"), false);
                    row.Cells["SincronizeNowBtn"].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                    break;
                // Failed reuses the ServerUnavailable description text, but shows the Error image
                // instead of the Alert image.
                case "Failed":
                    row.Cells["Status"].Appearance.ImageBackground = tormeTro.Host.Administration.Properties.Resources.Error;
                    row.Cells["Description"].SetValue(JalvaTec.Core.Globalization.ResourceHelper.GetString("SyncStatusServerUnavailable"), false);
                    row.Cells["SincronizeNowBtn"].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                    break;
                case "Canceled":
                    row.Cells["Status"].Appearance.ImageBackground = tormeTro.Host.Administration.Properties.Resources.Alert;
                    row.Cells["Description"].SetValue(JalvaTec.Core.Globalization.ResourceHelper.GetString("SyncStatusCanceled"), false);
                    break;
                case "WaitingNext":
                    row.Cells["Status"].Appearance.ImageBackground = tormeTro.Host.Administration.Properties.Resources.Load;
                    row.Cells["Description"].SetValue(JalvaTec.Core.Globalization.ResourceHelper.GetString("WaitingNext"), false);
                    row.Cells["SincronizeNowBtn"].SetValue(JalvaTec.Core.Globalization.ResourceHelper.GetString("Synchronize") , false);
                    break;
            }

        }

        /// <summary>
        /// Handles the Refresh button. It reloads and rebinds the list, reapplies the row resources
        /// to every top-level row, and then checks for a running sync. That check must come after
        /// the reload, because the rows it disables are the ones the reload just produced.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            LoadStatusCache();
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.ugdStatusInfo.Rows)
            {
                if (row.Cells.Exists("Status"))
                {
                    SetRowResources(row);
                }
            }

            CheckProgressSync();
        }

        /// <summary>
        /// Scans every stored execution record. The first one found Processing disables all row
        /// buttons, and the loop stops there. When nothing is processing, no button is enabled
        /// again.
        /// </summary>
        private void CheckProgressSync()
        {

            foreach (var cacheStatus in _cacheSyncExecutionInfoService.RetrieveAllSyncExecutionInfos())
            {
                if (cacheStatus.Status == CacheSyncStatus.Processing)
                {
                    DisableSyncNow();
                    break;
                }
            }

       }

        /// <summary>
        /// Reads the enum name from the hidden CacheSyncType cell. A value that fails to parse
        /// becomes the enum's zero member. All buttons are disabled before the forced sync is
        /// requested, and the grid is not reloaded, so the row statuses change only after the next
        /// Refresh.
        /// </summary>
        private void ugdStatusInfo_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            CacheSyncExecutionApiService cacheSyncExecution = new CacheSyncExecutionApiService();
            CacheSyncType cacheSyncType;
            Enum.TryParse(e.Cell.Row.Cells["CacheSyncType"].Value.ToString(), out cacheSyncType);
            DisableSyncNow();
            cacheSyncExecution.ForceSyncNow(cacheSyncType , true);
        }

        /// <summary>
        /// Sets the button cell of every top-level row to NoEdit, so a second forced sync cannot be
        /// started from the current rows.
        /// </summary>
        private void DisableSyncNow()
        {
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.ugdStatusInfo.Rows)
            {
                row.Cells["SincronizeNowBtn"].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            }
        }

        #region Traces Sync Methods

        private void linbTraces_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the Traces subfolder of the configured work folder through the shell. Whether
            // that folder exists is not checked.
            System.Diagnostics.Process.Start(Infra.Framework.EnvironmentSettings.Settings.WorkFolder + @"\Traces");
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components container when disposing managed resources, then
            // hands off to the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring for the grid, the refresh button, the traces link and
        /// the description label. The fixed captions here are replaced by SetResources, and several
        /// grid options are overridden again in ugdStatusSync_InitializeLayout.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.ugdStatusInfo = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.linbTraces = new LinkLabel();
            this.lblDescription = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.ugdStatusInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(538, 452);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "Atualizar";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.button1_Click);
            // 
            // ugdStatusInfo
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ugdStatusInfo.DisplayLayout.Appearance = appearance1;
            this.ugdStatusInfo.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugdStatusInfo.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ugdStatusInfo.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugdStatusInfo.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ugdStatusInfo.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugdStatusInfo.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ugdStatusInfo.DisplayLayout.MaxColScrollRegions = 1;
            this.ugdStatusInfo.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ugdStatusInfo.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ugdStatusInfo.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ugdStatusInfo.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugdStatusInfo.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ugdStatusInfo.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ugdStatusInfo.DisplayLayout.Override.CellAppearance = appearance8;
            this.ugdStatusInfo.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ugdStatusInfo.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ugdStatusInfo.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance12.TextHAlignAsString = "Left";
            this.ugdStatusInfo.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.ugdStatusInfo.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ugdStatusInfo.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this.ugdStatusInfo.DisplayLayout.Override.RowAppearance = appearance10;
            this.ugdStatusInfo.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ugdStatusInfo.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.ugdStatusInfo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ugdStatusInfo.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugdStatusInfo.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ugdStatusInfo.Location = new System.Drawing.Point(16, 86);
            this.ugdStatusInfo.Margin = new System.Windows.Forms.Padding(3, 200, 3, 3);
            this.ugdStatusInfo.Name = "ugdStatusInfo";
            this.ugdStatusInfo.Size = new System.Drawing.Size(619, 360);
            this.ugdStatusInfo.TabIndex = 91;
            this.ugdStatusInfo.Text = "ultraGrid1";
            this.ugdStatusInfo.InitializeLayout += ugdStatusSync_InitializeLayout;
            this.ugdStatusInfo.InitializeRow += ugdStatusSync_InitializeRow;
            this.ugdStatusInfo.ClickCellButton += ugdStatusInfo_ClickCellButton;
            // 
            // linbTraces
            // 
            this.linbTraces.AutoSize = true;
            this.linbTraces.Location = new System.Drawing.Point(13, 462);
            this.linbTraces.Name = "linbTraces";
            this.linbTraces.Size = new System.Drawing.Size(165, 13);
            this.linbTraces.TabIndex = 92;
            this.linbTraces.TabStop = true;
            this.linbTraces.Text = "Abrir diretório de logs de sincronia";
            this.linbTraces.LinkClicked += linbTraces_LinkClicked;

            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(16, 13);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(420, 41);
            this.lblDescription.TabIndex = 93;
            this.lblDescription.Text = @"Abaixo você pode visualizar o status das ultimas sincronias do sistema separadas por tipo de informação";


                
            // 
            // FormSynchronizationStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = JalvaTec.tormeTro.Host.Administration.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(644, 487);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.linbTraces);
            this.Controls.Add(this.ugdStatusInfo);
            this.Controls.Add(this.btnRefresh);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormSynchronizationStatus";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormSynchronizationStatus";
            ((System.ComponentModel.ISupportInitialize)(this.ugdStatusInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
