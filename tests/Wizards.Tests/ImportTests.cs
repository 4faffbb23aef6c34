using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CloudServices;
using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.UserImporter;
using Group = JalvaTec.tormeTro.Common.Metadata.UserImporter.Group;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.ErpSettings;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Common.Metadata.CredentialsImporter;
using JalvaTec.tormeTro.Host.Business.WizardsImporter;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.Credentials.PhysicalAccess;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.Credentials.PinID;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.GroupImporter;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter;
using LdapSync.Tests;
using PrintLogs9 = JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using Xunit;

namespace Wizards.Tests
{
    /// <summary>
    /// Joining the collection gives every test the one HostSetup instance, and xUnit runs the tests
    /// of a collection one at a time; that matters here because the tests change static settings
    /// and share the work folder.
    /// </summary>
    [Collection(HostSetup.Collection)]
    public class ImportTests
    {
        /// <summary>
        /// A header line and two good rows whose columns (logon, domain, name, email) match the
        /// indexes 0, 1, 2 and 3 that the users tests pass; the first and third tests add to it or
        /// reuse it.
        /// </summary>
        private const string UsersCsv = "logon;domain;name;email\n" +
                                        "alice;EXAMPLE;Alice Able;alice@example.org\n" +
                                        "bob;EXAMPLE;Bob Baker;bob@example.org\n";

        /// <summary>
        /// The installation fixture, used for its root folder, its work folder and to empty
        /// importer folders.
        /// </summary>
        private readonly HostSetup _host;

        public ImportTests(HostSetup host)
        {
            _host = host;
        }

        /// <summary>
        /// The content of a user import file (.nui), decoded as its name says.
        /// </summary>
        private static XElement ReadNui(string path)
        {
            // The file name alone is parsed for the compression and crypto methods, which
            // GetDataFile uses to turn the file back into XML text.
            FileASDInfo info = new FileASDInfo(Path.GetFileName(path));
            return XElement.Parse(JalvaTec.tormeTro.Common.Metadata.General.Manager.GetDataFile(path, true, info.CompMethod, info.CryptoMethod));
        }

        private static List<string> Logons(XElement nui)
        {
            // Sorted, so that comparisons do not depend on the order in which the importer wrote
            // the users.
            return nui.Descendants("User").Select(u => (string)u.Element("Logon")).OrderBy(l => l).ToList();
        }

        [Fact]
        public void UsersCsvWritesTheUsersFileQueuesItAndReportsTheBadLine()
        {
            string folder = _host.ImporterFolder("Users");
            string csv = Path.Combine(_host.Root, "users.csv");
            // The third row's email has no '@', and this is the line the test expects to be
            // rejected.
            File.WriteAllText(csv, UsersCsv + "carol;EXAMPLE;Carol Cole;carol at example\n");

            // True here with a file that has a header line; the next test passes false for a file
            // with none, and its last argument 3 there is the password column, -1 here.
            UsersProcess process = new UsersProcess(csv, 0, 1, 2, -1, -1, 3, true, AccountsHistoryBehavior.NoHistory, -1);
            // The run writes the good rows and still throws; its message must name the errors
            // file, checked below.
            Exception error = Assert.ThrowsAny<Exception>(() => process.Execute());

            Assert.True(process.HasErrorsFile);
            // The rejected line goes, alone and unchanged, into a file under the folder's Failed
            // subfolder.
            string errors = Directory.GetFiles(Path.Combine(folder, "Failed")).Single();
            Assert.Contains(Path.GetFileName(errors), error.Message);
            Assert.Equal("carol;EXAMPLE;Carol Cole;carol at example", File.ReadAllText(errors).Trim());
            string nui = Directory.GetFiles(folder, "*.nui").Single();
            // The written .nui must be in the users send queue, matched by file name since the
            // queue holds paths.
            Assert.Contains(ObjectToSend.CreateObjectToSend(FileTypes.Users, false).GetArrayFilesToSend(), queued => queued.EndsWith(Path.GetFileName(nui)));
            XElement content = ReadNui(nui);
            Assert.Equal(new[] { "alice", "bob" }, Logons(content));
            // The domain EXAMPLE from the CSV is stored lowercased.
            Assert.Equal("example", (string)content.Descendants("Domain").Single().Element("DomainName"));
            Assert.Equal("Bob Baker", (string)content.Descendants("User").Single(u => (string)u.Element("Logon") == "bob").Element("FullName"));
        }

        [Fact]
        public void UsersCsvWithAPasswordColumnTakesARowThatEndsBeforeIt()
        {
            string folder = _host.ImporterFolder("Users");
            string passwords = _host.ImporterFolder("Passwords");
            string csv = Path.Combine(_host.Root, "users-passwords.csv");
            // Bob's row stops after the name, before password column 3, and must still be
            // imported.
            File.WriteAllText(csv, "alice;EXAMPLE;Alice Able;secret\nbob;EXAMPLE;Bob Baker\n");

            new UsersProcess(csv, 0, 1, 2, -1, -1, -1, false, AccountsHistoryBehavior.NoHistory, 3).Execute();

            Assert.Equal(new[] { "alice", "bob" }, Logons(ReadNui(Directory.GetFiles(folder, "*.nui").Single())));
            // Passwords go to a separate .nci in the Passwords importer folder; the missing column
            // reads as an empty password, not as an error.
            Assert.Equal(new[] { "secret", "" }, new LogsManager(Directory.GetFiles(passwords, "*.nci").Single()).CredentialList.Select(c => c.Password));
        }

        [Fact]
        public void ScheduledUsersImportDueNowIsReturnedRunsAndIsNotDueAgain()
        {
            string folder = _host.ImporterFolder("Users");
            File.WriteAllText(Path.Combine(folder, "users.csv"), UsersCsv);
            // The mapper the file wizard saves: logon, domain and the optional columns as they
            // are (-1 for none), the full name one less than the process takes it.
            new XElement("XMLSync", new XAttribute("Name", "AccountsSyncMapper"),
                new XElement("RefreshHistoric", "NoHistory"),
                new XElement("validFirstLine", true),
                new XElement("Fields",
                    Field("domainName", 1), Field("logonName", 0), Field("fullName", 1), Field("costCenterName", -1),
                    Field("code", -1), Field("email", 3), Field("password", -1)))
                .Save(Path.Combine(folder, "AccountsSyncMapper.asm"));
            // Daily from today's midnight, with no run before, makes the users import due at once.
            UserImporterSettings.IntervalType = UserImporterSettings.Type.Daily;
            UserImporterSettings.Hour = DateTime.Today;
            UserImporterSettings.LastExecution = DateTime.MinValue;
            // One second back, so that a LastExecution stamped in the same second still counts as
            // at or after the start.
            DateTime start = DateTime.Now.AddSeconds(-1);

            // The schedule must yield exactly one users job; it reads the CSV and mapper saved in
            // the importer folder.
            IProcess job = Assert.Single(ScheduleProcess.GetWizardsToExecute().OfType<UsersProcess>());
            job.Execute();

            Assert.Equal(new[] { "alice", "bob" }, Logons(ReadNui(Directory.GetFiles(folder, "*.nui").Single())));
            // Executing records the run time, and that time is what makes the next check find
            // nothing due today.
            Assert.True(UserImporterSettings.LastExecution >= start);
            Assert.Empty(ScheduleProcess.GetWizardsToExecute().OfType<UsersProcess>());
        }

        [Fact]
        public void UsersScheduledByTheFileWizardWithTheEmailInTheFirstColumnImportTheEmails()
        {
            string folder = _host.ImporterFolder("Users");
            string csv = Path.Combine(_host.Root, "users-email-first.csv");
            File.WriteAllText(csv, "email;logon;domain;name\nalice@example.org;alice;EXAMPLE;Alice Able\n");
            // The step is given an ActionControl placed on a shown form, the way the wizard hosts
            // it.
            using (var form = new Form())
            {
                var actions = new ActionControl();
                form.Controls.Add(actions);
                form.Show();
                // As the file wizard passes them: logon, full name and domain as columns, the
                // optional ones as combo positions (0 for none), so 1 is the email's first column;
                // on the schedule only, daily from midnight.
                var step = new IntermediateStep3(actions, new JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.Manager(), csv, true, 1, 3, 0, 2, 1, 0, 0, 3, 1, DateTime.Today, 0,
                    AccountsHistoryBehavior.NoHistory, 0, "", false);
                // The step's work finishes in the background; messages are pumped every 50 ms
                // until it reports finished, so anything it sends back through the form can run.
                step.StartProcess();
                while (!step.ProcessFinished)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.False(step.HasError);
            }

            // The wizard only saves the schedule, so the .nui appears only once the scheduled job
            // is fetched and run here.
            Assert.Single(ScheduleProcess.GetWizardsToExecute().OfType<UsersProcess>()).Execute();

            XElement user = ReadNui(Directory.GetFiles(folder, "*.nui").Single()).Descendants("User").Single();
            // With combo position 1 standing for column 0, the email comes from the file's first
            // column.
            Assert.Equal("alice@example.org", (string)user.Element("Email"));
        }

        /// <summary>
        /// One mapper field, shaped as the .asm holds it: a Name attribute and an Index child, -1
        /// for none.
        /// </summary>
        private static XElement Field(string name, int index)
        {
            return new XElement("Field", new XAttribute("Name", name), new XElement("Index", index));
        }

        [Fact]
        public void GroupImportFromSlapdMakesTheChosenOUAGroupOfItsUsers()
        {
            using (Slapd slapd = new Slapd())
            {
                string folder = _host.ImporterFolder("Groups");
                GroupsImporterSettings.IsFromFile = false;
                GroupsImporterSettings.AdAccessProvider = 3;
                GroupsImporterSettings.AdServerAddress = "127.0.0.1:" + slapd.Port;
                GroupsImporterSettings.AdDomain = "example.org";
                GroupsImporterSettings.AdBaseDN = Slapd.BaseDN;
                GroupsImporterSettings.AdUser = Slapd.AdminDN;
                GroupsImporterSettings.AdPass = Slapd.AdminPassword;
                // Only organizational units are imported, not directory groups, and each unit
                // brings its users.
                GroupsImporterSettings.IsToImportOUs = true;
                GroupsImporterSettings.IsToImportADGroups = false;
                GroupsImporterSettings.AdGroupImportUsers = true;
                // The organizational units the wizard keeps: the group list and each one's path.
                new List<Group> { new Group { GroupID = 1, GroupName = "Sales", DomainID = 1 } }.ToBinary(Path.Combine(folder, "GruopList.dat"));
                new Dictionary<string, string> { { "Sales", "ou=Sales," + Slapd.BaseDN } }.ToBinary(Path.Combine(folder, "PathsDictionary.dat"));

                // The process takes its source, unit list and paths from the settings and the two
                // .dat files written above.
                GroupProcess process = new GroupProcess(true);
                process.Execute();

                XElement content = ReadNui(Directory.GetFiles(folder, "*.nui").Single());
                Assert.Equal("Sales", (string)content.Descendants("Group").Single().Element("GroupName"));
                Assert.Equal("example.org", (string)content.Descendants("Domain").Single().Element("DomainName"));
                Assert.Equal(new[] { "alice", "bob" }, Logons(content));
                // Every user must list group 1, the ID given to Sales in the saved group list.
                Assert.All(content.Descendants("User"), user => Assert.Equal("1", (string)user.Element("GroupsList").Element("GroupID")));
            }
        }
    

        [Fact]
        public void GroupsCsvWithoutADomainColumnWritesItsGroups()
        {
            string folder = _host.ImporterFolder("Groups");
            string csv = Path.Combine(_host.Root, "groups.csv");
            File.WriteAllText(csv, "Sales;alice\nHR;bob\n");

            // Group in column 0, user in column 1, and -1 for the domain and the other optional
            // columns.
            new GroupProcess(csv, 0, 1, -1, -1, -1, false, false, false).Execute();

            XElement content = ReadNui(Directory.GetFiles(folder, "*.nui").Single());
            // Each distinct group in the file becomes one Group; the comparison is sorted by name.
            Assert.Equal(new[] { "HR", "Sales" }, content.Descendants("Group").Select(g => (string)g.Element("GroupName")).OrderBy(n => n));
        }

        [Fact]
        public void AliasesPreviewShowsAFileWhoseLaterRowsHaveMoreFields()
        {
            string csv = Path.Combine(_host.Root, "aliases.csv");
            // The second row ends with ';', giving five fields where the first row has four.
            File.WriteAllText(csv, "EXAMPLE;alice;EXAMPLE;aa\nEXAMPLE;bob;EXAMPLE;bb;\n");

            var preview = new JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync.IntermediateStep2(csv);

            // MsgError is shown as the failure message when the preview cannot load the file.
            Assert.True(preview.InitializeStep2(false), preview.MsgError);
            // Column 1 of the loaded table is the logon, so both rows must have loaded despite
            // their different widths.
            Assert.Equal(new[] { "alice", "bob" }, preview.DataFile.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r[1]));
        }

        [Fact]
        public void CypressPrintersNewToTheErpLogTakeIDsAfterThoseItHolds()
        {
            string cypressFolder = Path.Combine(_host.Root, "cypress");
            Directory.CreateDirectory(cypressFolder);
            ErpSapSettings.ErpSAPEnabled = false;
            ErpCypressSettings.ErpCypressEnabled = true;
            ErpCypressSettings.CypressFolder = cypressFolder;
            ErpCypressSettings.CypressFileName = "jobs.csv";
            ErpCypressSettings.CypressQueuesFileName = "queues.xml";
            // The queues file describes one device, DESK, using the pcl.dll driver.
            File.WriteAllText(Path.Combine(cypressFolder, "queues.xml"),
                "<DEVICE OBJ_NAME=\"DESK\"><GENERAL><HOST>10.1.2.51</HOST><UNIT>515</UNIT><DEVICE_DLL>pcl.dll</DEVICE_DLL></GENERAL></DEVICE>");
            // Thirty-five columns set to "1", with the queue name at 10 and 33, a date at 19 and
            // the user at 34; the others only fill the row out.
            string[] columns = Enumerable.Repeat("1", 35).ToArray();
            columns[10] = columns[33] = "\"Desk\"";
            columns[19] = "2024-05-06 07:08";
            columns[34] = "\"ann\"";
            File.WriteAllText(Path.Combine(cypressFolder, "jobs.csv"), string.Join(",", columns) + "\r\n");
            // The ERP log already holds the queue Hall as printer 1.
            var log = new PrintLogs9.LogsManager();
            // The log already holds printer 1, so the Cypress queue must take the next ID.
            log.Printers.Add(new PrintLogs9.Printer { ID = 1, QueueName = "Hall", QueueDriverName = "pcl.dll" });
            var start = new ValidateStartStep();
            // The start step has to validate as "OK" before the printers step is built from it.
            Assert.Equal("OK", start.ValidateStep());

            using (var form = new BaseWizardForm())
            {
                DataTable printers = new ValidateStep3(log, start, form, "Cypress").DsPrinters.Tables[0];
                // Hall keeps ID 1 and Desk, new to the log, gets ID 2.
                Assert.Equal(new[] { "1 Hall", "2 Desk" }, printers.Rows.Cast<DataRow>().Select(r => r["IDPrinter"] + " " + r["QueueName"]));
            }
        }

        [Fact]
        public void CardIDCsvWritesTheCardsAsQueuedCredentials()
        {
            string folder = _host.ImporterFolder("PhysicalAccess");
            // The CSV has to sit in the folder handed to the process, under this fixed name.
            File.WriteAllText(Path.Combine(folder, "UsersCardsImported.csv"), "logon;domain;name;card;days\nalice;EXAMPLE;Alice Able;A1B2C3;30\n");

            // Logon, domain and name in columns 0 to 2, card in 3, and the number of days in 4,
            // from which the expiration is worked out.
            new CardIDProcess(folder, true, 0, 1, 2, -1, 3, -1, 4, PhysicalAccessType.Permanent, null, 0).Execute();

            string nci = Directory.GetFiles(folder, "*.nci").Single();
            Assert.Contains(ObjectToSend.CreateObjectToSend(FileTypes.Credential, false).GetArrayFilesToSend(), queued => queued.EndsWith(Path.GetFileName(nci)));
            LogsManager file = new LogsManager(nci);
            // The file is marked as a physical access sync, which the other tests use to tell card
            // files apart.
            Assert.True(file.IsSyncPhysicalAccess);
            Credential card = file.CredentialList.Single();
            Assert.Equal("EXAMPLE\\alice", card.UserLogin);
            Assert.Equal("A1B2C3", card.PhysicalAccess);
            // Thirty days from today, compared by date only so that the time of day does not
            // matter.
            Assert.Equal(DateTime.Now.AddDays(30).Date, card.PhysicalAccessExpirationDate.Date);
        }

        [Fact]
        public void CardIDFromSlapdWithAWrongPasswordFailsTheRun()
        {
            using (Slapd slapd = new Slapd())
            {
                string folder = _host.ImporterFolder("PhysicalAccess");
                // The parameterless process reads all of its connection from these static
                // settings.
                PhysicalAccessSettings.AdAccessProvider = 3;
                PhysicalAccessSettings.AdServerAddress = "127.0.0.1:" + slapd.Port;
                PhysicalAccessSettings.BaseDN = Slapd.BaseDN;
                PhysicalAccessSettings.AdLoggon = Slapd.AdminDN;
                PhysicalAccessSettings.AdPassword = "wrong";
                PhysicalAccessSettings.AdCardID = "employeeNumber";

                // A failed bind must throw and leave no .nci behind.
                Assert.ThrowsAny<Exception>(() => new CardIDProcess().Execute());
                Assert.Empty(Directory.GetFiles(folder, "*.nci"));
            }
        }

        [Fact]
        public void CardIDWizardOpensFromItsProcessAsTheConsoleOpensItAndSendsTheImportedCards()
        {
            string csv = Path.Combine(_host.Root, "cards.csv");
            File.WriteAllText(csv, "logon;domain;card\nalice;EXAMPLE;A1B2C3\nbob;EXAMPLE;0042FF99\n");
            // A fresh site: the folder the cards file is written to does not exist yet.
            string folder = Path.Combine(_host.WorkFolder, "Importer", "PhysicalAccess");
            // Deleted here, so the run has to create the folder itself.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            FormWizardCardIDImporter shown = null;
            using (var cloud = new CloudServer(Path.Combine(_host.Root, "cloud")))
            using (var timer = new Timer { Interval = 100 })
            {
                cloud.Start(0);
                // The local server, at the stand-in, as the console's server settings set it.
                LocalTormetro.ServerAddress = "127.0.0.1:" + cloud.Port;
                LocalTormetro.UseHTTPS = false;
                WizardControl wizard = null;
                // The first tick that finds the wizard visible drives every page at once; later
                // ticks wait until Next is enabled again, which the test takes as the import's
                // end, and then close the form.
                timer.Tick += (sender, e) =>
                {
                    if (shown == null)
                    {
                        shown = Application.OpenForms.OfType<FormWizardCardIDImporter>().FirstOrDefault(f => f.Visible);
                        if (shown == null)
                            return;
                        // As a user goes: from a file, the file, its first line as names, the
                        // logon, domain and card columns, import now.
                        wizard = shown.Controls.OfType<WizardControl>().Single();
                        // Next is found by its text, since the wizard's buttons are not reachable
                        // by name here.
                        Button next = Descendants(wizard).OfType<Button>().Single(b => b.Text == wizard.NextButtonText);
                        next.PerformClick();
                        Descendants(Page(wizard)).OfType<RadioButton>().First().Checked = true;
                        next.PerformClick();
                        Descendants(Page(wizard)).OfType<TextBox>().Single().Text = csv;
                        next.PerformClick();
                        Descendants(Page(wizard)).OfType<CheckBox>().Single().Checked = true;
                        List<ComboBox> columns = Descendants(Page(wizard)).OfType<ComboBox>().ToList();
                        // Combos 0 to 2 get positions 0 to 2, the logon, domain and card columns
                        // of the file's header line.
                        for (int i = 0; i < 3; i++)
                            columns[i].SelectedIndex = i;
                        next.PerformClick();
                        next.PerformClick();
                    }
                    else if (wizard.NextButtonEnabled)
                    {
                        timer.Stop();
                        shown.Close();
                    }
                };
                timer.Start();
                // ShowDialog runs its own message loop, which keeps the timer ticking; it returns
                // once the timer closes the form.
                new CardIDProcess().ShowDialog();

                string received = Path.Combine(cloud.DataFolder, "filestransfer", "received", "nHWS_5");
                // Other .nci files may be in the received folder; only the one marked as physical
                // access sync is taken.
                LogsManager sent = Directory.GetFiles(received, "*.nci", SearchOption.AllDirectories).Select(f => new LogsManager(f)).Single(f => f.IsSyncPhysicalAccess);
                Assert.Equal(new[] { "EXAMPLE\\alice A1B2C3", "EXAMPLE\\bob 0042FF99" }, sent.CredentialList.Select(c => c.UserLogin + " " + c.PhysicalAccess).OrderBy(c => c));
            }
        }

        private static Control Page(WizardControl wizard)
        {
            // The control of the step currently shown, whose inputs the driver fills.
            return wizard.WizardSteps[wizard.CurrentStepIndex];
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            // Depth-first over the whole tree, each control before its own children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        [Fact]
        public void PinCodeCsvWritesThePinsAndSecurePinsAndRejectsAFileWithAnEmptyPin()
        {
            string folder = _host.ImporterFolder("PINCodes");
            string csv = Path.Combine(_host.Root, "pins.csv");
            // No header line; columns are logon, domain, PIN and secure PIN, and bob's secure PIN
            // is empty.
            File.WriteAllText(csv, "alice;EXAMPLE;1234;987654\nbob;EXAMPLE;4321;\n");

            new PinCodeProccess(csv, false, 1, 0, 2, 3).Execute();

            LogsManager file = new LogsManager(Directory.GetFiles(folder, "*.nci").Single());
            Assert.True(file.IsSyncPIN && file.IsSyncSecurePIN);
            // An empty secure PIN is kept as empty, unlike an empty PIN below.
            Assert.Equal(new[] { "1234/987654", "4321/" }, file.CredentialList.Select(c => c.CodePin + "/" + c.CodePinSecurity));

            // Carol's PIN is a single space, which the importer must treat as empty.
            File.WriteAllText(csv, "alice;EXAMPLE;1234;1\ncarol;EXAMPLE; ;2\n");
            Exception error = Assert.ThrowsAny<Exception>(() => new PinCodeProccess(csv, false, 1, 0, 2, 3).Execute());
            // The whole run fails, and its message cites the second line of the file.
            Assert.Contains("linha: 2", error.Message);
        }
    }
}
