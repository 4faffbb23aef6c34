using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CachePolicies.Tests;
using CloudServices;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Tools.QuotaRefresh;
using Xunit;
using static Tools.Tests.FormDriver;
using HostSettings = JalvaTec.tormeTro.Host.Business.Settings;

namespace Tools.Tests
{
    [Collection("InstalledHost")]
    public class QuotaRefreshTests
    {
        private const string EnterpriseName = "Tools Enterprise";
        private const string EnterpriseKey = "tools-enterprise-key";

        private readonly CacheServiceHost _host;

        public QuotaRefreshTests(CacheServiceHost host)
        {
            _host = host;
        }

        /// <summary>
        /// A cloud host with no pending debits: the tool asks the quotas web service (the cloud
        /// stand-in) for ana's balances and stores them in the cache; the private side the service
        /// leaves out is stored as zero.
        /// </summary>
        [Fact]
        public void RefreshesTheUsersBalanceFromTheQuotasService()
        {
            string data = Path.Combine(_host.Root, "cloud");
            Directory.CreateDirectory(Path.Combine(data, "quotas-ws", EnterpriseKey));
            File.WriteAllText(Path.Combine(data, "quotas-ws", EnterpriseKey, "enterprise.json"),
                "{\"EnterpriseName\":\"" + EnterpriseName + "\",\"Administrators\":[{\"Domain\":\"CORP\",\"Logon\":\"admin\",\"Password\":\"admin-secret\"}]}");
            File.WriteAllText(Path.Combine(data, "quotas-ws", EnterpriseKey, "balances.json"),
                "[{\"Domain\":\"CORP\",\"Logon\":\"ana\",\"CorporativeBalance\":{\"TotalPages\":\"120\"}}]");

            using (CloudServer cloud = new CloudServer(data))
            {
                cloud.Start(0);
                QuotasServiceUrl(cloud.BaseAddress + "QuotasWS/QuotasData.asmx");
                CloudTormetro.EnterpriseNameCloud = EnterpriseName;
                CloudTormetro.EnterpriseKeyCloud = EnterpriseKey;

                string shown = Assert.Single(Refresh(ServerType.Cloud));

                Assert.Equal("Sucesso: Cotas do usuário CORP\\ana atualizadas com sucesso.\r\nNovo saldo corporativo: 120 páginas.\r\nNovo saldo particular: 0 páginas.", shown);
                Assert.Equal(120, _host.CorporativePages(100));
            }
        }

        /// <summary>
        /// Balances come only from the cloud: on a local server the download is refused.
        /// </summary>
        [Fact]
        public void ALocalServerIsRefused()
        {
            string shown = Assert.Single(Refresh(ServerType.Local));

            Assert.Equal("Erro: Erro ao baixar cotas: Tipo de servidor local não é compatível.", shown);
        }

        /// <summary>
        /// Fills the form for ana and clicks refresh with the host set to the server type; answers
        /// the message boxes shown. The host's server type is put back afterwards.
        /// </summary>
        private static System.Collections.Generic.List<string> Refresh(ServerType serverType)
        {
            ServerType previous = HostSettings.ServerType;
            HostSettings.ServerType = serverType;
            try
            {
                using (Form1 form = new Form1())
                {
                    form.Show();
                    Control<TextBox>(form, "txtAdminDomain").Text = "CORP";
                    Control<TextBox>(form, "txtAdminLogon").Text = "admin";
                    Control<TextBox>(form, "txtAdminPass").Text = "admin-secret";
                    Control<TextBox>(form, "txtUserDomain").Text = CacheServiceHost.Domain;
                    Control<TextBox>(form, "txtUserLogon").Text = CacheServiceHost.PinUser;
                    Assert.True(Control<Button>(form, "btnAttBalances").Enabled);

                    return ClickAndAnswer(form, "btnAttBalances_Click");
                }
            }
            finally
            {
                HostSettings.ServerType = previous;
            }
        }

        /// <summary>
        /// The tool's wsQuotas setting, as the exe's config would set it.
        /// </summary>
        private static void QuotasServiceUrl(string url)
        {
            var settings = (ApplicationSettingsBase)typeof(Form1).Assembly
                .GetType("JalvaTec.tormeTro.Host.Tools.QuotaRefresh.Properties.Settings")
                .GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            settings["tormeTro_Host_Tools_QuotaRefresh_wsQuotas_QuotasData"] = url;
        }
    }
}
