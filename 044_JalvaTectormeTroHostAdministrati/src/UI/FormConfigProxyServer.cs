/*
 * Lets the user view and change the proxy settings kept in SendFileSettings. Load copies the
 * stored values into the controls, and every edit turns on Apply. Apply checks the fields, writes
 * them back and, when enabled, stops and starts two services before restarting the application.
 * The test button checks the same fields, then sends one HTTP request through a WebProxy built
 * from them.
 */
using System;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using tormeTro.Host.Infra.Services.Manager.Interfaces;
using JalvaTec.Core.Globalization;
using System.Net;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
	public partial class FormConfigProxyServer : Form
	{
		#region Atributes

		/// <summary>
		/// Service names for RestartServices, which stops the host before the API service and
		/// starts them in the reverse order.
		/// </summary>
		private const string SERVICE_NAME_HOST_API = "tormeTro.Host.ApiService";
		private const string SERVICE_NAME_HOST = "tormeTro.Host";
		private bool _restartServicesAfterChanges = false;
		private readonly IServicesManager _serviceManager;

		/// <summary>
		/// Reset to false on every Load and set to true only after Apply's validation passes.
		/// </summary>
		public bool ConfigurationHasChanged { get; private set; }

		#endregion Atributes

		#region Constructor

		public FormConfigProxyServer()
		{
			GlobalizationSettings.InitializeCulture();
			InitializeComponent();

			//Traduzindo a tela
			this.Text = "tormeTro Host - " + ResourceHelper.GetString("ProxySettings");

			lblInfoProxy.Text = ResourceHelper.GetString("UseOfProxyEnable");

			ckUseProxy.Text = ResourceHelper.GetString("UsingProxyForCommunication");
			lblAddress.Text = ResourceHelper.GetString("Address") + ":";

			ckUseProxyCredentials.Text = ResourceHelper.GetString("AuthProxyIsRequired");

			grpCredentials.Text = ResourceHelper.GetString("Autentication");
			lblPass.Text = ResourceHelper.GetString("Pass") + ":";
			lblLogin.Text = ResourceHelper.GetString("Login") + ":";
			lblPassConfirm.Text = ResourceHelper.GetString("ConfirmPass");
			lblDomain.Text = ResourceHelper.GetString("Domain(optional)");
			lblPort.Text = ResourceHelper.GetString("Port") + ":";

			btnConnectionTestProxy.Text = ResourceHelper.GetString("ConnectionTest") + "...";

			btnOk.Text = ResourceHelper.GetString("OK");
			btnApply.Text = ResourceHelper.GetString("Apply");
			btnCancel.Text = ResourceHelper.GetString("Cancel");
			// The bool constructor chains to this one first, so its argument overwrites this
			// default of true.
			_restartServicesAfterChanges = true;
			_serviceManager = IoC.GetInstance().Get<IServicesManager>();
		}

		public FormConfigProxyServer(bool restartServicesAfterChanges) : this()
		{
			_restartServicesAfterChanges = restartServicesAfterChanges;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Setting Checked and Text here raises the CheckedChanged and TextChanged handlers, which
		/// enable Apply, so the last step turns Apply off again.
		/// </summary>
		private void FormConfigProxyServer_Load(object sender, EventArgs e)
		{
			ConfigurationHasChanged = false;

			ckUseProxy.Checked = SendFileSettings.UseProxy;

			if (ckUseProxy.Checked)
			{
				string proxyServer = SendFileSettings.ProxyServer;

				if (proxyServer != string.Empty)
				{
					string[] address;

					if (proxyServer.IndexOf("http://") == -1)
					{
						address = proxyServer.Split(":".ToCharArray());
						txtProxyAddress.Text = address[0].Trim();
						txtProxyPort.Text = address[1].Trim();
					}
					else
					{
						address = proxyServer.Split(":".ToCharArray());
						txtProxyAddress.Text = address[0].Trim() + ":" + address[1].Trim();
						txtProxyPort.Text = address[2].Trim();
					}
				}

				ckUseProxyCredentials.Checked = SendFileSettings.UseCredentials;

				if (ckUseProxyCredentials.Checked)
				{
					txtLogin.Text = SendFileSettings.ProxyUser;
					txtDomain.Text = SendFileSettings.ProxyDomain;
					txtPass.Text = SendFileSettings.ProxyPassword;
					// The confirmation password is never stored, so both boxes are filled from the
					// same value to keep validation passing.
					txtConfirmPass.Text = SendFileSettings.ProxyPassword;
				}
			}

			btnApply.Enabled = false;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Apply leaves its button enabled when the user answers No or validation throws, so the
		/// second check keeps the form open in those cases.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (btnApply.Enabled)
			{
				btnApply_Click(null, null);
			}

			if (!btnApply.Enabled)
			{
				Close();
			}
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			// Answering No returns before anything is saved or checked.
			if (MessageBox.Show(ResourceHelper.GetString("tormeTroHostRestartConfirmation"), "tormeTro Host", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
				return;

			try
			{
				ValidateProxyFields();

				ConfigurationHasChanged = true;

				SendFileSettings.UseProxy = ckUseProxy.Checked;
				SendFileSettings.UseCredentials = ckUseProxyCredentials.Checked;
				// Saved as "address:port", the format Load splits apart again.
				SendFileSettings.ProxyServer = txtProxyAddress.Text.Trim() + ":" + txtProxyPort.Text.Trim();
				// Single quotes in the login, domain and password are saved as double quotes.
				SendFileSettings.ProxyUser = txtLogin.Text.Replace('\'', '"');
				SendFileSettings.ProxyDomain = txtDomain.Text.Replace('\'', '"');
				SendFileSettings.ProxyPassword = txtPass.Text.Replace('\'', '"');

				// Turned off before any restart, so a following Ok check sees nothing pending.
				btnApply.Enabled = false;
				if (_restartServicesAfterChanges)
				{
					RestartServices();
				}
			}
			catch (Exception erro)
			{
				MessageBox.Show(ResourceHelper.GetString("FailAtSaveData") + erro.Message, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Closes the form, then runs the service restart on a background task while a modal wait
		/// message is shown. Each Stop and Start gets 30000 ms. A failure is logged to the event
		/// log, and Application.Restart runs whether or not the calls succeeded.
		/// </summary>
		private void RestartServices()
		{
			Close();

			Task.Factory.StartNew(() =>
			{
				try
				{
					_serviceManager.Stop(SERVICE_NAME_HOST, 30000);
					_serviceManager.Stop(SERVICE_NAME_HOST_API, 30000);
					_serviceManager.Start(SERVICE_NAME_HOST_API, 30000);
					_serviceManager.Start(SERVICE_NAME_HOST, 30000);
				}
				catch (Exception e)
				{
					TraceHelper.WriteInEventVwr("Falha ao reiniciar serviços: " + e?.ToString(), EventLogEntryType.Error);
				}
				System.Windows.Forms.Application.Restart();
			});

			new FormMessage(ResourceHelper.GetString("WaitForFinish")).ShowDialog();
		}

		/// <summary>
		/// Does nothing while the proxy is off. Otherwise it throws on the first failing rule, in
		/// this order: address, port, login, password, matching confirmation, numeric port, and an
		/// address that WebProxy accepts. The text of each exception is what callers show the user.
		/// </summary>
		private void ValidateProxyFields()
		{
			if (ckUseProxy.Checked)
			{
				if (txtProxyAddress.Text.Trim() == string.Empty)
				{
					throw new Exception(ResourceHelper.GetString("PleaseEnterProxyServerAddress"));
				}

				if (txtProxyPort.Text.Trim() == string.Empty)
				{
					throw new Exception(ResourceHelper.GetString("PleaseEnterProxyServerPort"));
				}

				if (ckUseProxyCredentials.Checked)
				{
					if (txtLogin.Text.Trim() == string.Empty)
					{
						throw new Exception(ResourceHelper.GetString("PleaseEnterUserLogon"));
					}

					if (txtPass.Text.Trim() == string.Empty)
					{
						throw new Exception(ResourceHelper.GetString("PleaseEnterPass"));
					}

					if (txtPass.Text.Trim() != txtConfirmPass.Text.Trim())
					{
						throw new Exception(ResourceHelper.GetString("ConfirmPassInvalid"));
					}
				}

				int port;

				if (!Int32.TryParse(txtProxyPort.Text.Trim(), out port))
				{
					throw new Exception(ResourceHelper.GetString("InvalidPortProxyServer"));
				}

				try
				{
					GetProxy();
				}
				catch
				{
					// Whatever GetProxy throws is replaced by a single invalid-address message.
					throw new Exception(ResourceHelper.GetString("InvalidAddressProxyServer"));
				}
			}
		}

		private void ckUseProxy_CheckedChanged(object sender, EventArgs e)
		{
			lblAddress.Enabled = ckUseProxy.Checked;
			lblPort.Enabled = ckUseProxy.Checked;
			txtProxyAddress.Enabled = ckUseProxy.Checked;
			txtProxyPort.Enabled = ckUseProxy.Checked;

			// avaliar o checked ckCredential
			if (!ckUseProxy.Checked && ckUseProxyCredentials.Checked)
				ckUseProxyCredentials.Checked = false;

			//habilitando chkbox ckUseProxyCredentials
			ckUseProxyCredentials.Enabled = ckUseProxy.Checked;

			EnableApplyChanges(null, null);
		}

		/// <summary>
		/// Shared by every text box and both check boxes.
		/// </summary>
		private void EnableApplyChanges(object sender, EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void ckUseProxyCredentials_CheckedChanged(object sender, EventArgs e)
		{
			grpCredentials.Enabled = ckUseProxyCredentials.Checked;
			EnableApplyChanges(null, null);
		}

		/// <summary>
		/// Any exception from validation or from the request, including a failed connection, is
		/// shown as a warning.
		/// </summary>
		private void btnConnectionTestProxy_Click(object sender, EventArgs e)
		{
			try
			{
				ValidateProxyFields();

				TesteServerConnection();

				MessageBox.Show(ResourceHelper.GetString("ConnectionSucess"), ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception erro)
			{
				MessageBox.Show(erro.Message, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Uses a 15000 ms timeout. HttpWebRequest already throws on most error statuses, and the
		/// checks below cover a non-OK status or a null stream that do not throw. Every error is
		/// rethrown with a prefixed message, and the cursor is reset in finally.
		/// </summary>
		private void TesteServerConnection()
		{
			const string url = "http://www.vendor.example";

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
				request.Timeout = 15000;
				request.Proxy = GetProxy();

				// Validando resultado com os WebServices.
				HttpWebResponse response = (HttpWebResponse) request.GetResponse();

				if (response.StatusCode != HttpStatusCode.OK)
				{
					throw new System.Exception(ResourceHelper.GetString("ReturnWebResponse") + response.StatusCode.ToString());
				}

				if (response.GetResponseStream() == null)
				{
					throw new System.Exception(ResourceHelper.GetString("FailAtLoadPage"));
				}
			}
			catch (System.Exception erro)
			{
				throw new System.Exception(ResourceHelper.GetString("FailAtDoConnectionTest") + erro.Message);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private WebProxy GetProxy()
		{
			// Address "proxy.local" with port "3128" gives "proxy.local:3128". Unlike validation,
			// the credentials below use the untrimmed text.
			WebProxy _proxy = new WebProxy(txtProxyAddress.Text.Trim() + ":" + txtProxyPort.Text.Trim());

			// Autenticação no proxy
			if (ckUseProxyCredentials.Checked)
			{
				_proxy.Credentials = new NetworkCredential(txtLogin.Text, txtPass.Text, txtDomain.Text);
			}

			return _proxy;
		}

		#endregion Methods
	}
}
