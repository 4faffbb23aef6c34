using System;
using System.Net;
using System.Windows.Forms;

using JalvaTec.tormeTro.LiveUpdate.Client.Business;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Globalization;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    using Application = System.Windows.Forms.Application;

    public partial class FormAutomaticUpdater : Form
    {
        #region Fields

        /// <summary>
        /// Writes progress messages during TestConnection only.
        /// </summary>
        private readonly Tracer _tracer = new Tracer("ConnectionTest");
        /// <summary>
        /// Created and loaded in the Load handler; btnApply_Click writes the radio state into it
        /// and saves it, so Apply relies on Load having run first.
        /// </summary>
        private LiveUpdateSettings _managerLiveupdate;
        private const string productName = "tormeTro.Host";
        #endregion

        public FormAutomaticUpdater()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Localized texts are set before the settings are read, so the labels are replaced even
        /// when loading the settings throws and only a warning is shown.
        /// </summary>
        private void FormAutomaticUpdater_Load(object sender, EventArgs e)
        {
            this.LoadResourceHelper();

            try
            {
                this._managerLiveupdate = new LiveUpdateSettings();
                this._managerLiveupdate.Load();

                this.rbEnableLiveUpdate.Checked = this._managerLiveupdate.IsAutomaticUpdateEnabled;
                this.rbDisableLiveUpdate.Checked = !this._managerLiveupdate.IsAutomaticUpdateEnabled;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("GeneralError") + ex.ToString(), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // This must come after both Checked assignments, because setting Checked raises
            // CheckedChanged, which enables Apply; the form therefore opens with no pending
            // change.
            btnApply.Enabled = false;
        }

        /// <summary>
        /// Overwrites the designer's fixed texts with strings looked up by key through
        /// ResourceHelper.
        /// </summary>
        private void LoadResourceHelper()
        {
            this.lblInfo1.Text = ResourceHelper.GetString("KeepEnabledTheAutomaticUpdate");
            this.lblInfo2.Text = ResourceHelper.GetString("TheSystemWillSearchOnce");
            this.lblInfo3.Text = ResourceHelper.GetString("NoteWhenApplyingTheSettings");
            this.rbDisableLiveUpdate.Text = ResourceHelper.GetString("rbDisableLiveUpdate");
            this.rbEnableLiveUpdate.Text = ResourceHelper.GetString("rbEnableLiveUpdate");
            this.btnConnectionTest.Text = ResourceHelper.GetString("ConnectionTest");
            this.btnVerify.Text = ResourceHelper.GetString("VerifyNow");
            this.btnConfigProxy.Text = ResourceHelper.GetString("ProxyConfig");
            this.btnOk.Text = ResourceHelper.GetString("Ok");
            this.btnCancel.Text = ResourceHelper.GetString("Cancel");
            this.btnApply.Text = ResourceHelper.GetString("Apply");
        }

        /// <summary>
        /// Shows an information box when TestConnection returns true and a warning otherwise.
        /// </summary>
        private void btnConnectionTest_Click(object sender, EventArgs e)
        {
            if (TestConnection())
            {
                MessageBox.Show(ResourceHelper.GetString("ConnectionTestWithServerWork"), ResourceHelper.GetString("Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("FailedToRealizeConnectionwithServer"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Any exception, such as the remote service not listening, becomes false, so callers only
        /// see a yes or no. The finally block restores the cursor on both the return and the
        /// exception path.
        /// </summary>
        private bool TestConnection()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                _tracer.Write("Iniciando o trace de teste de conexão");

                // Activator.GetObject only builds a transparent proxy for the URL; the server is
                // first contacted by the ConnectionTester call below.
                Updater updater = (Updater)Activator.GetObject(typeof (Updater), "tcp://localhost:56665/LiveUpdateRemoting");

                _tracer.Write("Chamando metodo ConnectionTester");

                return updater.ConnectionTester();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Holds the wait cursor for the whole check and restores it on every exit path: the early
        /// return and the finally block.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            string toDownload = string.Empty;
            string url = string.Empty;
            string versionKbIndenty = string.Empty;
            Cursor.Current = Cursors.WaitCursor;

            // A null result means GetProxyUpdater has already shown its error, so the method only
            // resets the cursor and stops.
            Updater updater = GetProxyUpdater();
            if (updater == null)
            {
                Cursor.Current = Cursors.Default;
                return;
            }
            try
            {

                // The Cloud server type selects the cloud key and name; any other type selects the
                // hybrid values.
                string enterpriseKey = Settings.ServerType == ServerSettings.ServerType.Cloud
                                       ? ServerSettings.CloudTormetro.EnterpriseKeyCloud
                                       : ServerSettings.HybridTormetro.EnterpriseKeyMPS;
                string enterpriseName = Settings.ServerType == ServerSettings.ServerType.Cloud
                                       ? ServerSettings.CloudTormetro.EnterpriseNameCloud
                                       : ServerSettings.HybridTormetro.EnterpriseNameMPS;
                string machineName = System.Environment.MachineName;
                // Uses the first address that resolves for the machine name; if none resolves, the
                // indexer throws and the catch below shows the error.
                string strongName = Machine.GetStrongName(Dns.GetHostAddresses(Environment.MachineName)[0].ToString(), Environment.MachineName);

                 // A configs pack is only requested when no newer host version is reported, so the
                 // two kinds of update are never offered in the same click.
                 if ( updater.RequestTormeTroHostUpdateByRemoting(Settings.Version, enterpriseKey, enterpriseName, machineName, strongName, out versionKbIndenty, out toDownload, out url))
                 {

                     if (MessageBox.Show(string.Format(ResourceHelper.GetString("FoundANewVersion"), toDownload), ResourceHelper.GetString("AutomaticUpdater"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                     {
                         if (DoHostUpdate( updater, versionKbIndenty, url, enterpriseKey, enterpriseName, machineName, strongName, toDownload, false))
                         {
                             //Fecha a aplicação para que o update possa ser realizado.
                             Application.Exit();
                         }
                     }
                 }
                 else if (updater.RequestTormeTroHostConfigsPackByRemoting(enterpriseKey, enterpriseName, machineName, strongName, out versionKbIndenty, out url))
                 {
                     if (MessageBox.Show(ResourceHelper.GetString("FoundANewConfigsPack"), ResourceHelper.GetString("AutomaticUpdater"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                     {
                         // A configs pack carries no version, so an empty string and the true flag
                         // are passed.
                         if (DoHostUpdate(updater, versionKbIndenty, url, enterpriseKey, enterpriseName, machineName, strongName, string.Empty, true))
                         {
                             //Fecha a aplicação para que o update possa ser realizado.
                             Application.Exit();
                         }
                     }
                 }
                 else
                 {
                     // Reached when the service reports neither a new version nor a configs pack.
                     MessageBox.Show(ResourceHelper.GetString("IsLastVersion"), ResourceHelper.GetString("Info"));
                 }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("FailToInitializeProcess") + " " + ex.Message , ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns true only when the remote call does not throw. On an exception it shows the
        /// message and returns false, so the caller keeps the application running.
        /// </summary>
        private bool DoHostUpdate(Updater updater, String fileToDownload, String url, String enterpriseKey, String enterpriseName, String machineName, String strongName, String newestVersion, Boolean isConfigsPack) {
            try
            {
                updater.DoHostUpdateByRemoting(fileToDownload, url, enterpriseKey, enterpriseName, machineName, strongName, newestVersion, isConfigsPack);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("FailToInitializeProcess") + ex.Message, ResourceHelper.GetString("Erro"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Calls IsRemotingAlive and ConnectionTester only to prove that the service answers; their
        /// return values are ignored. Only an exception produces the error box and a null result.
        /// </summary>
        private Updater GetProxyUpdater()
        {
            try
            {
                Updater updater = (Updater)Activator.GetObject(typeof(Updater),"tcp://localhost:56665/LiveUpdateRemoting");

                updater.IsRemotingAlive();
                updater.ConnectionTester();

                return updater;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("FailedWhileCheckingForAvailableUpdates") + " " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Calls the Apply handler directly, so the setting is saved and tested even when nothing
        /// changed, and then closes the form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            btnApply_Click(null, null);
            Close();
        }

        /// <summary>
        /// The setting is saved before the connection test, so it is kept even if the test fails.
        /// The test runs only when updates are enabled.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            _managerLiveupdate.IsAutomaticUpdateEnabled = rbEnableLiveUpdate.Checked;
            _managerLiveupdate.Save();

            if (rbEnableLiveUpdate.Checked && !TestConnection())
            {
                MessageBox.Show(ResourceHelper.GetString("FailedToRealizeConnectionwithServer"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Stays disabled until a radio button changes again.
            btnApply.Enabled = false;
        }

        /// <summary>
        /// Shared by both radio buttons; switching the choice raises it on the button that loses
        /// the check and on the one that gains it.
        /// </summary>
        private void rbEnableLiveUpdate_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Opens the proxy dialog modally, so this form waits until it is closed.
        /// </summary>
        private void btnConfigProxy_Click(object sender, EventArgs e)
        {
            FormConfigProxyServer dialog = new FormConfigProxyServer();

            dialog.ShowDialog();
        }

        /// <summary>
        /// Also triggered by Esc, because btnCancel is the form's CancelButton; choices that were
        /// not applied are not saved.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
