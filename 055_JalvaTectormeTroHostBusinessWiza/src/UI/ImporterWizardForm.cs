using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using Action = JalvaTec.Core.Components.UI.ActionControl.Action;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter
{
    /// <summary>
    /// Frame of the importer wizards: a welcome page, the pages of each wizard and a last page
    /// whose action list follows the import while it runs on a worker thread. Next validates the
    /// page being left (<see cref="LeavePage"/>) and may skip pages (<see cref="NextPage"/>); Back
    /// returns to the page the user came from. Entering the last page starts the import
    /// (<see cref="StartImport"/>); Finish is enabled once it has ended. The pages most wizards
    /// share are built here: the file pages (<see cref="AddFilePages"/>), the source and directory
    /// pages (<see cref="AddSourcePage"/>, <see cref="AddDirectoryPage"/>) and the schedule page
    /// (<see cref="AddSchedulePage"/>).
    /// </summary>
    public class ImporterWizardForm : Form
    {
        protected readonly WizardControl wizardControl1 = new WizardControl();
        protected readonly StartStep startStep1 = new StartStep();
        protected readonly FinishStep finishStep1 = new FinishStep();
        protected readonly ActionControl nddWizardControl1 = new ActionControl();

        private readonly List<IntermediateStep> _pages = new List<IntermediateStep>();
        private readonly Stack<int> _history = new Stack<int>();
        private readonly System.Windows.Forms.Timer _processTimer = new System.Windows.Forms.Timer { Interval = 500 };
        private Func<bool> _processFinished;
        private int _pendingTarget = -1;
        private bool _pendingEnter;
        private volatile bool _actionsFinished;
        private int _filePageIndex = -1;
        private readonly List<ComboBox> _requiredColumns = new List<ComboBox>();
        private readonly List<ComboBox> _optionalColumns = new List<ComboBox>();
        private RadioButton[] _source;
        private int _sourcePageIndex = -1;
        private int _directoryPageIndex = -1;

        private delegate void DelUpdateAction(string actionName, Action.actionStatusEnum status, string msg, string fullMsg);

        protected ImporterWizardForm(string titleKey, string welcomeKey, string subtitleKey)
        {
            GlobalizationSettings.InitializeCulture();
            SuspendLayout();

            Text = ResourceHelper.GetString(titleKey);
            ClientSize = new Size(531, 402);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;

            startStep1.Title = string.Concat("\n", ResourceHelper.GetString(welcomeKey), "\n");
            startStep1.Subtitle = ResourceHelper.GetString(subtitleKey);
            startStep1.Controls.Add(new Label
            {
                AutoSize = true,
                BackColor = Color.Transparent,
                Location = new Point(180, 320),
                Text = ResourceHelper.GetString("CliqueInNextToContinue")
            });

            finishStep1.Controls.Add(new Label
            {
                AutoSize = true,
                BackColor = Color.Transparent,
                Font = new Font(Font, FontStyle.Bold),
                Location = new Point(18, 9),
                Text = ResourceHelper.GetString("ImportingData")
            });
            nddWizardControl1.Location = new Point(2, 57);
            nddWizardControl1.Size = new Size(527, 300);
            nddWizardControl1.ShowSaveLogButton = false;
            nddWizardControl1.ActionDisplayText = ResourceHelper.GetString("Action");
            nddWizardControl1.CanceledDisplayText = ResourceHelper.GetString("Canceled");
            nddWizardControl1.DetailsDisplayText = ResourceHelper.GetString("Details");
            nddWizardControl1.ErrorDisplayText = ResourceHelper.GetString("Error");
            nddWizardControl1.StatusDisplayText = ResourceHelper.GetString("Status");
            nddWizardControl1.MessageDisplayText = ResourceHelper.GetString("Message");
            nddWizardControl1.ProcessingDisplayText = ResourceHelper.GetString("Processing");
            nddWizardControl1.SuccessDisplayText = ResourceHelper.GetString("Sucess");
            nddWizardControl1.WarningDisplayText = ResourceHelper.GetString("Warning");
            finishStep1.Controls.Add(nddWizardControl1);

            wizardControl1.Dock = DockStyle.Fill;
            wizardControl1.HelpButtonVisible = false;
            wizardControl1.EulaButtonVisible = false;
            wizardControl1.NextButtonText = ResourceHelper.GetString("GoNext") + " >>";
            wizardControl1.BackButtonText = ResourceHelper.GetString("'<< ' + GoBack");
            wizardControl1.CancelButtonText = ResourceHelper.GetString("Cancel");
            wizardControl1.FinishButtonText = ResourceHelper.GetString("Finish");
            wizardControl1.NextButtonClick += WizardControl_NextButtonClick;
            wizardControl1.BackButtonClick += WizardControl_BackButtonClick;
            wizardControl1.CurrentStepIndexChanged += WizardControl_CurrentStepIndexChanged;
            wizardControl1.CancelButtonClick += WizardControl_CancelButtonClick;
            wizardControl1.FinishButtonClick += WizardControl_FinishButtonClick;
            Controls.Add(wizardControl1);

            _processTimer.Tick += ProcessTimer_Tick;
            ResumeLayout(false);
        }

        #region Pages

        /// <summary>
        /// Index of the last page, where the import runs.
        /// </summary>
        protected int FinishPageIndex
        {
            get { return _pages.Count + 1; }
        }

        /// <summary>
        /// A new page, placed after the pages added before it; its fields are laid out in rows of a
        /// label and a control under the header.
        /// </summary>
        protected IntermediateStep AddPage(string titleKey, string descriptionKey)
        {
            IntermediateStep page = new IntermediateStep
            {
                Title = ResourceHelper.GetString(titleKey),
                Subtitle = ResourceHelper.GetString(descriptionKey)
            };
            TableLayoutPanel fields = new TableLayoutPanel
            {
                Location = new Point(12, 70),
                Size = new Size(507, 282),
                ColumnCount = 2,
                AutoScroll = true,
                BackColor = Color.Transparent
            };
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            page.Controls.Add(fields);
            _pages.Add(page);
            return page;
        }

        /// <summary>
        /// Puts the pages into the wizard; called once the wizard has added all of its pages.
        /// </summary>
        protected void LoadPages()
        {
            List<WizardStep> steps = new List<WizardStep> { startStep1 };
            foreach (IntermediateStep page in _pages)
            {
                // A last row takes the space the fields leave, so they stay at the top.
                TableLayoutPanel fields = (TableLayoutPanel)page.Controls[0];
                fields.RowCount++;
                fields.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            }
            steps.AddRange(_pages);
            steps.Add(finishStep1);
            wizardControl1.WizardSteps.AddRange(steps.ToArray());
        }

        /// <summary>
        /// Checks the page <paramref name="pageIndex"/> before Next leaves it; false (or an
        /// exception, whose message is shown) keeps the wizard on the page.
        /// </summary>
        protected virtual bool LeavePage(int pageIndex)
        {
            return true;
        }

        /// <summary>
        /// The page Next goes to from <paramref name="pageIndex"/>. With a source page the file
        /// pages and the directory page exclude each other.
        /// </summary>
        protected virtual int NextPage(int pageIndex)
        {
            if (_source != null)
            {
                if (pageIndex == _sourcePageIndex && !FromFile)
                {
                    return _directoryPageIndex;
                }
                if (pageIndex == _filePageIndex + 1)
                {
                    return _directoryPageIndex + 1;
                }
            }
            return pageIndex + 1;
        }

        /// <summary>
        /// Prepares the page <paramref name="pageIndex"/> when Next arrives on it.
        /// </summary>
        protected virtual void EnterPage(int pageIndex)
        {
        }

        /// <summary>
        /// Starts the import when the last page is shown, then calls <see cref="WaitFor"/> or
        /// <see cref="RunActions"/>.
        /// </summary>
        protected virtual void StartImport()
        {
        }

        /// <summary>
        /// Runs when the import has ended, before Finish is enabled.
        /// </summary>
        protected virtual void ImportEnded()
        {
        }

        private void WizardControl_NextButtonClick(object sender, EventArgs e)
        {
            int index = wizardControl1.CurrentStepIndex;
            int next;
            try
            {
                next = (index != _filePageIndex || CheckFile(txtFilePath.Text)) && LeavePage(index) ? NextPage(index) : index;
            }
            catch (Exception ex)
            {
                ShowWarning(ex.Message);
                next = index;
            }

            if (next != index)
            {
                _history.Push(index);
            }
            // The control moves one page on after this handler, so it is set one page short of
            // the target.
            _pendingTarget = next;
            _pendingEnter = next != index;
            if (next - 1 != index)
            {
                wizardControl1.CurrentStepIndex = next - 1;
            }
        }

        private void WizardControl_BackButtonClick(object sender, EventArgs e)
        {
            int index = wizardControl1.CurrentStepIndex;
            int previous = _history.Count > 0 ? _history.Pop() : index - 1;
            // The control moves one page back after this handler.
            _pendingTarget = previous;
            _pendingEnter = false;
            if (previous + 1 != index)
            {
                wizardControl1.CurrentStepIndex = previous + 1;
            }
        }

        private void WizardControl_CurrentStepIndexChanged(object sender, EventArgs e)
        {
            int index = wizardControl1.CurrentStepIndex;
            if (_pendingTarget >= 0)
            {
                if (index != _pendingTarget)
                {
                    return;
                }
                _pendingTarget = -1;
                if (!_pendingEnter)
                {
                    return;
                }
            }

            if (index == FinishPageIndex)
            {
                wizardControl1.BackButtonEnabled = false;
                wizardControl1.CancelButtonEnabled = false;
                wizardControl1.NextButtonEnabled = false;
                try
                {
                    StartImport();
                }
                catch (Exception ex)
                {
                    ShowWarning(ex.Message);
                    wizardControl1.NextButtonEnabled = true;
                }
                return;
            }

            try
            {
                if (_filePageIndex >= 0 && index == _filePageIndex + 1)
                {
                    OpenFile();
                    LoadFile();
                }
                EnterPage(index);
            }
            catch (Exception ex)
            {
                ShowWarning(ex.Message);
            }
        }

        private void WizardControl_CancelButtonClick(object sender, EventArgs e)
        {
            if (MessageBox.Show(ResourceHelper.GetString("DoYouWantQuitWizard"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void WizardControl_FinishButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion Pages

        #region Import

        /// <summary>
        /// Polls <paramref name="processFinished"/> until the import started on another thread has
        /// ended.
        /// </summary>
        protected void WaitFor(Func<bool> processFinished)
        {
            _processFinished = processFinished;
            _processTimer.Start();
        }

        /// <summary>
        /// Runs the works one after the other on a worker thread, each shown as an action of the
        /// list (text from <paramref name="textKeys"/>); a failing work marks its action as an
        /// error with the exception's message and cancels the ones after it.
        /// </summary>
        protected void RunActions(string[] textKeys, params System.Action[] works)
        {
            List<Action> actions = new List<Action>();
            for (int i = 0; i < textKeys.Length; i++)
            {
                actions.Add(new Action((i + 1).ToString(), ResourceHelper.GetString(textKeys[i])));
            }
            nddWizardControl1.LoadActions(actions);
            _actionsFinished = false;

            Thread worker = new Thread(() =>
            {
                GlobalizationSettings.InitializeCulture();
                try
                {
                    for (int i = 0; i < works.Length; i++)
                    {
                        string name = (i + 1).ToString();
                        UpdateAction(name, Action.actionStatusEnum.Processing, string.Empty, string.Empty);
                        try
                        {
                            works[i]();
                        }
                        catch (Exception ex)
                        {
                            UpdateAction(name, Action.actionStatusEnum.Error, ResourceHelper.GetString("Failure"), ex.Message + "\r\n\r\n" + ex);
                            for (int j = i + 1; j < works.Length; j++)
                            {
                                UpdateAction((j + 1).ToString(), Action.actionStatusEnum.Canceled, ResourceHelper.GetString("Canceled"), ex.Message);
                            }
                            return;
                        }
                        UpdateAction(name, Action.actionStatusEnum.Success, string.Empty, string.Empty);
                    }
                }
                finally
                {
                    _actionsFinished = true;
                }
            }) { IsBackground = true };
            worker.Start();
            WaitFor(() => _actionsFinished);
        }

        /// <summary>
        /// Runs the import of a wizard that reads a file or the directory: saves the settings,
        /// then, when the import runs now (<paramref name="execute"/>), runs the process and sends
        /// the files of <paramref name="sendType"/> it wrote.
        /// </summary>
        protected void RunImport(bool execute, System.Action saveSettings, Func<IProcess> process, FileTypes sendType)
        {
            RunActions(new[] { "SaveSettings", "ImportData", "SendFiles" },
                saveSettings,
                () =>
                {
                    if (execute)
                    {
                        IProcess import = process();
                        import.Execute();
                        import.SaveLastExecutedScheduling();
                    }
                },
                () =>
                {
                    if (execute)
                    {
                        SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(sendType, false)).Send(true, 1);
                    }
                });
        }

        private void UpdateAction(string actionName, Action.actionStatusEnum status, string msg, string fullMsg)
        {
            nddWizardControl1.Invoke(new DelUpdateAction((n, s, m, f) => nddWizardControl1.UpdateAction(n, s, m, f)), actionName, status, msg, fullMsg);
        }

        private void ProcessTimer_Tick(object sender, EventArgs e)
        {
            if (_processFinished == null || !_processFinished())
            {
                return;
            }
            _processTimer.Stop();
            _processFinished = null;
            try
            {
                ImportEnded();
            }
            finally
            {
                wizardControl1.NextButtonEnabled = true;
            }
        }

        #endregion Import

        #region File pages

        /// <summary>
        /// The path chosen on the file page (<see cref="AddFilePages"/>).
        /// </summary>
        protected TextBox txtFilePath;

        /// <summary>
        /// Whether the file's first line names its columns, on the columns page.
        /// </summary>
        protected CheckBox chkFirstLine;

        /// <summary>
        /// The rows of the file, on the columns page.
        /// </summary>
        protected DataGridView grdFile;

        /// <summary>
        /// The file checked by the users importer's first step when Next left the file page.
        /// </summary>
        protected UsersImporter.IntermediateStep1 FileStep1 { get; private set; }

        /// <summary>
        /// The users importer's second step, reading the file for the columns page.
        /// </summary>
        protected UsersImporter.IntermediateStep2 FileStep2 { get; private set; }

        /// <summary>
        /// Adds the page that chooses the .csv or .txt file (<paramref name="file"/>) and, after it,
        /// the page that maps its columns (returned): whether the first line names the columns and
        /// a preview of the rows, above the combos the wizard adds with <see cref="AddColumn"/> and
        /// <see cref="AddOptionalColumn"/>. Next checks the file (<see cref="CheckFile"/>) and
        /// opens it on the columns page (<see cref="OpenFile"/>); the page reads it again
        /// (<see cref="ReadFile"/>) when the first line check changes.
        /// </summary>
        protected IntermediateStep AddFilePages(string selectFileKey, out IntermediateStep file)
        {
            file = AddPage("SelectionTheFile", selectFileKey);
            _filePageIndex = _pages.Count;
            txtFilePath = AddFile(file, "File");

            IntermediateStep columns = AddPage("MapFields", "SelectColumnsForMapperFields");
            chkFirstLine = AddCheck(columns, "FirstLineContainsColumnNames");
            grdFile = AddPreview(columns);
            chkFirstLine.CheckedChanged += (sender, e) => LoadFile();
            return columns;
        }

        /// <summary>
        /// A combo on the columns page that must name one of the file's columns.
        /// </summary>
        protected ComboBox AddColumn(IntermediateStep page, string labelKey)
        {
            ComboBox combo = AddCombo(page, labelKey);
            _requiredColumns.Add(combo);
            return combo;
        }

        /// <summary>
        /// A combo on the columns page that names one of the file's columns or none (its first
        /// entry).
        /// </summary>
        protected ComboBox AddOptionalColumn(IntermediateStep page, string labelKey)
        {
            ComboBox combo = AddCombo(page, labelKey);
            _optionalColumns.Add(combo);
            return combo;
        }

        /// <summary>
        /// Checks the file chosen on the file page when Next leaves it; by default with the users
        /// importer's first step (<see cref="FileStep1"/>).
        /// </summary>
        protected virtual bool CheckFile(string filePath)
        {
            FileStep1 = new UsersImporter.IntermediateStep1(filePath);
            return WarnUnless(FileStep1.ValidateStep(), FileStep1.MsgError);
        }

        /// <summary>
        /// Opens the checked file when Next arrives on the columns page; by default with the users
        /// importer's second step (<see cref="FileStep2"/>).
        /// </summary>
        protected virtual void OpenFile()
        {
            FileStep2 = new UsersImporter.IntermediateStep2(null, FileStep1);
        }

        /// <summary>
        /// The rows of the opened file, its first line taken as the names of the columns or not;
        /// null when no file is open yet or the file cannot be read (the reason is shown).
        /// </summary>
        protected virtual DataTable ReadFile(bool firstLineIsNames)
        {
            return FileStep2 != null && WarnUnless(FileStep2.InitializeStep(firstLineIsNames), FileStep2.MsgError) ? FileStep2.DataFile : null;
        }

        private void LoadFile()
        {
            DataTable file = ReadFile(chkFirstLine.Checked);
            if (file == null)
            {
                return;
            }
            grdFile.DataSource = file;
            FillColumns(file, false, _requiredColumns.ToArray());
            FillColumns(file, true, _optionalColumns.ToArray());
        }

        #endregion File pages

        #region Source and directory pages

        /// <summary>
        /// Whether the import reads a file rather than the directory (<see cref="AddSourcePage"/>).
        /// </summary>
        protected bool FromFile
        {
            get { return _source[0].Checked; }
        }

        /// <summary>
        /// Adds the page that chooses what the import reads: a file (the file pages, which follow
        /// it) or the directory (the page <see cref="AddDirectoryPage"/> adds after them).
        /// </summary>
        protected void AddSourcePage(bool fromFile)
        {
            IntermediateStep source = AddPage("ImportSource", "SelectImportSource");
            _sourcePageIndex = _pages.Count;
            _source = AddOptions(source, "FromFile", "FromDomainController");
            _source[1].Checked = !fromFile;
        }

        /// <summary>
        /// Adds the page with the connection to the directory: the access provider (Active
        /// Directory or OpenLDAP), the server, the domain, the base DN, the user and the password.
        /// </summary>
        protected DirectoryFields AddDirectoryPage()
        {
            DirectoryFields directory = new DirectoryFields();
            IntermediateStep page = directory.Page = AddPage("DomainController", "InformDomainControllerData");
            _directoryPageIndex = _pages.Count;
            directory.Provider = AddCombo(page, "AccessProvider", "Active Directory", "OpenLDAP");
            directory.Server = AddText(page, "ServerAddress");
            directory.Domain = AddText(page, "Domain");
            directory.BaseDN = AddText(page, "BaseDN");
            directory.User = AddText(page, "User");
            directory.Password = AddPassword(page, "Password");
            return directory;
        }

        #endregion Source and directory pages

        #region Fields

        /// <summary>
        /// Leaves the file alone in the folder a scheduled run reads it from (under
        /// <paramref name="targetName"/>, or its own name), deleting the .csv and .txt files of an
        /// earlier schedule.
        /// </summary>
        protected static void KeepFile(string filePath, string folder, string targetName = null)
        {
            string source = Path.GetFullPath(filePath);
            string target = Path.GetFullPath(Path.Combine(folder, targetName ?? Path.GetFileName(filePath)));
            Directory.CreateDirectory(folder);
            foreach (string pattern in new[] { "*.csv", "*.txt" })
            {
                foreach (string old in Directory.GetFiles(folder, pattern))
                {
                    if (!string.Equals(Path.GetFullPath(old), source, StringComparison.OrdinalIgnoreCase))
                    {
                        File.Delete(old);
                    }
                }
            }
            if (!string.Equals(target, source, StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(filePath, target, true);
            }
        }

        protected static void ShowWarning(string message)
        {
            MessageBox.Show(message, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Shows <paramref name="message"/> when the page is not <paramref name="valid"/>; returns
        /// <paramref name="valid"/>, for <see cref="LeavePage"/>.
        /// </summary>
        protected static bool WarnUnless(bool valid, string message)
        {
            if (!valid)
            {
                ShowWarning(message);
            }
            return valid;
        }

        /// <summary>
        /// Adds a row to the page: the label (none when <paramref name="labelKey"/> is null, the
        /// control then spans the row) and the control.
        /// </summary>
        protected T AddField<T>(IntermediateStep page, string labelKey, T control) where T : Control
        {
            TableLayoutPanel fields = (TableLayoutPanel)page.Controls[0];
            int row = fields.RowCount++;
            fields.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            if (labelKey == null)
            {
                fields.Controls.Add(control, 0, row);
                fields.SetColumnSpan(control, 2);
            }
            else
            {
                fields.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Left, Text = ResourceHelper.GetString(labelKey) + ":" }, 0, row);
                fields.Controls.Add(control, 1, row);
            }
            control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            return control;
        }

        protected TextBox AddText(IntermediateStep page, string labelKey)
        {
            return AddField(page, labelKey, new TextBox());
        }

        protected TextBox AddPassword(IntermediateStep page, string labelKey)
        {
            return AddField(page, labelKey, new TextBox { UseSystemPasswordChar = true });
        }

        protected ComboBox AddCombo(IntermediateStep page, string labelKey, params object[] items)
        {
            ComboBox combo = AddField(page, labelKey, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            combo.Items.AddRange(items);
            if (items.Length > 0)
            {
                combo.SelectedIndex = 0;
            }
            return combo;
        }

        protected CheckBox AddCheck(IntermediateStep page, string textKey)
        {
            return AddField(page, null, new CheckBox { AutoSize = true, Text = ResourceHelper.GetString(textKey) });
        }

        /// <summary>
        /// One group of options on a row; the first is checked.
        /// </summary>
        protected RadioButton[] AddOptions(IntermediateStep page, params string[] textKeys)
        {
            FlowLayoutPanel group = AddField(page, null, new FlowLayoutPanel { AutoSize = true, WrapContents = true });
            RadioButton[] options = new RadioButton[textKeys.Length];
            for (int i = 0; i < textKeys.Length; i++)
            {
                options[i] = new RadioButton { AutoSize = true, Text = ResourceHelper.GetString(textKeys[i]), Checked = i == 0 };
                group.Controls.Add(options[i]);
            }
            return options;
        }

        /// <summary>
        /// A path box with a button that picks a .csv or .txt file.
        /// </summary>
        protected TextBox AddFile(IntermediateStep page, string labelKey)
        {
            TableLayoutPanel box = AddField(page, labelKey, new TableLayoutPanel { ColumnCount = 2, Height = 28 });
            box.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            box.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            TextBox path = new TextBox { Anchor = AnchorStyles.Left | AnchorStyles.Right };
            Button find = new Button { Text = "...", Width = 30 };
            find.Click += (sender, e) =>
            {
                string folder = Directory.GetCurrentDirectory();
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "CSV (*.csv;*.txt)|*.csv;*.txt" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        path.Text = dialog.FileName;
                    }
                }
                Directory.SetCurrentDirectory(folder);
            };
            box.Controls.Add(path, 0, 0);
            box.Controls.Add(find, 1, 0);
            return path;
        }

        /// <summary>
        /// Read-only grid showing the rows of the chosen file.
        /// </summary>
        protected DataGridView AddPreview(IntermediateStep page)
        {
            return AddField(page, null, new DataGridView
            {
                Height = 90,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            });
        }

        /// <summary>
        /// Fills the combos with the columns of <paramref name="file"/>; an optional combo starts
        /// with a "none" entry.
        /// </summary>
        protected static void FillColumns(DataTable file, bool optional, params ComboBox[] combos)
        {
            foreach (ComboBox combo in combos)
            {
                int selected = combo.SelectedIndex;
                combo.Items.Clear();
                if (optional)
                {
                    combo.Items.Add(ResourceHelper.GetString("None"));
                }
                foreach (DataColumn column in file.Columns)
                {
                    combo.Items.Add(column.ColumnName);
                }
                combo.SelectedIndex = selected >= 0 && selected < combo.Items.Count ? selected : (optional ? 0 : -1);
            }
        }

        /// <summary>
        /// The zero-based column chosen in a combo filled by <see cref="FillColumns"/>; -1 for
        /// none.
        /// </summary>
        protected static int ColumnOf(ComboBox combo, bool optional)
        {
            return optional ? combo.SelectedIndex - 1 : combo.SelectedIndex;
        }

        /// <summary>
        /// A page with rows for when and how the import runs: now only, now and on a schedule, or
        /// on the schedule only; the period, the day (of the week or of the month) and the hour.
        /// </summary>
        protected ScheduleFields AddSchedulePage()
        {
            ScheduleFields schedule = new ScheduleFields();
            IntermediateStep page = schedule.Page = AddPage("Schedule", "ConfigureImportSchedule");
            schedule.Types = AddOptions(page, "ImportNow", "ImportNowAndSchedule", "ScheduleOnly");
            schedule.Period = AddCombo(page, "Period", ResourceHelper.GetString("Daily"), ResourceHelper.GetString("Weekly"), ResourceHelper.GetString("Monthly"));
            schedule.Day = AddCombo(page, "Day");
            schedule.Hour = AddField(page, "Hour", new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true });
            schedule.Period.SelectedIndexChanged += (sender, e) => schedule.FillDays();
            foreach (RadioButton type in schedule.Types)
            {
                type.CheckedChanged += (sender, e) => schedule.EnableFields();
            }
            schedule.FillDays();
            schedule.EnableFields();
            return schedule;
        }

        #endregion Fields
    }

    /// <summary>
    /// The directory page of an importer wizard (<see cref="ImporterWizardForm.AddDirectoryPage"/>).
    /// </summary>
    public class DirectoryFields
    {
        /// <summary>
        /// The access providers of the provider combo's entries.
        /// </summary>
        internal static readonly int[] Providers =
        {
            (int)UserImporterSettings.ActiveDirectoryAccessProvider.ActiveDirectoryFrameworkAccess,
            (int)UserImporterSettings.ActiveDirectoryAccessProvider.OpenLDAPProtocolAccess
        };

        internal IntermediateStep Page;
        internal ComboBox Provider;
        internal TextBox Server;
        internal TextBox Domain;
        internal TextBox BaseDN;
        internal TextBox User;
        internal TextBox Password;

        public int ProviderValue
        {
            get { return Providers[Provider.SelectedIndex]; }
        }

        public string ServerValue
        {
            get { return Server.Text.Trim(); }
        }

        public string DomainValue
        {
            get { return Domain.Text.Trim(); }
        }

        public string BaseDNValue
        {
            get { return BaseDN.Text.Trim(); }
        }

        public string UserValue
        {
            get { return User.Text.Trim(); }
        }

        public string PasswordValue
        {
            get { return Password.Text; }
        }

        /// <summary>
        /// Shows saved connection settings; an unknown provider shows the first.
        /// </summary>
        public void Set(int provider, string server, string domain, string baseDN, string user, string password)
        {
            Provider.SelectedIndex = Math.Max(Array.IndexOf(Providers, provider), 0);
            Server.Text = server;
            Domain.Text = domain;
            BaseDN.Text = baseDN;
            User.Text = user;
            Password.Text = password;
        }
    }

    /// <summary>
    /// The schedule page of an importer wizard (<see cref="ImporterWizardForm.AddSchedulePage"/>).
    /// </summary>
    public class ScheduleFields
    {
        internal IntermediateStep Page;
        internal RadioButton[] Types;
        internal ComboBox Period;
        internal ComboBox Day;
        internal DateTimePicker Hour;

        /// <summary>
        /// 1 import now, 2 import now and schedule, 3 schedule only.
        /// </summary>
        public int ExecuteType
        {
            get { return Types[2].Checked ? 3 : Types[1].Checked ? 2 : 1; }
        }

        /// <summary>
        /// 1 daily, 2 weekly, 3 monthly.
        /// </summary>
        public int ExecutePeriod
        {
            get { return Period.SelectedIndex + 1; }
        }

        /// <summary>
        /// Whether the import runs when the wizard ends.
        /// </summary>
        public bool IsToExecute
        {
            get { return ExecuteType != 3; }
        }

        /// <summary>
        /// Name of the schedule type in the importer settings: None, Daily, Weekly or Monthly.
        /// </summary>
        public string IntervalName
        {
            get { return ExecuteType == 1 ? "None" : new[] { "Daily", "Weekly", "Monthly" }[Period.SelectedIndex]; }
        }

        /// <summary>
        /// Day of the week (0 Sunday) for a weekly schedule, day of the month for a monthly one.
        /// </summary>
        public int DayValue
        {
            get { return Period.SelectedIndex == 2 ? Day.SelectedIndex + 1 : Math.Max(Day.SelectedIndex, 0); }
        }

        public int DayIndex
        {
            get { return Day.SelectedIndex; }
        }

        public string DayText
        {
            get { return Day.Text; }
        }

        public DateTime HourValue
        {
            get { return Hour.Value; }
        }

        /// <summary>
        /// Shows a saved schedule.
        /// </summary>
        public void Set(string intervalName, int day, DateTime hour)
        {
            int period = Array.IndexOf(new[] { "Daily", "Weekly", "Monthly" }, intervalName);
            if (period >= 0)
            {
                Types[1].Checked = true;
                Period.SelectedIndex = period;
                FillDays();
                int dayIndex = period == 2 ? day - 1 : day;
                if (dayIndex >= 0 && dayIndex < Day.Items.Count)
                {
                    Day.SelectedIndex = dayIndex;
                }
            }
            if (hour > DateTimePicker.MinimumDateTime && hour < DateTimePicker.MaximumDateTime)
            {
                Hour.Value = hour;
            }
        }

        internal void FillDays()
        {
            Day.Items.Clear();
            if (Period.SelectedIndex == 1)
            {
                Day.Items.AddRange(new object[]
                {
                    ResourceHelper.GetString("Sunday"), ResourceHelper.GetString("Monday.FullName"),
                    ResourceHelper.GetString("Tuesday.FullName"), ResourceHelper.GetString("Wednesday.FullName"),
                    ResourceHelper.GetString("Thursday.FullName"), ResourceHelper.GetString("Friday.FullName"),
                    ResourceHelper.GetString("Saturday")
                });
            }
            else if (Period.SelectedIndex == 2)
            {
                for (int day = 1; day <= 31; day++)
                {
                    Day.Items.Add(day.ToString());
                }
            }
            if (Day.Items.Count > 0)
            {
                Day.SelectedIndex = 0;
            }
            EnableFields();
        }

        internal void EnableFields()
        {
            bool scheduled = ExecuteType != 1;
            Period.Enabled = scheduled;
            Hour.Enabled = scheduled;
            Day.Enabled = scheduled && Day.Items.Count > 0;
        }
    }
}
