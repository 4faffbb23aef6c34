using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using CachePolicies.Tests;
using JalvaTec.Core.Globalization;
using tormeTro.Host.Tools.TroubleshootTool.UI;
using Xunit;
using static Tools.Tests.FormDriver;

namespace Tools.Tests
{
    [Collection("InstalledHost")]
    public class TroubleshootToolTests
    {
        public TroubleshootToolTests(CacheServiceHost host)
        {
        }

        /// <summary>
        /// The ports tab over TCP: in the default list, 56562 reads open while 059 runs there; a port
        /// nothing listens on reads closed.
        /// </summary>
        [Fact]
        public void PortCheckReportsThePolicyServiceOpenAndAnUnusedPortClosed()
        {
            ListViewItem[] defaults = CheckPorts(null);
            Assert.Equal(34, defaults.Length);
            Assert.Equal(ResourceHelper.GetString("Opened") + "(" + ResourceHelper.GetString("InUse") + ")",
                defaults.Single(row => row.SubItems[0].Text == "56562").SubItems[2].Text);

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int unused = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Assert.Equal(ResourceHelper.GetString("Closed"), CheckPorts(unused).Single().SubItems[2].Text);
        }

        /// <summary>
        /// The specific-port test with the port box left empty tests nothing and the tab comes back
        /// ready. The ports thread's work is run here, so that what it throws is this test's.
        /// </summary>
        [Fact]
        public void ASpecificPortTestWithNoPortTestsNothing()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Control<TextBox>(form, "txtServerAddressPorts").Text = "127.0.0.1";
                Control<ComboBox>(form, "cbxPortstestType").SelectedIndex = 1;
                Control<TextBox>(form, "txtPortCustom").Text = "";
                Control<ComboBox>(form, "cmbProtocol").SelectedIndex = 0;
                Button check = Control<Button>(form, "btnCheckPorts");
                ListView results = Control<ListView>(form, "lvlPortsResult");

                typeof(MainForm).GetMethod("Execute", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                PumpUntil(() => results.Columns.Count == 3 && check.Enabled);

                Assert.Empty(results.Items);
            }
        }

        /// <summary>
        /// The host tab over HTTP: 059 authenticates ana by her PIN and the tab shows who she is.
        /// </summary>
        [Fact]
        public void HostTabAuthenticatesAPinUserThroughThePolicyService()
        {
            using (MainForm form = HostTab(CacheServiceHost.Pin))
            {
                Assert.Empty(ClickAndAnswer(form, "btnHostAuthenticate_Click"));

                Assert.True(Control<Panel>(form, "pnlHostServerResponse").Visible);
                Assert.Equal(CacheServiceHost.Domain + "\\" + CacheServiceHost.PinUser, Control<Label>(form, "lblUserLogon").Text);
            }
        }

        /// <summary>
        /// A PIN 059 does not know comes back as a refused login, not as a communication failure.
        /// </summary>
        [Fact]
        public void HostTabReportsARefusedPinAsAFailedAuthentication()
        {
            using (MainForm form = HostTab("0000"))
            {
                string shown = Assert.Single(ClickAndAnswer(form, "btnHostAuthenticate_Click"));

                Assert.StartsWith(ResourceHelper.GetString("Error") + ": " + ResourceHelper.GetString("FailedToAuthenticate") + ": ", shown);
                Assert.False(Control<Panel>(form, "pnlHostServerResponse").Visible);
            }
        }

        private static MainForm HostTab(string pin)
        {
            MainForm form = new MainForm();
            form.Show();
            Control<ComboBox>(form, "cbxHostConnectionType").SelectedIndex = 1;
            Control<TextBox>(form, "txtHostServerAddress").Text = "localhost";
            Control<ComboBox>(form, "cbxHostAuthenticationType").SelectedIndex = 1;
            Control<TextBox>(form, "txtHostAuthenticationParam1").Text = pin;
            Assert.Equal("56562", Control<TextBox>(form, "txtHostPort").Text);
            Assert.True(Control<Button>(form, "btnHostAuthenticate").Enabled);
            return form;
        }

        /// <summary>
        /// Tests the default port list (port null) or one port over TCP, and answers the rows.
        /// </summary>
        private static ListViewItem[] CheckPorts(int? port)
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Control<TextBox>(form, "txtServerAddressPorts").Text = "127.0.0.1";
                Control<ComboBox>(form, "cbxPortstestType").SelectedIndex = port == null ? 0 : 1;
                Control<TextBox>(form, "txtPortCustom").Text = port.ToString();
                Control<ComboBox>(form, "cmbProtocol").SelectedIndex = 0;
                Button check = Control<Button>(form, "btnCheckPorts");
                ListView results = Control<ListView>(form, "lvlPortsResult");
                int expected = port == null ? 34 : 1;

                Click(form, "btnCheckPorts_Click");
                PumpUntil(() => results.Items.Count == expected && check.Enabled);

                Assert.Equal(ResourceHelper.GetString("PingSucess"), Control<Label>(form, "lblPing").Text);
                Assert.All(results.Items.Cast<ListViewItem>(), row => Assert.Equal("TCP", row.SubItems[1].Text));
                return results.Items.Cast<ListViewItem>().ToArray();
            }
        }
    }
}
