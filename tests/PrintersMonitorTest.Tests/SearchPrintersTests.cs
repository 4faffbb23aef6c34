using System.Linq;
using System.Windows.Forms;
using Business.Tests;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test;
using PrintersStatistics.Tests;
using Xunit;
using DiscoverySettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings.DiscoverySettings;
using MonitorationSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings;

namespace PrintersMonitorTest.Tests
{
    [Collection("HostDatabase")]
    public class SearchPrintersTests
    {
        /// <summary>
        /// "Search printers..." runs the search from its dialog over two printers of one model; the
        /// one ticked among those found (the last listed) comes back into the IP box and is read.
        /// </summary>
        [Fact]
        public void ThePrinterChosenInTheSearchIsRead()
        {
            using (PrinterAgent first = Agent("CNBCB00001"))
            using (PrinterAgent second = Agent("CNBCB00002"))
            using (Form1 bench = new Form1())
            {
                // As 044's SNMP entries dialog saves a v1/v2c entry.
                new SnmpEntry { Name = "public", Version = SnmpVersion.Version2, CommunityRead = "public", CommunityWrite = "private" }.Save();
                DiscoverySettings.BroadcastSearchEnabled = false;
                DiscoverySettings.UnicastSearchEnabled = true;
                DiscoverySettings.DiscoveryManufacturerRestrictionEnabled = false;
                MonitorationSettings.EnablePingTest = true;
                IPRange.RemoveAll();
                foreach (PrinterAgent agent in new[] { first, second })
                    new IPRange { InitialIP = agent.Address, FinalIP = agent.Address, Mask = "255.0.0.0" }.Save();

                ListViewItem chosen = SearchPrinters(bench, true);

                Assert.Equal(chosen.Text, ReplayTests.Field<TextBox>(bench, "txtPrinterIP").Text);
                Assert.Equal(chosen.SubItems[2].Text, ReplayTests.Field<TextBox>(bench, "txtSerialNumber").Text);
            }
        }

        /// <summary>
        /// OK with no search run brings no address back: the IP box stays as it was and nothing is read.
        /// </summary>
        [Fact]
        public void OkWithoutASearchReadsNothing()
        {
            using (Form1 bench = new Form1())
            {
                Assert.Null(SearchPrinters(bench, false));

                Assert.Equal("", ReplayTests.Field<TextBox>(bench, "txtPrinterIP").Text);
                Assert.Equal("", ReplayTests.Field<TextBox>(bench, "txtSerialNumber").Text);
            }
        }

        private static PrinterAgent Agent(string serialNumber)
        {
            return new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet 600 M602;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet 600 M602\"",
                ".1.3.6.1.2.1.43.5.1.1.17.1 octet_str \"" + serialNumber + "\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 52000",
                ".1.3.6.1.2.1.43.11.1.1.6.1.1 octet_str \"Black Cartridge HP CE390X\"",
                ".1.3.6.1.2.1.43.11.1.1.8.1.1 integer 24000",
                ".1.3.6.1.2.1.43.11.1.1.9.1.1 integer 12000");
        }

        /// <summary>
        /// Clicks "Search printers..." and acts as the user on each dialog it opens: "Search now"
        /// (when search is set), once the search ends ticks only the last printer listed (returned),
        /// adds it and closes, then OK; message boxes are answered OK. Clicks are posted, since Mono runs no
        /// timer tick while the same timer's tick is inside a modal dialog.
        /// </summary>
        private static ListViewItem SearchPrinters(Form1 bench, bool search)
        {
            bool searched = !search, added = false;
            ListViewItem chosen = null;
            using (Timer user = new Timer { Interval = 200 })
            {
                user.Tick += (sender, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().Last(f => f.Visible);
                    Button button;
                    if (top.GetType().Name == "MessageBoxForm")
                    {
                        top.DialogResult = DialogResult.OK;
                        return;
                    }
                    if (top is FormSearchNow && ReplayTests.Field<Button>(top, "btnAddAllPrinters").Enabled)
                    {
                        ListView printers = ReplayTests.Field<ListView>(top, "lvwPrinters");
                        foreach (ListViewItem row in printers.Items)
                            row.Checked = false;
                        (chosen = printers.Items[printers.Items.Count - 1]).Checked = true;
                        button = ReplayTests.Field<Button>(top, added ? "btOK" : "btnAddAllPrinters");
                        added = true;
                    }
                    else if (top is FormSearchPrinters)
                    {
                        button = ReplayTests.Field<Button>(top, searched ? "btnOK" : "btnPesquisar");
                        searched = true;
                    }
                    else
                        return;
                    top.BeginInvoke(new MethodInvoker(button.PerformClick));
                };
                user.Start();
                bench.Show();
                ReplayTests.Field<Button>(bench, "btnsearch").PerformClick();
            }
            return chosen;
        }
    }
}
