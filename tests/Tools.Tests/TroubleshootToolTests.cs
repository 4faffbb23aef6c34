using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using tormeTro.Host.Tools.TroubleshootTool.UI;
using Xunit;
using static Tools.Tests.FormDriver;

namespace Tools.Tests
{
    [Collection("WinForms")]
    public class TroubleshootToolTests
    {
        /// <summary>
        /// The ports tab, "specific port" over TCP: the port reads open while something listens on
        /// it and closed once it stops.
        /// </summary>
        [Fact]
        public void PortCheckReportsAListeningPortOpenAndAClosedOneClosed()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                Assert.Equal(ResourceHelper.GetString("Opened") + "(" + ResourceHelper.GetString("InUse") + ")", CheckPort(port));
            }
            finally
            {
                listener.Stop();
            }
            Assert.Equal(ResourceHelper.GetString("Closed"), CheckPort(port));
        }

        private static string CheckPort(int port)
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Control<TextBox>(form, "txtServerAddressPorts").Text = "127.0.0.1";
                Control<ComboBox>(form, "cbxPortstestType").SelectedIndex = 1;
                Control<TextBox>(form, "txtPortCustom").Text = port.ToString();
                Control<ComboBox>(form, "cmbProtocol").SelectedIndex = 0;
                Button check = Control<Button>(form, "btnCheckPorts");
                ListView results = Control<ListView>(form, "lvlPortsResult");

                Click(form, "btnCheckPorts_Click");
                PumpUntil(() => results.Items.Count == 1 && check.Enabled);

                Assert.Equal(ResourceHelper.GetString("PingSucess"), Control<Label>(form, "lblPing").Text);
                Assert.Equal(port.ToString(), results.Items[0].SubItems[0].Text);
                Assert.Equal("TCP", results.Items[0].SubItems[1].Text);
                return results.Items[0].SubItems[2].Text;
            }
        }
    }
}
