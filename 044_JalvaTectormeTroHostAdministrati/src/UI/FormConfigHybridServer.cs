/*
 * A settings dialog for hybrid server mode with two independent sections: the 360 server, for
 * accounting and user data, and the MPS server, for printer counters, supplies and alerts. The
 * Load handler copies the stored HybridTormetro values into the controls, and any later edit
 * enables Apply. Apply, Ok and the proxy button all run the same chain in Apply. It validates the
 * 360 fields, checks the key against a hash of the name and probes the 360 service, then repeats
 * these steps for MPS before saving the server type and datacenter choice. A disabled Apply button
 * is the shared signal that everything was saved, and Ok relies on it to decide whether to close.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.SendFile;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
	public sealed class FormConfigHybridServer : Form
	{
		/// <summary>
		/// Captures the 360 key text as it stood at the end of the Load handler, after the stored
		/// settings were copied in.
		/// </summary>
		private string _oldEnterpriseKey360;
        /// <summary>
        /// Read once in the constructor; when true, the HTTPS box is disabled on load and the
        /// professional-server checkbox no longer toggles it.
        /// </summary>
        private bool _isHostConfigurationModeCloud;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnProxyServer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnConnectionTestDatacenter;
        private System.Windows.Forms.RadioButton rbUseOtherServerMps;
        private System.Windows.Forms.RadioButton rbJalvaTecDatacenter;
        private System.Windows.Forms.Label lblExServer;
        private System.Windows.Forms.Label lblKeyCompanyIdentification;
        private System.Windows.Forms.TextBox txtEnterpriseKeyMps;
        private System.Windows.Forms.Label lblEnterpriseName;
        private System.Windows.Forms.TextBox txtEnterpriseNameMPS;
        private System.Windows.Forms.Label lblTormeTroServerAddress;
        private System.Windows.Forms.TextBox txtOtherServerAddress;
        private System.Windows.Forms.GroupBox gbTormeTro360;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtOtherServerAddress360;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtEnterpriseName360;
        private System.Windows.Forms.Label lblHttp;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtEnterpriseKey360;
        private System.Windows.Forms.Button btnConnectionTest;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox ckUseHTTPS;
        private System.Windows.Forms.CheckBox ckUseProfessionalServer;
        private System.Windows.Forms.RadioButton rbEuropeDC;
        private System.Windows.Forms.RadioButton rbNorthAmericaDC;
        private System.Windows.Forms.RadioButton rbJalvaTecDatacenter2;

        /// <summary>
        /// Reset to false on load and set to true in Apply as soon as the 360 checks pass, even if
        /// the MPS checks later fail.
        /// </summary>
        public bool ConfigurationHasChanged { get; private set; }

		public FormConfigHybridServer()
		{
		    // The culture is set before InitializeComponent so that any culture-dependent
		    // resources load in the chosen language.
		    Core.Globalization.GlobalizationSettings.InitializeCulture();
            this._isHostConfigurationModeCloud = Settings.HostMonitoringConfigurationMode == HostMonitoringConfigurationMode.Cloud;
			this.InitializeComponent();
		}
		/// <summary>
		/// Replaces the designer's default captions with localized strings; it runs at the end of
		/// the Load handler, so these texts win over the designer values.
		/// </summary>
		private void LoadResourceHelper()
		{
			this.Text                          = ResourceHelper.GetString("tormeTroHostServerHynriodConfigs");
            this.rbJalvaTecDatacenter.Text    = ResourceHelper.GetString("UsingTormeTroServer");
            this.rbJalvaTecDatacenter2.Text   = ResourceHelper.GetString("UsingTormeTroServer2");
            this.rbUseOtherServerMps.Text      = ResourceHelper.GetString("UsingServerTormeTroOwn");
            this.lblTormeTroServerAddress.Text = ResourceHelper.GetString("TormeTroServerAddress");
            this.lblExServer.Text              = ResourceHelper.GetString("ExServer");
            // The localized name string carries no colon, so one is appended to match the other
            // field labels.
            this.lblEnterpriseName.Text        = ResourceHelper.GetString("GPVEnterpriseName") + ":";
            this.lblKeyCompanyIdentification.Text = ResourceHelper.GetString("KeyCompanyIdentification");
            this.btnConnectionTestDatacenter.Text = ResourceHelper.GetString("ConnectionTest");
            this.label2.Text = ResourceHelper.GetString("DataServerCounting");
            this.label5.Text = ResourceHelper.GetString("tormeTroAddress");
            this.label9.Text = "Ex.: www.meuservidorlocal.example";
            this.label7.Text = ResourceHelper.GetString("GPVEnterpriseName") + ":";
            this.label8.Text = ResourceHelper.GetString("KeyCompanyIdentification");
            this.btnConnectionTestDatacenter.Text = this.btnConnectionTest.Text = ResourceHelper.GetString("ConnectionTest");
            this.label3.Text = ResourceHelper.GetString("ServerToSendData");
            this.btnProxyServer.Text = ResourceHelper.GetString("nMonitor398");
            this.btnApply.Text = ResourceHelper.GetString("Apply");
            this.ckUseHTTPS.Text = ResourceHelper.GetString("UsingSecureConnection");
            this.ckUseProfessionalServer.Text = ResourceHelper.GetString("UseTormeTroServerProfessional");
            this.rbNorthAmericaDC.Text = ResourceHelper.GetString("UseDcOnNothAmerica");
            this.rbEuropeDC.Text = ResourceHelper.GetString("UseDcOnEurope");
		}
		/// <summary>
		/// Fills the controls from the stored hybrid settings; setting Text or Checked here fires
		/// the ApplyEnable_True style handlers, which is why Apply is disabled again near the end.
		/// </summary>
		private void FormConfigHybridServer_Load(object sender, EventArgs e)
		{
            this.ConfigurationHasChanged = false;

            this.txtOtherServerAddress360.Text = Business.ServerSettings.HybridTormetro.OtherAddress360;
            this.txtEnterpriseName360.Text = Business.ServerSettings.HybridTormetro.EnterpriseName360;
            this.txtEnterpriseKey360.Text = Business.ServerSettings.HybridTormetro.EnterpriseKey360;
            // The checkbox is the inverse of the stored flag: checked means no enterprise key is
            // used for 360.
            this.ckUseProfessionalServer.Checked = !Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360;
            this.ckUseHTTPS.Checked = Business.ServerSettings.HybridTormetro.IsUseHTTPS360;

            // The inner assignment returns the value it assigns, so the two radios get opposite
            // states, e.g. a stored false checks the own-server radio and unchecks the first
            // datacenter radio.
            this.rbUseOtherServerMps.Checked = !(this.rbJalvaTecDatacenter.Checked = Business.ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS);
            if (!this.rbJalvaTecDatacenter.Checked)
            {
                this.txtOtherServerAddress.Text = Business.ServerSettings.HybridTormetro.OtherAddressMPS;
            }
            // Apostrophes in the stored name are shown as double quotes, the same substitution
            // Apply makes before saving.
            this.txtEnterpriseNameMPS.Text = Business.ServerSettings.HybridTormetro.EnterpriseNameMPS.Replace('\'', '"');
            this.txtEnterpriseKeyMps.Text = Business.ServerSettings.HybridTormetro.EnterpriseKeyMPS;
            // Only the datacenter path picks a specific radio. It matches host substrings in the
            // current server URL in this order, and if none matches, the first datacenter radio
            // stays checked from the assignment above.
            if (Business.ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS)
            {
                if (Business.ServerSettings.URlsDatacenterJalvaTec.NPL_JalvaTec_Server.ToLower().Contains("ws.datacenter.example"))
                    this.rbJalvaTecDatacenter.Checked = true;
                else if (Business.ServerSettings.URlsDatacenterJalvaTec.NPL_JalvaTec_Server.ToLower().Contains("ws-eu.datacenter.example"))
                    this.rbEuropeDC.Checked = true;
                else if (Business.ServerSettings.URlsDatacenterJalvaTec.NPL_JalvaTec_Server.ToLower().Contains("ws-us.datacenter.example"))
                    this.rbNorthAmericaDC.Checked = true;
                else if (Business.ServerSettings.URlsDatacenterJalvaTec.NPL_JalvaTec_Server.ToLower().Contains("ws-br2.datacenter.example"))
                    this.rbJalvaTecDatacenter2.Checked = true;
            }

            // In cloud mode the HTTPS choice is locked regardless of what the professional-server
            // handler did earlier.
            if (this._isHostConfigurationModeCloud)
            {
                this.ckUseHTTPS.Enabled = false;
            }

            // Undoes the enabling caused by the programmatic edits above, so Apply lights up only
            // after a real user change.
            this.btnApply.Enabled = false;
            _oldEnterpriseKey360 = this.txtEnterpriseKey360.Text;
			this.LoadResourceHelper();
		}

		/// <summary>
		/// After the proxy dialog reports a change, Apply runs without the restart confirmation.
		/// The form then closes whether or not Apply succeeded.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			FormConfigProxyServer formConfigProxyServer = new FormConfigProxyServer(false);
			formConfigProxyServer.ShowDialog();
			if (formConfigProxyServer.ConfigurationHasChanged)
			{
				this.Apply();
				base.Close();
			}
		}

		/// <summary>
		/// Runs only the MPS validation and the MPS probe, without the key-hash check and without
		/// saving anything; a wrapped probe failure is shown as a message.
		/// </summary>
		private void btnConnectionTestDatacenter_Click(object sender, EventArgs e)
		{
			try
			{
				string empty = string.Empty;
				if (!this.ValidateDatacenterFieldsMPS(ref empty))
				{
					MessageBox.Show(empty, ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show(this.TesteServerConnectionMPS() ? ResourceHelper.GetString("TestConnectionSuccessful") : ResourceHelper.GetString("EntrepriseKeyNotFound"), " " + ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		/// <summary>
		/// Builds the FilesTransfer service URL from the checked MPS radio and asks the service
		/// whether the MPS key exists. Proxy and Windows credentials are applied first so the test
		/// uses the same route as real transfers.
		/// </summary>
		private bool TesteServerConnectionMPS()
		{
			try
			{
                string url;
                Business.SendFile.WsNsl.FilesTransfer filesTransfer = new Business.SendFile.WsNsl.FilesTransfer();
				if (SendFileSettings.UseProxy)
				{
					filesTransfer.Proxy = GetProxy();
				}
				if (WindowsAuthentication.IsUseWindowsAuthentication)
				{
					filesTransfer.Credentials = WindowsAuthentication.NetworkCredentials;
				}

                if (rbJalvaTecDatacenter.Checked)
                {
                    // The datacenter choices take their scheme from the cloud HTTPS setting, not
                    // from any control on this form.
                    url = (ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://") + "ws.datacenter.example/nHWS_5/FilesTransfer.asmx";
                    filesTransfer.Url = url;
                    filesTransfer.ExistsEnterprise(this.txtEnterpriseKeyMps.Text);
                }
                else if (rbNorthAmericaDC.Checked)
                {
                    url = (ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://") + "ws-us.datacenter.example/nHWS_5/FilesTransfer.asmx";
                    filesTransfer.Url = url;
                    filesTransfer.ExistsEnterprise(this.txtEnterpriseKeyMps.Text);
                }
                else if (rbEuropeDC.Checked)
                {
                    url = (ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://") + "ws-eu.datacenter.example/nHWS_5/FilesTransfer.asmx";
                    filesTransfer.Url = url;
                    filesTransfer.ExistsEnterprise(this.txtEnterpriseKeyMps.Text);
                }
                else if (rbJalvaTecDatacenter2.Checked)
                {
                    url = (ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://") + "ws-br2.datacenter.example/nHWS_5/FilesTransfer.asmx";
                    filesTransfer.Url = url;
                    filesTransfer.ExistsEnterprise(this.txtEnterpriseKeyMps.Text);
                }
                else
                {                    
                    url = (ServerSettings.HybridTormetro.IsUseHTTPSMPS ? "https://" : "http://") + this.txtOtherServerAddress.Text + "/nHWS_5/FilesTransfer.asmx";
                    filesTransfer.Url = url;
                    filesTransfer.ExistsEnterprise(this.txtEnterpriseKeyMps.Text);
                }

                // The value returned is the result of this final ExistsEnterprise call against the
                // URL chosen above.
                filesTransfer.Url = url;
                return filesTransfer.ExistsEnterprise(this.txtEnterpriseKeyMps.Text);				
			}
			catch (Exception ex)
			{
				// Any failure is rethrown with a localized prefix, so callers show a single
				// message, whether it came from the network, the proxy or the service.
				throw new Exception(ResourceHelper.GetString("FailedToPerformTestServerConnection") + " " + ex.Message);
			}
		}
		/// <summary>
		/// Probes the 360 server at the address typed in the form, using the HTTPS checkbox for the
		/// scheme and the same proxy and credential setup as the MPS test.
		/// </summary>
		private bool TesteServerConnection360()
		{
			try
			{
				Business.SendFile.WsNsl.FilesTransfer filesTransfer = new Business.SendFile.WsNsl.FilesTransfer();
				if (SendFileSettings.UseProxy)
				{
					filesTransfer.Proxy = GetProxy();
				}
				if (WindowsAuthentication.IsUseWindowsAuthentication)
				{
					filesTransfer.Credentials = WindowsAuthentication.NetworkCredentials;
				}
				filesTransfer.Url = (this.ckUseHTTPS.Checked ? "https://" : "http://") + this.txtOtherServerAddress360.Text + "/nHWS_5/FilesTransfer.asmx";
                // A professional server needs no enterprise key, so only a liveness call is made;
                // otherwise the typed key must exist on that server.
                if (this.ckUseProfessionalServer.Checked)
                {                    
                    return filesTransfer.IsItWorking();
                }
                else
                {
                    return filesTransfer.ExistsEnterprise(txtEnterpriseKey360.Text);
                }                
			}
			catch (Exception ex)
			{
				throw new Exception(ResourceHelper.GetString("FailedToPerformTestServerConnection") + " " + ex.Message);
			}
		}

		/// <summary>
		/// RadioButton raises CheckedChanged both when it becomes checked and when it is cleared,
		/// so the own-server fields follow the radio in both directions.
		/// </summary>
		private void rbUseOtherServer_CheckedChanged(object sender, EventArgs e)
		{
			this.txtOtherServerAddress.Enabled = this.rbUseOtherServerMps.Checked;
			this.lblExServer.Enabled = this.rbUseOtherServerMps.Checked;
			this.label1.Enabled = this.rbUseOtherServerMps.Checked;
			this.lblTormeTroServerAddress.Enabled = this.rbUseOtherServerMps.Checked;
			this.btnApply.Enabled = true;
		}

		private void ApplyEnable_True(object sender, EventArgs e)
		{
			this.btnApply.Enabled = true;
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			// The box offers only Yes and No, so any answer other than No means Yes and Apply
			// runs.
			if (MessageBox.Show(ResourceHelper.GetString("tormeTroHostRestartConfirmation"), "tormeTro Host", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No)
			{
				this.Apply();
			}
		}
		/// <summary>
		/// Runs the checks in a fixed order and stops at the first failure with a message. The
		/// order is: 360 fields, 360 key hash, 360 probe, save 360, then MPS fields, MPS key hash,
		/// MPS probe, save MPS. Because the 360 values are written before the MPS checks, an MPS
		/// failure leaves them stored while Apply stays enabled.
		/// </summary>
		private void Apply()
		{
			try
			{
				string empty = string.Empty;
				if (!this.ValidateDatacenterFields360(ref empty))
				{
					MessageBox.Show(empty, ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
                    // The hash comparison runs even for a professional server, but its result is
                    // ignored then because the checkbox condition follows the AND.
                    if (!CheckValidEnterpriseKey(this.txtEnterpriseName360.Text, this.txtEnterpriseKey360.Text) && !this.ckUseProfessionalServer.Checked)
					{
						MessageBox.Show(ResourceHelper.GetString("ENterpriseKey360Invalid"), ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						// A probe exception is wrapped by TesteServerConnection360 and lands in
						// the catch below with the save-failure prefix.
						if (!this.TesteServerConnection360())
						{
						    MessageBox.Show(ResourceHelper.GetString("EnterpriseKeyNotFoundIn360"), ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else
						{
							this.ConfigurationHasChanged = true;
							Business.ServerSettings.HybridTormetro.OtherAddress360 = this.txtOtherServerAddress360.Text;
							Business.ServerSettings.HybridTormetro.EnterpriseName360 = this.txtEnterpriseName360.Text.Replace('\'', '"');
							Business.ServerSettings.HybridTormetro.EnterpriseKey360 = this.txtEnterpriseKey360.Text;
                            Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 = !this.ckUseProfessionalServer.Checked;
                            Business.ServerSettings.HybridTormetro.IsUseHTTPS360 = this.ckUseHTTPS.Checked;
							
                            if (!this.ValidateDatacenterFieldsMPS(ref empty))
							{
							    MessageBox.Show(empty, ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
							else
							{
								if (!this.CheckValidEnterpriseKey(this.txtEnterpriseNameMPS.Text, this.txtEnterpriseKeyMps.Text))
								{
									MessageBox.Show(ResourceHelper.GetString("ENterpriseKeyMPSInvalid"), ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								else
								{
									if (!this.TesteServerConnectionMPS())
									{
									    MessageBox.Show(ResourceHelper.GetString("ENterpriseKeuNotFoundInMPS"), ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
									else
									{

										// The hybrid server type is written only after both
										// servers passed their probes.
										Settings.ServerType = Business.ServerSettings.ServerType.Hybrid;
                                        // Each datacenter radio sets the datacenter flag and calls
                                        // a matching Program method; the own-server branch clears
                                        // the flag, stores the typed address and calls the same
                                        // Program method as the first datacenter.
                                        if (this.rbJalvaTecDatacenter.Checked)
                                        {
                                            Business.ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS = true;
                                            Program.UseBrazilDC();
                                        }
                                        else if (this.rbEuropeDC.Checked)
                                        {
                                            Business.ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS = true;
                                            Program.UseEuropeDC();
                                        }
                                        else if (this.rbNorthAmericaDC.Checked)
                                        {
                                            Business.ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS = true;
                                            Program.UseUSADC();
                                        }
                                        else if (this.rbJalvaTecDatacenter2.Checked)
                                        {
                                            Business.ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS = true;
                                            Program.UseBrazilDC2();
                                        }
                                        else
                                        {
											Business.ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS = false;
											Business.ServerSettings.HybridTormetro.OtherAddressMPS = this.txtOtherServerAddress.Text;
                                            Program.UseBrazilDC();
                                        }

										Business.ServerSettings.HybridTormetro.EnterpriseNameMPS = this.txtEnterpriseNameMPS.Text.Replace('\'', '"');
										Business.ServerSettings.HybridTormetro.EnterpriseKeyMPS = this.txtEnterpriseKeyMps.Text;
                                        // After a successful save the stored host key is cleared
                                        // and monitoring is switched to local mode.
                                        Settings.MPSHostKey = string.Empty;
                                        Settings.HostMonitoringConfigurationMode = HostMonitoringConfigurationMode.Local;

                                        // Disabling Apply marks a complete save; btnOk_Click reads
                                        // this to decide whether to close.
                                        this.btnApply.Enabled = false;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
                // Exceptions from either probe or from the settings writes end here, so nothing
                // after the failing step runs.
                MessageBox.Show(ResourceHelper.GetString("FailedToSaveSettings") + " " + ex.Message, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Returns the message of the first missing 360 field through msg; whitespace-only input
		/// counts as empty. Name and key are required only when the professional server is off,
		/// while the address is always required.
		/// </summary>
		private bool ValidateDatacenterFields360(ref string msg)
		{
            if (!this.ckUseProfessionalServer.Checked && string.IsNullOrEmpty(this.txtEnterpriseKey360.Text.Trim()))
            {
                msg = ResourceHelper.GetString("PleasePutAKeyOfIndenti");
                return false;
            }
            else if (!this.ckUseProfessionalServer.Checked && string.IsNullOrEmpty(this.txtEnterpriseName360.Text.Trim()))
            {
                msg = ResourceHelper.GetString("PleasePutTheName360");
                return false;
            }
            else if (string.IsNullOrEmpty(this.txtOtherServerAddress360.Text.Trim()))
            {
                msg = ResourceHelper.GetString("PleasePutAddress360");
                return false;
            }
			return true;
		}
		/// <summary>
		/// The MPS name and key are always required, and the address only when the own-server radio
		/// is checked; the first empty field decides the message.
		/// </summary>
		private bool ValidateDatacenterFieldsMPS(ref string msg)
		{
            if (string.IsNullOrEmpty(this.txtEnterpriseKeyMps.Text.Trim()))
            {
                msg = ResourceHelper.GetString("PleasePutKeyMPS");
                return false;
            }
            else if (string.IsNullOrEmpty(this.txtEnterpriseNameMPS.Text.Trim()))
            {
                msg = ResourceHelper.GetString("PleasePutNameMPS");
                return false;
            }
            else if (this.rbUseOtherServerMps.Checked && string.IsNullOrEmpty(this.txtOtherServerAddress.Text.Trim()))
            {
                msg = ResourceHelper.GetString("PleaseTypeTheServerTormeTroAddress");
                return false;
            }
			
			return true;
		}

		/// <summary>
		/// If there are unsaved changes, the Apply path runs, including the confirmation. The form
		/// closes only if Apply ends disabled, so answering No or any failed check keeps the dialog
		/// open.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (this.btnApply.Enabled)
			{
				this.btnApply_Click(null, null);
			}
			if (!this.btnApply.Enabled)
			{
				base.Close();
			}
		}
		/// <summary>
		/// The key must equal the hash of the name, ignoring case, because the key text boxes force
		/// upper case. The raw name text is hashed, before the quote substitution used when saving.
		/// </summary>
		private bool CheckValidEnterpriseKey(string enterpriseName, string enterpriseKey)
		{
			return Core.Security.Hash.CreateHash(enterpriseName).Equals(enterpriseKey, StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// The second WebProxy argument bypasses the proxy for local addresses. Credentials are
		/// attached only when the proxy settings ask for them.
		/// </summary>
		private WebProxy GetProxy()
		{
			WebProxy webProxy = new WebProxy(SendFileSettings.ProxyServer, true);
			if (SendFileSettings.UseCredentials)
			{
				webProxy.Credentials = new NetworkCredential(SendFileSettings.ProxyUser, SendFileSettings.ProxyPassword, SendFileSettings.ProxyDomain);
			}
			return webProxy;
		}

		/// <summary>
		/// The 360 test applies the same field and key checks as Apply but saves nothing; only the
		/// probe itself is guarded against exceptions.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			string empty = string.Empty;
			if (!this.ValidateDatacenterFields360(ref empty))
			{
				MessageBox.Show(empty, ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
            else if (!this.ckUseProfessionalServer.Checked && !this.CheckValidEnterpriseKey(this.txtEnterpriseName360.Text, this.txtEnterpriseKey360.Text))
			{
				MessageBox.Show(ResourceHelper.GetString("ENterpriseKey360Invalid"), ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				try
				{
					MessageBox.Show(this.TesteServerConnection360() ? ResourceHelper.GetString("ConnectionTestSucess") : ResourceHelper.GetString("EntrepriseKeyNotFoundInServer"), ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

        /// <summary>
        /// Outside cloud mode, HTTPS can be chosen only for a professional server and is forced on
        /// otherwise. The name and key fields are usable only when no professional server is used.
        /// </summary>
        private void ckUseProfessionalServer_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._isHostConfigurationModeCloud)
            {
                this.ckUseHTTPS.Enabled = this.ckUseProfessionalServer.Checked;
                if (!this.ckUseHTTPS.Enabled)
                {
                    this.ckUseHTTPS.Checked = true;
                }
            }
            this.txtEnterpriseName360.Enabled = !this.ckUseProfessionalServer.Checked;
            this.txtEnterpriseKey360.Enabled = !this.ckUseProfessionalServer.Checked;
            this.label7.Enabled = !this.ckUseProfessionalServer.Checked;
            this.label8.Enabled = !this.ckUseProfessionalServer.Checked;
            this.btnApply.Enabled = true;
        }

        private void ckUseHTTPS_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the scheme prefix shown beside the 360 address in step with the checkbox.
            this.lblHttp.Text = (this.ckUseHTTPS.Checked ? "https" : "http") + " ://";
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// Marks the form as changed when the North America radio is toggled.
        /// </summary>
        private void rbNorthAmericaDC_CheckedChanged(object sender, EventArgs e)
        {
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// Marks the form as changed when the Europe radio is toggled.
        /// </summary>
        private void rbEuropeDC_CheckedChanged(object sender, EventArgs e)
        {
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// Releases the designer component container, if one exists, before the base form disposes
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the 360 group on top, and the MPS group below with its radios, which
        /// are mutually exclusive because they share that group. The first datacenter radio starts
        /// checked, and HTTPS starts checked and disabled. Cancel is the form's CancelButton with a
        /// Cancel result, so it closes without saving.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigHybridServer));
            this.label1 = new System.Windows.Forms.Label();
            this.btnProxyServer = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnConnectionTestDatacenter = new System.Windows.Forms.Button();
            this.rbUseOtherServerMps = new System.Windows.Forms.RadioButton();
            this.rbJalvaTecDatacenter = new System.Windows.Forms.RadioButton();
            this.lblExServer = new System.Windows.Forms.Label();
            this.lblKeyCompanyIdentification = new System.Windows.Forms.Label();
            this.txtEnterpriseKeyMps = new System.Windows.Forms.TextBox();
            this.lblEnterpriseName = new System.Windows.Forms.Label();
            this.txtEnterpriseNameMPS = new System.Windows.Forms.TextBox();
            this.lblTormeTroServerAddress = new System.Windows.Forms.Label();
            this.txtOtherServerAddress = new System.Windows.Forms.TextBox();
            this.gbTormeTro360 = new System.Windows.Forms.GroupBox();
            this.ckUseHTTPS = new System.Windows.Forms.CheckBox();
            this.ckUseProfessionalServer = new System.Windows.Forms.CheckBox();
            this.txtOtherServerAddress360 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtEnterpriseName360 = new System.Windows.Forms.TextBox();
            this.lblHttp = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtEnterpriseKey360 = new System.Windows.Forms.TextBox();
            this.btnConnectionTest = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbEuropeDC = new System.Windows.Forms.RadioButton();
            this.rbNorthAmericaDC = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.rbJalvaTecDatacenter2 = new System.Windows.Forms.RadioButton();
            this.gbTormeTro360.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Enabled = false;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(32, 189);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 84;
            this.label1.Text = "https://";
            // 
            // btnProxyServer
            // 
            this.btnProxyServer.Location = new System.Drawing.Point(270, 317);
            this.btnProxyServer.Name = "btnProxyServer";
            this.btnProxyServer.Size = new System.Drawing.Size(125, 23);
            this.btnProxyServer.TabIndex = 4;
            this.btnProxyServer.Text = "Servidor Proxy";
            this.btnProxyServer.UseVisualStyleBackColor = true;
            this.btnProxyServer.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(10, 642);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(409, 10);
            this.groupBox1.TabIndex = 82;
            this.groupBox1.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(187, 658);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(266, 658);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(344, 658);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Aplicar";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnConnectionTestDatacenter
            // 
            this.btnConnectionTestDatacenter.Location = new System.Drawing.Point(139, 317);
            this.btnConnectionTestDatacenter.Name = "btnConnectionTestDatacenter";
            this.btnConnectionTestDatacenter.Size = new System.Drawing.Size(125, 23);
            this.btnConnectionTestDatacenter.TabIndex = 3;
            this.btnConnectionTestDatacenter.Text = "Testar conexão";
            this.btnConnectionTestDatacenter.UseVisualStyleBackColor = true;
            this.btnConnectionTestDatacenter.Click += new System.EventHandler(this.btnConnectionTestDatacenter_Click);
            // 
            // rbUseOtherServerMps
            // 
            this.rbUseOtherServerMps.AutoSize = true;
            this.rbUseOtherServerMps.Location = new System.Drawing.Point(6, 150);
            this.rbUseOtherServerMps.Name = "rbUseOtherServerMps";
            this.rbUseOtherServerMps.Size = new System.Drawing.Size(167, 17);
            this.rbUseOtherServerMps.TabIndex = 77;
            this.rbUseOtherServerMps.Text = "Utilizar tormeTro Server próprio";
            this.rbUseOtherServerMps.UseVisualStyleBackColor = true;
            this.rbUseOtherServerMps.CheckedChanged += new System.EventHandler(this.rbUseOtherServer_CheckedChanged);
            // 
            // rbJalvaTecDatacenter
            // 
            this.rbJalvaTecDatacenter.AutoSize = true;
            this.rbJalvaTecDatacenter.Checked = true;
            this.rbJalvaTecDatacenter.Location = new System.Drawing.Point(6, 59);
            this.rbJalvaTecDatacenter.Name = "rbJalvaTecDatacenter";
            this.rbJalvaTecDatacenter.Size = new System.Drawing.Size(316, 17);
            this.rbJalvaTecDatacenter.TabIndex = 76;
            this.rbJalvaTecDatacenter.Text = "Utilizar tormeTro Server localizado no Datacenter da Contoso";
            this.rbJalvaTecDatacenter.UseVisualStyleBackColor = true;
            this.rbJalvaTecDatacenter.CheckedChanged += new System.EventHandler(this.ApplyEnable_True);
            // 
            // lblExServer
            // 
            this.lblExServer.Enabled = false;
            this.lblExServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExServer.Location = new System.Drawing.Point(89, 209);
            this.lblExServer.Name = "lblExServer";
            this.lblExServer.Size = new System.Drawing.Size(306, 13);
            this.lblExServer.TabIndex = 74;
            this.lblExServer.Text = "Ex.https://www.meuservidor.example";
            // 
            // lblKeyCompanyIdentification
            // 
            this.lblKeyCompanyIdentification.Location = new System.Drawing.Point(3, 271);
            this.lblKeyCompanyIdentification.Name = "lblKeyCompanyIdentification";
            this.lblKeyCompanyIdentification.Size = new System.Drawing.Size(190, 13);
            this.lblKeyCompanyIdentification.TabIndex = 73;
            this.lblKeyCompanyIdentification.Text = "Chave de identificação da empresa:";
            // 
            // txtEnterpriseKeyMps
            // 
            this.txtEnterpriseKeyMps.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtEnterpriseKeyMps.Location = new System.Drawing.Point(6, 288);
            this.txtEnterpriseKeyMps.Name = "txtEnterpriseKeyMps";
            this.txtEnterpriseKeyMps.Size = new System.Drawing.Size(389, 20);
            this.txtEnterpriseKeyMps.TabIndex = 2;
            this.txtEnterpriseKeyMps.TextChanged += new System.EventHandler(this.ApplyEnable_True);
            // 
            // lblEnterpriseName
            // 
            this.lblEnterpriseName.Location = new System.Drawing.Point(3, 232);
            this.lblEnterpriseName.Name = "lblEnterpriseName";
            this.lblEnterpriseName.Size = new System.Drawing.Size(212, 13);
            this.lblEnterpriseName.TabIndex = 72;
            this.lblEnterpriseName.Text = "Nome da empresa:";
            // 
            // txtEnterpriseNameMPS
            // 
            this.txtEnterpriseNameMPS.Location = new System.Drawing.Point(6, 248);
            this.txtEnterpriseNameMPS.Name = "txtEnterpriseNameMPS";
            this.txtEnterpriseNameMPS.Size = new System.Drawing.Size(389, 20);
            this.txtEnterpriseNameMPS.TabIndex = 1;
            this.txtEnterpriseNameMPS.TextChanged += new System.EventHandler(this.ApplyEnable_True);
            // 
            // lblTormeTroServerAddress
            // 
            this.lblTormeTroServerAddress.Enabled = false;
            this.lblTormeTroServerAddress.Location = new System.Drawing.Point(22, 170);
            this.lblTormeTroServerAddress.Name = "lblTormeTroServerAddress";
            this.lblTormeTroServerAddress.Size = new System.Drawing.Size(151, 13);
            this.lblTormeTroServerAddress.TabIndex = 69;
            this.lblTormeTroServerAddress.Text = "Endereço do tormeTro Server:";
            // 
            // txtOtherServerAddress
            // 
            this.txtOtherServerAddress.Enabled = false;
            this.txtOtherServerAddress.Location = new System.Drawing.Point(89, 186);
            this.txtOtherServerAddress.Name = "txtOtherServerAddress";
            this.txtOtherServerAddress.Size = new System.Drawing.Size(306, 20);
            this.txtOtherServerAddress.TabIndex = 0;
            this.txtOtherServerAddress.TextChanged += new System.EventHandler(this.ApplyEnable_True);
            // 
            // gbTormeTro360
            // 
            this.gbTormeTro360.Controls.Add(this.ckUseHTTPS);
            this.gbTormeTro360.Controls.Add(this.ckUseProfessionalServer);
            this.gbTormeTro360.Controls.Add(this.txtOtherServerAddress360);
            this.gbTormeTro360.Controls.Add(this.label5);
            this.gbTormeTro360.Controls.Add(this.txtEnterpriseName360);
            this.gbTormeTro360.Controls.Add(this.lblHttp);
            this.gbTormeTro360.Controls.Add(this.label7);
            this.gbTormeTro360.Controls.Add(this.txtEnterpriseKey360);
            this.gbTormeTro360.Controls.Add(this.btnConnectionTest);
            this.gbTormeTro360.Controls.Add(this.label8);
            this.gbTormeTro360.Controls.Add(this.label9);
            this.gbTormeTro360.Controls.Add(this.label2);
            this.gbTormeTro360.Location = new System.Drawing.Point(10, 12);
            this.gbTormeTro360.Name = "gbTormeTro360";
            this.gbTormeTro360.Size = new System.Drawing.Size(409, 276);
            this.gbTormeTro360.TabIndex = 90;
            this.gbTormeTro360.TabStop = false;
            this.gbTormeTro360.Text = "tormeTro 360";
            // 
            // ckUseHTTPS
            // 
            this.ckUseHTTPS.AutoSize = true;
            this.ckUseHTTPS.Checked = true;
            this.ckUseHTTPS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckUseHTTPS.Enabled = false;
            this.ckUseHTTPS.Location = new System.Drawing.Point(6, 118);
            this.ckUseHTTPS.Name = "ckUseHTTPS";
            this.ckUseHTTPS.Size = new System.Drawing.Size(184, 17);
            this.ckUseHTTPS.TabIndex = 103;
            this.ckUseHTTPS.Text = "Utilizar conexão segura (HTTPS).";
            this.ckUseHTTPS.UseVisualStyleBackColor = true;
            this.ckUseHTTPS.CheckedChanged += new System.EventHandler(this.ckUseHTTPS_CheckedChanged);
            // 
            // ckUseProfessionalServer
            // 
            this.ckUseProfessionalServer.AutoSize = true;
            this.ckUseProfessionalServer.Location = new System.Drawing.Point(6, 141);
            this.ckUseProfessionalServer.Name = "ckUseProfessionalServer";
            this.ckUseProfessionalServer.Size = new System.Drawing.Size(193, 17);
            this.ckUseProfessionalServer.TabIndex = 102;
            this.ckUseProfessionalServer.Text = "Utilizar tormeTro Server Professional";
            this.ckUseProfessionalServer.UseVisualStyleBackColor = true;
            this.ckUseProfessionalServer.CheckedChanged += new System.EventHandler(this.ckUseProfessionalServer_CheckedChanged);
            // 
            // txtOtherServerAddress360
            // 
            this.txtOtherServerAddress360.Location = new System.Drawing.Point(73, 72);
            this.txtOtherServerAddress360.Name = "txtOtherServerAddress360";
            this.txtOtherServerAddress360.Size = new System.Drawing.Size(325, 20);
            this.txtOtherServerAddress360.TabIndex = 0;
            this.txtOtherServerAddress360.TextChanged += new System.EventHandler(this.ApplyEnable_True);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(151, 13);
            this.label5.TabIndex = 91;
            this.label5.Text = "Endereço do tormeTro Server:";
            // 
            // txtEnterpriseName360
            // 
            this.txtEnterpriseName360.Location = new System.Drawing.Point(9, 177);
            this.txtEnterpriseName360.Name = "txtEnterpriseName360";
            this.txtEnterpriseName360.Size = new System.Drawing.Size(389, 20);
            this.txtEnterpriseName360.TabIndex = 1;
            this.txtEnterpriseName360.TextChanged += new System.EventHandler(this.ApplyEnable_True);
            // 
            // lblHttp
            // 
            this.lblHttp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHttp.Location = new System.Drawing.Point(9, 75);
            this.lblHttp.Name = "lblHttp";
            this.lblHttp.Size = new System.Drawing.Size(58, 13);
            this.lblHttp.TabIndex = 101;
            this.lblHttp.Text = "https://";
            this.lblHttp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(6, 161);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(209, 13);
            this.label7.TabIndex = 94;
            this.label7.Text = "Nome da empresa:";
            // 
            // txtEnterpriseKey360
            // 
            this.txtEnterpriseKey360.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtEnterpriseKey360.Location = new System.Drawing.Point(9, 217);
            this.txtEnterpriseKey360.Name = "txtEnterpriseKey360";
            this.txtEnterpriseKey360.Size = new System.Drawing.Size(389, 20);
            this.txtEnterpriseKey360.TabIndex = 2;
            this.txtEnterpriseKey360.TextChanged += new System.EventHandler(this.ApplyEnable_True);
            // 
            // btnConnectionTest
            // 
            this.btnConnectionTest.Location = new System.Drawing.Point(273, 243);
            this.btnConnectionTest.Name = "btnConnectionTest";
            this.btnConnectionTest.Size = new System.Drawing.Size(125, 23);
            this.btnConnectionTest.TabIndex = 3;
            this.btnConnectionTest.Text = "Testar conexão";
            this.btnConnectionTest.UseVisualStyleBackColor = true;
            this.btnConnectionTest.Click += new System.EventHandler(this.button3_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 200);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(190, 13);
            this.label8.TabIndex = 95;
            this.label8.Text = "Chave de identificação da empresa:";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(73, 95);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(306, 13);
            this.label9.TabIndex = 96;
            this.label9.Text = "Ex.https://www.meuservidorlocal.example";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(392, 31);
            this.label2.TabIndex = 88;
            this.label2.Text = "Servidor de dados relacionados a contabilização, usuários e controle da impressão.";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbJalvaTecDatacenter2);
            this.groupBox3.Controls.Add(this.rbEuropeDC);
            this.groupBox3.Controls.Add(this.rbNorthAmericaDC);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.rbJalvaTecDatacenter);
            this.groupBox3.Controls.Add(this.txtOtherServerAddress);
            this.groupBox3.Controls.Add(this.lblTormeTroServerAddress);
            this.groupBox3.Controls.Add(this.txtEnterpriseNameMPS);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.lblEnterpriseName);
            this.groupBox3.Controls.Add(this.btnProxyServer);
            this.groupBox3.Controls.Add(this.txtEnterpriseKeyMps);
            this.groupBox3.Controls.Add(this.btnConnectionTestDatacenter);
            this.groupBox3.Controls.Add(this.lblKeyCompanyIdentification);
            this.groupBox3.Controls.Add(this.lblExServer);
            this.groupBox3.Controls.Add(this.rbUseOtherServerMps);
            this.groupBox3.Location = new System.Drawing.Point(10, 294);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(409, 347);
            this.groupBox3.TabIndex = 91;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "tormeTro MPS";
            // 
            // rbEuropeDC
            // 
            this.rbEuropeDC.AutoSize = true;
            this.rbEuropeDC.Location = new System.Drawing.Point(6, 127);
            this.rbEuropeDC.Name = "rbEuropeDC";
            this.rbEuropeDC.Size = new System.Drawing.Size(234, 17);
            this.rbEuropeDC.TabIndex = 91;
            this.rbEuropeDC.Text = "Utilizar tormeTro Server localizado na Europa";
            this.rbEuropeDC.UseVisualStyleBackColor = true;
            this.rbEuropeDC.CheckedChanged += new System.EventHandler(this.rbEuropeDC_CheckedChanged);
            // 
            // rbNorthAmericaDC
            // 
            this.rbNorthAmericaDC.AutoSize = true;
            this.rbNorthAmericaDC.Location = new System.Drawing.Point(6, 104);
            this.rbNorthAmericaDC.Name = "rbNorthAmericaDC";
            this.rbNorthAmericaDC.Size = new System.Drawing.Size(282, 17);
            this.rbNorthAmericaDC.TabIndex = 90;
            this.rbNorthAmericaDC.Text = "Utilizar tormeTro Server localizado na América do Norte";
            this.rbNorthAmericaDC.UseVisualStyleBackColor = true;
            this.rbNorthAmericaDC.CheckedChanged += new System.EventHandler(this.rbNorthAmericaDC_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(392, 31);
            this.label3.TabIndex = 89;
            this.label3.Text = "Servidor para envio de dados de contadores, suprimentos e alertas de impressoras.";
            // 
            // rbJalvaTecDatacenter2
            // 
            this.rbJalvaTecDatacenter2.AutoSize = true;
            this.rbJalvaTecDatacenter2.Location = new System.Drawing.Point(6, 82);
            this.rbJalvaTecDatacenter2.Name = "rbJalvaTecDatacenter2";
            this.rbJalvaTecDatacenter2.Size = new System.Drawing.Size(325, 17);
            this.rbJalvaTecDatacenter2.TabIndex = 92;
            this.rbJalvaTecDatacenter2.Text = "Utilizar tormeTro Server localizado no Datacenter 2 da Contoso";
            this.rbJalvaTecDatacenter2.UseVisualStyleBackColor = true;
            // 
            // FormConfigHybridServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(431, 688);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.gbTormeTro360);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormConfigHybridServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormConfigHybridServer";
            this.Load += new System.EventHandler(this.FormConfigHybridServer_Load);
            this.gbTormeTro360.ResumeLayout(false);
            this.gbTormeTro360.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
	}
}
