using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CloudServices;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Administration.ContractManager;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using Xunit;

namespace ContractManager.Tests
{
    /// <summary>
    /// One host installation for the run (the registry is read once per process), made by the
    /// setup stand-in, and the data center's FilesTransfer service served by the cloud stand-in on
    /// loopback.
    /// </summary>
    public class HostFixture : IDisposable
    {
        public string Folder { get; }
        public CloudServer Cloud { get; }

        public HostFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "contractmanager-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "1");
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", "");
            Setup.Installation.Install(Folder, Folder, "tormeTroHost.sdf");

            Cloud = new CloudServer(Path.Combine(Folder, "cloud"));
            Cloud.Start(0);
        }

        public void Dispose()
        {
            Cloud.Dispose();
        }
    }

    /// <summary>
    /// The contract manager's program and main form on that host.
    /// </summary>
    public class FrmMainTests : IClassFixture<HostFixture>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly CloudServer _cloud;

        public FrmMainTests(HostFixture host)
        {
            _cloud = host.Cloud;
        }

        [Fact]
        public void AnEnterpriseWithAWrongKeyIsRefusedWithoutAskingTheServer()
        {
            using (FrmMain form = new FrmMain())
            {
                // Shown as the program shows it, so the message box has an owner to disable.
                form.Show();
                Control<TextBox>(form, "txtNewServerAddress").Text = "127.0.0.1:" + _cloud.Port;
                Control<TextBox>(form, "txtNewEnterpriseName").Text = "Acme";
                Control<TextBox>(form, "txtNewEnterpriseKey").Text = "9E-10-7D-00";

                List<string> shown = ClickAndAnswer(form, "btnInsertServer_Click");

                Assert.Equal(new[] { ResourceHelper.GetString("EnterpriseKeyInvalidForThisCompanyName").Replace('.', '!') }, shown);
            }
            Assert.Empty(_cloud.Received);
            Manager manager = new Manager();
            manager.LoadFile();
            Assert.Empty(manager.EnterpriseList);
        }

        [Fact]
        public void ASecondCopyOfTheProgramIsTurnedAway()
        {
            MethodInfo exitProcess = typeof(FrmMain).Assembly.GetType("tormeTro.Host.Administration.ContractManager.Program")
                .GetMethod("ExitProcess", BindingFlags.Static | BindingFlags.NonPublic);
            Assert.False((bool)exitProcess.Invoke(null, new object[] { new string[0] }));

            // Under Mono the running copy is a "mono" process: it is known by its command line.
            using (Process running = Process.Start(new ProcessStartInfo("mono", "\"" + new Uri(typeof(FrmMain).Assembly.CodeBase).LocalPath + "\"") { UseShellExecute = false }))
            {
                try
                {
                    // Polled: the new process names the program once the runtime has been started in it.
                    Assert.True(SpinWait.SpinUntil(() => (bool)exitProcess.Invoke(null, new object[] { new string[0] }), 10000));
                }
                finally
                {
                    running.Kill();
                }
            }
        }

        private static T Control<T>(Form form, string name)
        {
            return (T)typeof(FrmMain).GetField(name, Private).GetValue(form);
        }

        /// <summary>
        /// Runs the handler; each message box it shows is closed and its text kept. The boxes are
        /// closed from the message loop, not from the timer, so a box opened while one closes is
        /// answered too. Should boxes keep coming (the main form reloading under each one), an
        /// enterprise is registered after the third so they stop and the test fails on the list.
        /// </summary>
        private static List<string> ClickAndAnswer(Form form, string handler)
        {
            List<string> shown = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                answer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f != form && answered.Add(f)).ToArray())
                    {
                        shown.Add(Convert.ToString(box.GetType().GetField("msgbox_text", Private)?.GetValue(box)));
                        if (shown.Count == 3)
                        {
                            Manager manager = new Manager();
                            manager.LoadFile();
                            string message = null;
                            manager.InsertServer("Stop", "127.0.0.1:1", "none", ref message);
                        }
                        box.BeginInvoke((Action)box.Close);
                    }
                };
                answer.Start();
                typeof(FrmMain).GetMethod(handler, Private).Invoke(form, new object[] { null, EventArgs.Empty });
            }
            return shown;
        }
    }
}
