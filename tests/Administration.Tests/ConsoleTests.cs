using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host.Administration.UI;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using PrintersStatistics.Tests;
using Xunit;

namespace Administration.Tests
{
    [Collection(ConsoleFixture.Collection)]
    public class ConsoleTests
    {
        private readonly ConsoleFixture _fixture;

        public ConsoleTests(ConsoleFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// The Printers tab's own Add and Delete: the add dialog reads the printer live from the
        /// SNMP agent and saves it, the grid lists it; Delete (confirmed) removes it from the host
        /// and the grid.
        /// </summary>
        [Fact]
        public void PrinterIsAddedByAddressAndDeletedThroughThePrintersGrid()
        {
            using (var agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet 600 M602;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet 600 M602\"",
                ".1.3.6.1.2.1.43.5.1.1.17.1 octet_str \"CNBCB12345\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 52000",
                ".1.3.6.1.2.1.43.11.1.1.6.1.1 octet_str \"Black Cartridge HP CE390X\"",
                ".1.3.6.1.2.1.43.11.1.1.8.1.1 integer 24000",
                ".1.3.6.1.2.1.43.11.1.1.9.1.1 integer 12000"))
            using (var host = new Form())
            {
                var entry = agent.NewPrinterDevice().SnmpEntry;
                entry.Name = "lab";
                entry.Save();
                Settings.DefaultSnmpEntry = SnmpEntry.GetSnmpEntry("lab");

                var grid = new PrintersGridControl(false) { Dock = DockStyle.Fill };
                host.Controls.Add(grid);
                host.Show();

                // The add dialog is filled and its Add button pressed as a user would; the device
                // is read while the dialog runs modally.
                using (Answer<FormAddPrinter>(form =>
                {
                    Field<TextBox>(form, "txbAdressName").Text = agent.Address;
                    Invoke(form, "btnAdd_Click");
                }))
                {
                    grid.AddPrinter();
                }

                var printer = PrinterDevice.GetPrinterDeviceByAdressName(agent.Address);
                Assert.NotNull(printer);
                Assert.Equal("CNBCB12345", printer.SerialNumber);
                Assert.Equal("HP", printer.Manufacturer);
                var rows = Field<DataSet>(grid, "_dsPrinters").Tables[0].Rows.Cast<DataRow>().ToList();
                Assert.Single(rows);
                Assert.Contains(rows[0].ItemArray, value => "CNBCB12345".Equals(value));

                // The confirmation is answered Yes and the success message closed.
                using (AnswerMessageBoxes())
                {
                    grid.DeletePrinter();
                }

                Assert.Empty(PrinterDevice.GetAllPrintersDevices(false).Where(p => p.AddressName == agent.Address && !p.IsRemoved));
                Assert.Empty(Field<DataSet>(grid, "_dsPrinters").Tables[0].Rows);
            }
        }

        /// <summary>
        /// "-setpremiercustomvalues" writes the customer's preset intervals and exits without
        /// opening the console.
        /// </summary>
        [Fact]
        public void PremierSwitchSetsTheIntervalsAndExits()
        {
            SendFileSettings.SendTimeType = SendTimeType.SpecificHour;
            MonitorationSettings.MonitorarionCompleteInterval = 5;

            // The build folder (not a shadow copy), where the console's assemblies are.
            var exe = new Uri(typeof(FormAdmistration).Assembly.CodeBase).LocalPath;
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" -noadmin -setpremiercustomvalues") { UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_fixture.Folder, "registry");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(120000), "the console did not exit");
                Assert.True(process.ExitCode == 0, process.StandardError.ReadToEnd());
            }

            Assert.Equal(SendTimeType.Interval, SendFileSettings.SendTimeType);
            Assert.Equal(10, SendFileSettings.NplNslSendInterval);
            Assert.Equal(TimeSpan.FromMinutes(10), SendFileSettings.SendInterval.TimeOfDay);
            Assert.Equal(60, MonitorationSettings.MonitorarionCompleteInterval);
            Assert.Equal(30, MonitorationSettings.MonitorationSupliesInterval);
        }

        /// <summary>
        /// An SNMPv3 entry with DES privacy takes a privacy password; with no privacy it takes none.
        /// </summary>
        [Fact]
        public void SnmpEntryWithDesPrivacyTakesAPrivacyPassword()
        {
            using (var form = new FormAddSnmpEntries())
            {
                form.Show();
                Field<RadioButton>(form, "rbV3").Checked = true;
                var privacy = Field<ComboBox>(form, "cmbPrivacy");

                privacy.SelectedItem = PrivacyProtocols.DES;
                Assert.True(Field<TextBox>(form, "txtPrivacyPass").Enabled);

                privacy.SelectedItem = PrivacyProtocols.None;
                Assert.False(Field<TextBox>(form, "txtPrivacyPass").Enabled);
            }
        }

        /// <summary>
        /// Opened read-only (cloud monitoring) on a site with no default entry, the SNMP entries
        /// screen still closes: its default-entry combo cannot be changed there.
        /// </summary>
        [Fact]
        public void ReadOnlySnmpEntriesCloseWithNoDefaultEntry()
        {
            Settings.DefaultSnmpEntry = null;
            using (AnswerMessageBoxes())
            using (var form = new FormSnmpEntries(true))
            {
                form.Show();
                form.Close();
                Assert.True(form.IsDisposed);
            }
        }

        /// <summary>
        /// A cached default domain whose integrated sign-in was turned off is not listed; the
        /// local domain is then the default and Apply saves.
        /// </summary>
        [Fact]
        public void AccessControlAppliesWhenTheDefaultDomainIsNotListed()
        {
            Settings.NewAuthentication = true;
            IoC.GetInstance().Get<IDomainConnectionSettingsService>().Add(new DomainConnectionSettings
            {
                DomainName = "corp.example",
                ServerAddress = "127.0.0.1",
                Logon = "cn=admin,dc=corp,dc=example",
                BaseDN = "dc=corp,dc=example"
            });
            JalvaTec.tormeTro.Host.Cache.Business.Settings.DefaultDomain = "corp.example";

            using (AnswerMessageBoxes())
            using (var form = new FormAccessControlSettings())
            {
                form.Show();
                Invoke(form, "btnApply_Click");
            }

            Assert.Equal("tormeTro", JalvaTec.tormeTro.Host.Cache.Business.Settings.DefaultDomain);
        }

        /// <summary>
        /// While the caller runs a modal dialog, acts once on the first open form of type T.
        /// </summary>
        private static IDisposable Answer<T>(Action<T> action) where T : Form
        {
            var done = false;
            return Every(() =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null && !done)
                {
                    done = true;
                    action(form);
                }
            });
        }

        /// <summary>
        /// Closes every message box that opens with Yes (OK for a box with one button).
        /// </summary>
        private static IDisposable AnswerMessageBoxes()
        {
            return Every(() =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    box.DialogResult = DialogResult.Yes;
            });
        }

        private static IDisposable Every(Action tick)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) => tick();
            timer.Start();
            return timer;
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        private static void Invoke(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, null });
        }
    }
}
