/*
 * Turns on Windows Forms visual styles and text rendering, then runs the troubleshoot tool's
 * message loop on MainForm.
 */
using System;
using System.Windows.Forms;
using tormeTro.Host.Tools.TroubleshootTool.UI;

namespace tormeTro.Host.Tools.TroubleshootTool
{
    /// <summary>
    /// Starts the troubleshoot tool on MainForm.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // This call must happen before any window exists, so it comes before new MainForm().
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
