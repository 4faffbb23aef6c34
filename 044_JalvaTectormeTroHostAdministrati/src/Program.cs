/*
 * Starts the administration tool. Main rejects more than two arguments, a user who is not an
 * administrator, a node not active in the cluster, and an already running matching instance, each
 * with a message box and exit code -1. It then opens the advanced settings form, applies custom
 * values without any form, or opens the main administration form, depending on the flags.
 * SafeInvoke lets other threads run an action on a control's UI thread.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Administration.CustomSettings;
using JalvaTec.tormeTro.Host.Administration.UI;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Administration
{
    using Application = System.Windows.Forms.Application;

    public static class SafeInvokeExtensions
    {
        /// <summary>
        /// Handles a call from another thread, meant for UI elements
        /// </summary>
        /// <param name="uiElement">The control</param>
        /// <param name="updater">The action to perform on the control</param>
        /// <param name="forceSynchronous">True to force synchronous execution</param>
        public static void SafeInvoke(this Control uiElement, Action updater, bool forceSynchronous = false)
        {
            // A control whose window is gone (a closed screen whose status timer still ticks) is
            // updated in place, as on Windows, where InvokeRequired is false without a window.
            if (uiElement.InvokeRequired && uiElement.IsHandleCreated)
            {
                // Invoke blocks the calling thread until the UI thread has run the action, while
                // BeginInvoke queues it and returns at once, so any exception from the action then
                // surfaces on the UI thread.
                if (forceSynchronous)
                {
                    // The lambda calls SafeInvoke again on the UI thread, where InvokeRequired is
                    // false, so that second pass reaches the else branch and runs updater
                    // directly.
                    uiElement.Invoke((Action)(() => SafeInvoke(uiElement, updater, forceSynchronous)));
                }
                else
                {
                    uiElement.BeginInvoke((Action)(() => SafeInvoke(uiElement, updater, forceSynchronous)));
                }
            }
            else
            {
                updater();
            }
        }
    }

    static partial class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Runs before any ResourceHelper lookup below, so every message box text is fetched
            // after the culture is set up.
            GlobalizationSettings.InitializeCulture();

            // Rejecting more than two arguments here means later code only ever sees zero, one or
            // two.
            if (args.Length > 2)
            {
                MessageBox.Show(ResourceHelper.GetString("InavalidArgs"), ResourceHelper.GetString("tormeTroHostAdministration") + " -  " + ResourceHelper.GetString("Starting"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }
            if (!HasAdminPermission(args))
            {
                MessageBox.Show(ResourceHelper.GetString("AdminAccess"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }
            if (!EnvironmentUtils.IsNodeActiveInCluster("JalvaTec tormeTro Host"))
            {
                MessageBox.Show(ResourceHelper.GetString("IsNotNodeActiveInCluster"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Environment.Exit(-1);
            }
            if (ExitProcess(args))
            {
                MessageBox.Show(ResourceHelper.GetString("ThereIsAlreadyAnInstanceOfNddrint"), ResourceHelper.GetString("tormeTroHostAdministration") + " -  " + ResourceHelper.GetString("Starting"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }

            // These must run before the first form is created, which is why they follow the checks
            // and precede every Application.Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length >= 1 && args.Length <= 2)
            {
                var runDefaultForm = true;

                // Flags match case-insensitively with either a - or / prefix, and the first
                // recognized flag wins. For example, "/config -setpremiercustomvalues" opens only
                // the settings form, and arguments with no recognized flag fall through to the
                // main form.
                foreach (var arg in args)
                {
                    if (arg.ToLower().Equals("-config") || arg.ToLower().Equals("/config"))
                    {
                        Application.Run(new FormAdvancedSettings());
                        runDefaultForm = false;
                        break;
                    }
                    else if (arg.ToLower().Equals("-setpremiercustomvalues") || arg.ToLower().Equals("/setpremiercustomvalues"))
                    {
                        // No form is shown on this path, so the process ends once the custom
                        // values are applied.
                        SetPremierCustomValues();
                        runDefaultForm = false;
                        break;
                    }
                }

                if (runDefaultForm)
                {
                    Application.Run(new FormAdmistration());
                }
            }
            else
            {
                Application.Run(new FormAdmistration());
            }
        }

        private static void SetPremierCustomValues()
        {
            try
            {
                Premier.SetCustomValues();
            }
            catch (Exception ex)
            {
                // The error is written to the event log and not rethrown, so Main still returns
                // normally after a failure.
                TraceHelper.WriteInEventVwr($"Error setting custom values 01: {ex.Message}", EventLogEntryType.Error);
            }
        }

        /// <summary>
        ///  Checks to see if there are other instances of the ndd print process running
        /// </summary>
        private static bool ExitProcess(string[] args)
        {
            var thisProcess = Process.GetCurrentProcess();
            var processes = Process.GetProcessesByName(thisProcess.ProcessName);
            // The count includes this process. For example, three processes with this name give 3
            // > 2, which is reported as an existing instance before any window title is checked.
            if (processes.Length > 2) return true;

            var isAdvancedSettings = false;

            foreach (var arg in args)
            {
                if (arg.ToLower().Equals("-config") || arg.ToLower().Equals("/config"))
                {
                    isAdvancedSettings = true;
                }
            }

            // Other processes are matched by main window title. With -config, the match is a
            // case-insensitive "advanced settings". Otherwise, it is a case-sensitive match on the
            // localized administration title. A process with no main window has an empty title and
            // never matches.
            var all_processes = processes.Where(pr => !pr.Id.Equals(thisProcess.Id));
            foreach (var process in all_processes)
            {
                if (isAdvancedSettings && process.MainWindowTitle.ToLower().Contains("advanced settings"))
                    return true;
                else if (!isAdvancedSettings && process.MainWindowTitle.Contains(ResourceHelper.GetString("tormeTroHostAdministration")))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks to see if current user is admin.
        /// </summary>
        private static bool HasAdminPermission(string[] args)
        {
            if (args != null && args.Length >= 1 && args.Length <= 2)
            {
                foreach (var arg in args)
                {
                    var Validate = arg.ToLower().Contains("-noadmin");
                    if (Validate) return true;
                }
            }

            // When no argument contains -noadmin, the result is whether the current Windows user
            // is in the built-in Administrators role.
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
