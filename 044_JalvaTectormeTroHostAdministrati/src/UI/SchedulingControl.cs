/*
 * Lists the schedules of seven importer settings types in a grid and lets the user clear one of
 * them. Refreshing runs off the UI thread: pbxRefreshOverview_Click swaps the refresh icon for an
 * animation and runs RefreshTable on a task. RefreshTable empties the grid and calls
 * AddImportSchedule once per settings type. AddImportSchedule reads that type's schedule values by
 * reflection and turns them into rows through GetFormatedGridRow and the Get*ScheduleString and
 * GetNext*Execution helpers. All grid changes go through SafeInvoke. btnRemove_Click maps the
 * selected row's localized text back to a settings type, sets its interval to None and refreshes,
 * so that row drops out.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using System.Globalization;
using System.Threading.Tasks;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Administration.Properties;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public partial class SchedulingControl : UserControl
    {
        public SchedulingControl ()
        {
            InitializeComponent();
            GlobalizationSettings.InitializeCulture();
            // Turns off the cross-thread check. RefreshTable runs on a pool thread and reaches
            // dgvScheduling through SafeInvoke.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// Localizes the headers first, then starts the first refresh; the refresh returns at once
        /// because its work runs on a task.
        /// </summary>
        private void SchedulingControl_Load(object sender, EventArgs e)
        {
            LoadResources();
            pbxRefreshOverview_Click(null, null);
        }

        /// <summary>
        /// The column lookups use the Name values set in the designer, so renaming a column there
        /// breaks these lines.
        /// </summary>
        private void LoadResources()
        {
            toolTip.SetToolTip(pbxRefresh, ResourceHelper.GetString("Refresh"));
            lblImportSchedule.Text = ResourceHelper.GetString("ImportSchedule");
            dgvScheduling.Columns["Source"].HeaderText = ResourceHelper.GetString("ImportDataSource");
            dgvScheduling.Columns["ImportType"].HeaderText = ResourceHelper.GetString("ImportType");
            dgvScheduling.Columns["Schedule"].HeaderText = ResourceHelper.GetString("ScheduleColumn");
            dgvScheduling.Columns["LastExecution"].HeaderText = ResourceHelper.GetString("LastExecutionColumn");
            dgvScheduling.Columns["NextExecution"].HeaderText = ResourceHelper.GetString("NextExecutionColumn");
            btnRemove.Text = ResourceHelper.GetString("Remove");
        }

        /// <summary>
        /// Serializes RefreshTable, so refreshes started close together (on load, on a click, after
        /// a removal) each clear and refill the grid in turn instead of mixing their rows.
        /// </summary>
        private readonly object refreshLock = new object();

        private void RefreshTable()
        {
            lock (refreshLock)
            {
                // Repeated on the pool thread because GetDateTimeFormatPattern and
                // ToShortTimeString read the current thread's culture, not the culture of the
                // thread that ran the constructor.
                GlobalizationSettings.InitializeCulture();
                dgvScheduling.SafeInvoke(() => { dgvScheduling.Rows.Clear(); });

                // These display strings become the ImportType cell text that btnRemove_Click
                // compares against to find the settings type, so both places must use the same
                // resource keys.
                AddImportSchedule<AliasesImporterSettings>(ResourceHelper.GetString("UsersAliasesButton"));
                AddImportSchedule<CodePINImporterSettings>(ResourceHelper.GetString("PINCodes"));
                AddImportSchedule<GroupsImporterSettings>(ResourceHelper.GetString("GroupSyncTabName"));
                AddImportSchedule<PhysicalAccessSettings>(ResourceHelper.GetString("PhysicalIdentifiers"));
                AddImportSchedule<QuotasImporterSettings>(ResourceHelper.GetString("Credits"));
                AddImportSchedule<SelectableAccountsSettings>(ResourceHelper.GetString("SelectableAccounts"));
                AddImportSchedule<UserImporterSettings>(ResourceHelper.GetString("Users"));
            }
        }

        /// <summary>
        /// Adds up to two rows for settings type T: one for its main schedule and, for
        /// UserImporterSettings only, one for its domain-controller schedule.
        /// </summary>
        private void AddImportSchedule<T>(string importScheduleType)
        {
            // Types without a source flag are always shown as importing from a CSV file; for
            // UserImporterSettings this first row therefore reads as the file schedule.
            var importFromFile = true;
            if (typeof(T) == typeof(GroupsImporterSettings) || typeof(T) == typeof(PhysicalAccessSettings))
            {
                importFromFile = (bool)typeof(T).GetProperty("IsFromFile").GetValue(this, null);
            }
            else if (typeof(T) == typeof(CodePINImporterSettings))
            {
                importFromFile = (bool)typeof(T).GetProperty("PinIsFromFile").GetValue(this, null);
            }

            // Each value is read by property name from T, so one method serves all seven types; if
            // a name is not found, GetProperty returns null and the call throws, which the refresh
            // handler catches and shows in a message box.
            var lastExecution = (DateTime)typeof(T).GetProperty("LastExecution").GetValue(this, null);
            var scheduleType = (AliasesImporterSettings.Type)typeof(T).GetProperty("IntervalType").GetValue(this, null);
            var scheduleTime = (DateTime)typeof(T).GetProperty("Hour").GetValue(this, null);
            var scheduleDay = (int)typeof(T).GetProperty("Day").GetValue(this, null);
            var source = importFromFile ? ResourceHelper.GetString("CSVFile") : ResourceHelper.GetString("DomainController");
            var row = GetFormatedGridRow(source, importScheduleType, lastExecution, scheduleType, scheduleTime, scheduleDay);

            // Null means the interval type is none of Daily, Weekly or Monthly (for example None),
            // so that importer gets no row.
            if (row != null)
            {
                // Copied into a block-local so the lambda keeps this array even though row is
                // reassigned for the second schedule below.
                var rowToAdd = row;
                dgvScheduling.SafeInvoke(() => { dgvScheduling.Rows.Add(rowToAdd); });
            }

            // Only the Users importer has a second, domain-controller schedule, and it is skipped
            // while that interval is None.
            if (typeof(T) != typeof(UserImporterSettings) ||
                UserImporterSettings.AdIntervalType == UserImporterSettings.Type.None) return;

            lastExecution = (DateTime)typeof(T).GetProperty("AdLastExecution").GetValue(this, null);
            scheduleType = (AliasesImporterSettings.Type)typeof(T).GetProperty("AdIntervalType").GetValue(this, null);
            scheduleTime = (DateTime)typeof(T).GetProperty("AdHour").GetValue(this, null);
            scheduleDay = (int)typeof(T).GetProperty("AdDay").GetValue(this, null);
            source = ResourceHelper.GetString("DomainController");
            row = GetFormatedGridRow(source, importScheduleType, lastExecution, scheduleType, scheduleTime, scheduleDay);

            if (row != null)
            {
                var rowToAdd = row;
                dgvScheduling.SafeInvoke(() => { dgvScheduling.Rows.Add(rowToAdd); });
            }
        }

        /// <summary>
        /// Returns the five cells in the grid's column order (source, import type, schedule text,
        /// last run, next run), or null for an interval type without a case.
        /// </summary>
        private string[] GetFormatedGridRow(
            string source, 
            string importType, 
            DateTime lastExecution, 
            AliasesImporterSettings.Type scheduleType, 
            DateTime scheduledTime, 
            int scheduledDay)
        {
            var nextExecution = DateTime.Today;
            string scheduleString;

            switch (scheduleType)
            {
                case AliasesImporterSettings.Type.Daily:
                    nextExecution = GetNextDailyExecution(lastExecution, scheduledTime);
                    scheduleString = GetDailyScheduleString(scheduledTime);
                    break;
                case AliasesImporterSettings.Type.Weekly:
                    nextExecution = GetNextWeeklyExecution(lastExecution, scheduledDay, scheduledTime);
                    scheduleString = GetWeeklyScheduleString(scheduledTime, scheduledDay);
                    break;
                case AliasesImporterSettings.Type.Monthly:
                    nextExecution = GetNextMonthlyExecution(lastExecution, scheduledDay, scheduledTime);
                    scheduleString = GetMonthlyScheduleString(scheduledTime, scheduledDay);
                    break;
                default:
                    return null;
            }

            // A last execution whose date equals DateTime.MinValue's date is shown as the "Never"
            // text instead of a timestamp.
            return new[]
            {
                source,
                importType,
                scheduleString,
                lastExecution.Date.Equals(DateTime.MinValue.Date)
                    ? ResourceHelper.GetString("Never")
                    : lastExecution.ToString(GetDateTimeFormatPattern()),
                nextExecution.ToString(GetDateTimeFormatPattern())
            };
        }

        /// <summary>
        /// Picks the singular resource only when the hour is exactly 1 (01:xx); any other hour,
        /// 13:00 included, uses the plural text.
        /// </summary>
        private static string GetDailyScheduleString(DateTime scheduledTime)
        {
            if (scheduledTime.Hour == 1)
            {
                return string.Format(ResourceHelper.GetString("DailyAtSingular"), scheduledTime.ToShortTimeString());
            }

            return string.Format(ResourceHelper.GetString("DailyAtPlural"), scheduledTime.ToShortTimeString());
        }

        private static string GetMonthlyScheduleString(DateTime scheduledTime, int scheduledDay)
        {
            var formatedDay = string.Empty;

            if (GlobalizationSettings.LocalizeLanguage.ToString().Equals("en-us",
                StringComparison.InvariantCultureIgnoreCase))
            {
                // English ordinal suffix: 1→1st, 2→2nd, 3→3rd, 11, 12 and 13 →th because their
                // remainder mod 100 falls in 11..13, 21→21st, 23→23rd, all others →th.
                switch (scheduledDay % 100 >= 11 && scheduledDay % 100 <= 13 ? 0 : scheduledDay % 10)
                {
                    case 1:
                        formatedDay = scheduledDay + "st";
                        break;
                    case 2:
                        formatedDay = scheduledDay + "nd";
                        break;
                    case 3:
                        formatedDay = scheduledDay + "rd";
                        break;
                    default:
                        formatedDay = scheduledDay + "th";
                        break;
                }
            }
            else
            {
                // Other languages show the plain day number.
                formatedDay = scheduledDay.ToString();
            }

            if (scheduledTime.Hour == 1)
            {
                return string.Format(ResourceHelper.GetString("MonthlySingular"), formatedDay, scheduledTime.ToShortTimeString());
            }
            return string.Format(ResourceHelper.GetString("MonthlyPlural"), formatedDay, scheduledTime.ToShortTimeString());
        }

        /// <summary>
        /// Casts scheduledDay to DayOfWeek, so 0 is Sunday and 6 is Saturday; the singular or
        /// plural choice follows the same hour-is-1 rule as the daily text.
        /// </summary>
        private string GetWeeklyScheduleString(DateTime scheduledTime, int scheduledDay)
        {
            string scheduleString;
            if (scheduledTime.Hour == 1)
            {
                scheduleString = string.Format(ResourceHelper.GetString("WeeklySingular"),
                    GetDayOfWeekString((DayOfWeek)scheduledDay),
                    scheduledTime.ToShortTimeString());
            }
            else
            {
                scheduleString = string.Format(ResourceHelper.GetString("WeeklyPlural"),
                    GetDayOfWeekString((DayOfWeek)scheduledDay),
                    scheduledTime.ToShortTimeString());
            }

            if (GlobalizationSettings.LocalizeLanguage.ToString().Equals("pt-br",
                StringComparison.InvariantCultureIgnoreCase))
            {
                if (scheduledDay == (int)DayOfWeek.Sunday || scheduledDay == (int)DayOfWeek.Saturday)
                {
                    scheduleString = scheduleString.Replace("toda", "todo");
                }
            }

            return scheduleString;
        }

        private static DateTime GetNextMonthlyExecution(DateTime lastExecution, int monthlyScheduleDay, DateTime scheduledTime)
        {
            // monthlyScheduleDay is capped at the current month's last day (for example 31 becomes
            // 30 in April); the DateTime constructor throws when it is 0.
            var nextExecution = new DateTime(DateTime.Today.Year, DateTime.Today.Month, Math.Min(monthlyScheduleDay, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)), scheduledTime.Hour, scheduledTime.Minute, 0);
            // Example: if today is 10 April, the day is 15 and the last run was in March, the
            // result is 15 April; if the last run was already in April, or today is past the 15th,
            // it moves to 15 May. AddMonths keeps the capped day, so 31 capped to 30 in April
            // gives 30 May.
            return lastExecution.Month.Equals(DateTime.Today.Month) || DateTime.Today.Day > monthlyScheduleDay ? nextExecution.AddMonths(1) : nextExecution;
        }

        private static DateTime GetNextWeeklyExecution(DateTime lastExecution, int weeklyScheduleDay, DateTime scheduledTime)
        {
            if (!lastExecution.DayOfYear.Equals(DateTime.Now.DayOfYear) ||
                !DateTime.Today.DayOfWeek.Equals((DayOfWeek)weeklyScheduleDay))
            {
                // Days forward to the scheduled weekday, from 0 to 6: today Wednesday (3) and
                // scheduled Monday (1) give (1 − 3 + 7) % 7 = 5, which is next Monday; when today
                // is the scheduled day, the result is 0 and today's time is shown.
                var daysToAdd = ((weeklyScheduleDay - (int)DateTime.Today.DayOfWeek) + 7) % 7;
                return DateTime.Today.AddDays(daysToAdd).AddHours(scheduledTime.Hour).AddMinutes(scheduledTime.Minute);
            }

            return DateTime.Today.AddHours(scheduledTime.Hour).AddMinutes(scheduledTime.Minute);
        }

        private DateTime GetNextDailyExecution(DateTime lastExecution, DateTime scheduledTime)
        {
            var nextExecution = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, scheduledTime.Hour, scheduledTime.Minute, 0);
            // Moves to tomorrow when a run already happened today or the scheduled time has
            // passed: a 02:00 schedule viewed at 09:00 shows tomorrow at 02:00, and viewed at
            // 01:00 with no run today it shows today at 02:00.
            return lastExecution.DayOfYear.Equals(DateTime.Today.DayOfYear) || DateTime.Now.TimeOfDay > nextExecution.TimeOfDay ? nextExecution.AddDays(1) : nextExecution;
        }

        /// <summary>
        /// Sunday and Saturday use keys without the ".FullName" suffix; a value outside 0..6 gives
        /// an empty name.
        /// </summary>
        private string GetDayOfWeekString(DayOfWeek aliasesDay)
        {
            switch (aliasesDay)
            {
                case DayOfWeek.Sunday:
                    return ResourceHelper.GetString("Sunday").ToLower();
                case DayOfWeek.Monday:
                    return ResourceHelper.GetString("Monday.FullName").ToLower();
                case DayOfWeek.Tuesday:
                    return ResourceHelper.GetString("Tuesday.FullName").ToLower();
                case DayOfWeek.Wednesday:
                    return ResourceHelper.GetString("Wednesday.FullName").ToLower();
                case DayOfWeek.Thursday:
                    return ResourceHelper.GetString("Thursday.FullName").ToLower();
                case DayOfWeek.Friday:
                    return ResourceHelper.GetString("Friday.FullName").ToLower();
                case DayOfWeek.Saturday:
                    return ResourceHelper.GetString("Saturday").ToLower();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Joins the culture's short date and short time patterns, for example "M/d/yyyy - h:mm tt"
        /// under en-US.
        /// </summary>
        private string GetDateTimeFormatPattern()
        {
            var datePattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            var timePattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

            return string.Format("{0} - {1}", datePattern, timePattern);
        }

        private void pbxRefreshOverview_Click(object sender, EventArgs e)
        {
            // The outer task keeps the UI thread free while the icons are swapped and the refresh
            // is awaited; the handler itself returns at once.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    pbxRefresh.SafeInvoke(() => pbxRefresh.Visible = false);
                    pbxRefreshAnimation.SafeInvoke(() => pbxRefreshAnimation.Visible = true);

                    // Wait rethrows any RefreshTable failure wrapped in an AggregateException, so
                    // it reaches the catch below.
                    Task.Factory.StartNew(RefreshTable).Wait();
                }
                catch (Exception ex)
                {
                    // GetBaseException unwraps the AggregateException so the message box shows the
                    // innermost error.
                    pbxRefresh.SafeInvoke(() => { MessageBox.Show(ex.GetBaseException().Message); });
                }
                finally
                {
                    // Restores the icons whether the refresh succeeded or failed.
                    pbxRefresh.SafeInvoke(() => pbxRefresh.Visible = true);
                    pbxRefreshAnimation.SafeInvoke(() => pbxRefreshAnimation.Visible = false);
                }
            });
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Anything but Yes leaves every schedule unchanged.
            if (MessageBox.Show(ResourceHelper.GetString("RemoveScheduleConfirmMessage"),
                    ResourceHelper.GetString("ScheduleRemoval"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
                DialogResult.Yes) return;

            // Safe to index [0] only because the button is enabled just while a row is selected,
            // and it starts disabled in the designer.
            var type = dgvScheduling.SelectedRows[0].Cells["ImportType"].Value.ToString();

            if (type.Equals(ResourceHelper.GetString("UsersAliasesButton"), StringComparison.InvariantCultureIgnoreCase))
            {
                AliasesImporterSettings.IntervalType = AliasesImporterSettings.Type.None;
            }

            if (type.Equals(ResourceHelper.GetString("PINCodes"), StringComparison.InvariantCultureIgnoreCase))
            {
                CodePINImporterSettings.IntervalType = CodePINImporterSettings.Type.None;
            }

            if (type.Equals(ResourceHelper.GetString("GroupSyncTabName"), StringComparison.InvariantCultureIgnoreCase))
            {
                GroupsImporterSettings.IntervalType = GroupsImporterSettings.Type.None;
            }

            if (type.Equals(ResourceHelper.GetString("PhysicalIdentifiers"), StringComparison.InvariantCultureIgnoreCase))
            {
                PhysicalAccessSettings.IntervalType = PhysicalAccessSettings.Type.None;
            }

            if (type.Equals(ResourceHelper.GetString("Credits"), StringComparison.InvariantCultureIgnoreCase))
            {
                QuotasImporterSettings.IntervalType = QuotasImporterSettings.Type.None;
            }

            if (type.Equals(ResourceHelper.GetString("SelectableAccounts"), StringComparison.InvariantCultureIgnoreCase))
            {
                SelectableAccountsSettings.IntervalType = SelectableAccountsSettings.Type.None;
            }

            if (type.Equals(ResourceHelper.GetString("Users"), StringComparison.InvariantCultureIgnoreCase))
            {
                // The Users type can have two rows, so the Source cell decides which one to clear:
                // the CSV-file row clears IntervalType, and the domain-controller row clears
                // AdIntervalType.
                if (dgvScheduling.SelectedRows[0].Cells["Source"].Value.ToString().Equals(ResourceHelper.GetString("CSVFile"), StringComparison.InvariantCultureIgnoreCase))
                {
                    UserImporterSettings.IntervalType = UserImporterSettings.Type.None;
                }
                else
                {
                    UserImporterSettings.AdIntervalType = UserImporterSettings.Type.None;
                }
            }

            // The refresh rebuilds the grid, and the cleared schedule, now None, produces no row.
            this.pbxRefreshOverview_Click(null, null);
        }
        private void dgvScheduling_SelectionChanged(object sender, EventArgs e)
        {
            // MultiSelect is off in the designer, so at most one row can be selected here.
            this.btnRemove.Enabled = this.dgvScheduling.SelectedRows.Count > 0;
        }
    }
}
