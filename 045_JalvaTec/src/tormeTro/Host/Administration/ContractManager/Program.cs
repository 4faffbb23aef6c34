/*
 * Starts the ContractManager main window after setting the culture, but refuses to run when
 * ExitProcess reports another instance. In that case it shows a localized error box and ends the
 * process with exit code -1.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Administration.ContractManager;

namespace tormeTro.Host.Administration.ContractManager
{
	using Application = System.Windows.Forms.Application;

	static partial class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{

			GlobalizationSettings.InitializeCulture();

			if (ExitProcess(args))
			{
				MessageBox.Show(ResourceHelper.GetString("ThereIsAlreadyAnInstanceOfNddrint") + " ContractManager", ResourceHelper.GetString("tormeTroHostAdministration") + " ContractManager -  "+ResourceHelper.GetString("Starting"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Ends the process here, so Application.Run below is never reached for a second
				// instance.
				Environment.Exit(-1);
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FrmMain());
		}

		private static bool ExitProcess(string[] args)
		{
			return GetProcessesOfThisProgram().Length > 1;
		}
	}
}
