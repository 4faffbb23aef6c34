/*
 * Decides which importer jobs are due to run now and returns a process object for each one.
 * GetWizardsToExecute checks eight schedules in a fixed order. Each check reads interval type,
 * day, hour/minute and last execution from its own settings class, converts the interval to
 * ScheduleType, and asks IsTimeToExecute; when that is true, the matching factory supplies the
 * IProcess. A failure in any check is written to the tracer and the event log and skipped, so the
 * returned list may be empty.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter
{
    public static class ScheduleProcess
    {
        #region Method

        public static List<IProcess> GetWizardsToExecute()
        {
            // Culture is initialized first, before any settings are read or resource strings are
            // fetched for error messages.
            GlobalizationSettings.InitializeCulture();
            var process = new List<IProcess>();
            var tracerHelper = new TraceHelper("tormeTroHostImporters");
            IProcess pr;
            // Each check has its own try/catch, so a bad setting or a failing factory for one
            // importer does not stop the later ones; the list order follows the order of these
            // blocks.
            try
            {
                pr = VerifyAliasisSync();
                if (pr != null)
                { process.Add(pr); }
            }
            catch (Exception ex)
            {
                tracerHelper.Write("Falha ao buscar configuração de agendamento de alias: " + ex?.ToString());
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorFindingAliasScheldule") + " " + ex?.ToString(), EventLogEntryType.Error);
            }

            try
            {
                pr = VerifyUsersImporterByCSV();
                if (pr != null)
                { process.Add(pr); }
            }
            catch (Exception ex)
            {
                tracerHelper.Write("Falha ao buscar configuração de agendamento de importação de usuário por arquivo: " + ex?.ToString());
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorFindingUserByFileSchedule") + " " + ex?.ToString(), EventLogEntryType.Error);
            }

            try
            {
                pr = VerifyUsersImporterByDomainController();
                if (pr != null)
                { process.Add(pr); }
            }
            catch (Exception ex)
            {
                tracerHelper.Write("Falha ao buscar configuração de agendamento de importação de usuário por controlador de domnínio: " + ex?.ToString());
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorFindingUserByADSchedule") + " " + ex?.ToString(), EventLogEntryType.Error);
            }

            try
            {
                pr = VerifyPinCodeProccess();
                if (pr != null)
                { process.Add(pr); }
            }
            catch (Exception ex)
            {
                tracerHelper.Write("Falha ao buscar configuração de agendamento de importação de código PIN: " + ex?.ToString());
                // Unlike the other handlers, this event log entry gets only the exception message,
                // while the tracer still gets the full ToString.
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorFindingPinSchedule") + " " + ex?.Message, EventLogEntryType.Error);
            }

            try
            {
                pr = VerifyCardIDProcess();
                if (pr != null)
                { process.Add(pr); }
            }
            catch (Exception ex)
            {
                tracerHelper.Write("Falha ao buscar configuração de agendamento de importação de Card ID: " + ex?.ToString());
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorFindingCardIDSchedule") + " " + ex?.ToString(), EventLogEntryType.Error);
            }

            try
            {
                pr = VerifyQuotasImporterProcess();
                if (pr != null)
                { process.Add(pr); }
            }
            catch (Exception ex)
            {
                tracerHelper.Write("Falha ao buscar configuração de agendamento de importação de Créditos: " + ex?.ToString());
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorFindingQuotaSchedule") + " " + ex?.ToString(), EventLogEntryType.Error);
            }

            try
            {
                pr = VerifyGroupProcess();
                if (pr != null)
                { process.Add(pr); }
            }
            catch (Exception ex)
            {
                tracerHelper.Write("Falha ao buscar configuração de agendamento de importação de Grupos: " + ex?.ToString());
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorFindingGroupSchedule") + " " + ex?.ToString(), EventLogEntryType.Error);
            }

            try
            {
                pr = VerifySelectableAccountsProcess();
                if (pr != null)
                { process.Add(pr); }
            }
            catch (Exception ex)
            {
                tracerHelper.Write("Falha ao buscar configuração de agendamento de importação de Contas Selecionáveis: " + ex?.ToString());
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorFindingSelectableAccountsSchedule") + " " + ex?.ToString(), EventLogEntryType.Error);
            }

            return process;
        }

        #region VerifyProcess

        private static IProcess VerifyAliasisSync()
        {
            // The settings value is turned into ScheduleType by its string form through
            // Enum.Parse, so it must match a member name or numeric value (for example "Daily" or
            // "2"); anything else throws ArgumentException, which the caller logs. The same
            // pattern repeats in every Verify method.
            if (IsTimeToExecute((ScheduleType)Enum.Parse(typeof(ScheduleType), AliasesImporterSettings.IntervalType.ToString()), AliasesImporterSettings.Day, AliasesImporterSettings.Hour.Hour, AliasesImporterSettings.Hour.Minute, AliasesImporterSettings.LastExecution))
            {
                return AliasesSync.AliasesProcess.GetAliasesProcess();
            }
            return null;
        }

        private static IProcess VerifyUsersImporterByCSV()
        {
            if (IsTimeToExecute((ScheduleType)Enum.Parse(typeof(ScheduleType), UserImporterSettings.IntervalType.ToString()), UserImporterSettings.Day, UserImporterSettings.Hour.Hour, UserImporterSettings.Hour.Minute, UserImporterSettings.LastExecution))
            {
                return UsersImporter.UsersProcess.GetUsersProcessByCSV();
            }
            return null;
        }

        private static IProcess VerifyUsersImporterByDomainController()
        {
            // The domain-controller import has its own Ad-prefixed schedule fields, independent of
            // the CSV import schedule in the same settings class.
            if (IsTimeToExecute((ScheduleType)Enum.Parse(typeof(ScheduleType), UserImporterSettings.AdIntervalType.ToString()), UserImporterSettings.AdDay, UserImporterSettings.AdHour.Hour, UserImporterSettings.AdHour.Minute, UserImporterSettings.AdLastExecution))
            {
                return UsersImporter.UsersProcess.GetUsersProcessByDomainController();
            }
            return null;
        }

        private static IProcess VerifyPinCodeProccess()
        {
            if (IsTimeToExecute((ScheduleType)Enum.Parse(typeof(ScheduleType), CodePINImporterSettings.IntervalType.ToString()), CodePINImporterSettings.Day, CodePINImporterSettings.Hour.Hour, CodePINImporterSettings.Hour.Minute, CodePINImporterSettings.LastExecution))
            {
                return Credentials.PinID.PinCodeProccess.GetCodeProcess();
            }
            return null;
        }

        private static IProcess VerifyCardIDProcess()
        {
            if (IsTimeToExecute((ScheduleType)Enum.Parse(typeof(ScheduleType), PhysicalAccessSettings.IntervalType.ToString()), PhysicalAccessSettings.Day, PhysicalAccessSettings.Hour.Hour, PhysicalAccessSettings.Hour.Minute, PhysicalAccessSettings.LastExecution))
            {
                return Credentials.PhysicalAccess.CardIDProcess.GetCardIDProcess();
            }
            return null;
        }

        private static IProcess VerifyQuotasImporterProcess()
        {
            if(IsTimeToExecute((ScheduleType)Enum.Parse(typeof(ScheduleType), QuotasImporterSettings.IntervalType.ToString()), QuotasImporterSettings.Day, QuotasImporterSettings.Hour.Hour, QuotasImporterSettings.Hour.Minute, QuotasImporterSettings.LastExecution))
            {
                return QuotesImporter.QuotesImporterProcess.GetQuotesImporterProcess();
            }
            return null;
        }

        private static IProcess VerifyGroupProcess()
        {
            if(IsTimeToExecute((ScheduleType)Enum.Parse(typeof(ScheduleType), GroupsImporterSettings.IntervalType.ToString()), GroupsImporterSettings.Day, GroupsImporterSettings.Hour.Hour, GroupsImporterSettings.Hour.Minute, GroupsImporterSettings.LastExecution))
            {
                return GroupImporter.GroupProcess.GetGroupProcess();
            }
            return null;
        }

        private static IProcess VerifySelectableAccountsProcess()
        {
            if (IsTimeToExecute((ScheduleType)Enum.Parse(typeof(ScheduleType), SelectableAccountsSettings.IntervalType.ToString()), SelectableAccountsSettings.Day, SelectableAccountsSettings.Hour.Hour, SelectableAccountsSettings.Hour.Minute, SelectableAccountsSettings.LastExecution))
            {
                return SelectableAccountsImporter.SelectableAccountsProcess.GetSelectableAccountsProcess();
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Returns true only when the schedule's day condition holds, no run is recorded for today,
        /// and the current clock time is at or past hour:minute. The None member and any unlisted
        /// value fall to the default and never run.
        /// </summary>
        private static bool IsTimeToExecute(ScheduleType scheduleType, int day, int hour, int minute, DateTime lastExecution)
        {
            switch (scheduleType)
            {
                case ScheduleType.Daily:
                    // A day counts as new when its DayOfYear or its year is past the last run. For
                    // example, with the last run on Dec 31 (day 365) and now Jan 1 at 09:30 with a
                    // 09:00 schedule, the year test passes, the hour matches and 30 >= 0, so it
                    // returns true. A second check later that day fails the date test.
                    if (lastExecution.DayOfYear < DateTime.Now.DayOfYear || lastExecution.Year < DateTime.Now.Year)
                    {
                        if (DateTime.Now.Hour > hour)
                            return true;
                        else if (DateTime.Now.Hour == hour)
                        {
                            if (DateTime.Now.Minute >= minute)
                                return true;
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                case ScheduleType.Weekly:
                    // GetHashCode on DayOfWeek yields its underlying value (Sunday 0 through
                    // Saturday 6), so day must use that numbering.
                    if (DateTime.Now.DayOfWeek.GetHashCode().Equals(day))
                    {
                        // A last run with today's DayOfYear blocks a second run on the same
                        // scheduled day.
                        if (lastExecution.DayOfYear == DateTime.Now.DayOfYear)
                            return false;
                        else
                        {
                            if (DateTime.Now.Hour > hour)
                                return true;
                            else if (DateTime.Now.Hour == hour)
                            {
                                if (DateTime.Now.Minute >= minute)
                                    return true;
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                    }
                    else
                        return false;
                case ScheduleType.Monthly:
                    // The comparison is with the day of the month, so a day that a month lacks
                    // never matches in that month (day 31 in April, for example). The
                    // same-DayOfYear guard below stops repeats within the day.
                    if (DateTime.Now.Day == day)
                    {
                        if (lastExecution.DayOfYear == DateTime.Now.DayOfYear)
                            return false;
                        else
                        {
                            if (DateTime.Now.Hour > hour)
                                return true;
                            else if (DateTime.Now.Hour == hour)
                            {
                                if (DateTime.Now.Minute >= minute)
                                    return true;
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                    }
                    else
                        return false;
                default:
                    return false;
            }
        }
        #endregion

        #region ScheduleType
        /// <summary>
        /// Values start at 1, which matters when the settings value parsed into this enum is
        /// numeric: "1" maps to None, which is never due.
        /// </summary>
        enum ScheduleType
        {
            None = 1,
            Daily = 2,
            Weekly = 3,
            Monthly = 4
        }
        #endregion ScheduleType
    }
}
