using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace tormeTro.Host.Administration.ContractManager
{
	static partial class Program
	{
		/// <summary>
		/// The running processes of this executable, this one included. On Windows they are the
		/// processes of its name. Under Mono every program is a process of the runtime, named
		/// "mono-sgen" to the others, so there they are the Mono processes whose command line
		/// names this executable (read from /proc).
		/// </summary>
		private static Process[] GetProcessesOfThisProgram()
		{
			Process current = Process.GetCurrentProcess();
			if (Type.GetType("Mono.Runtime") == null)
				return Process.GetProcessesByName(current.ProcessName);

			string exe = Path.GetFileName(typeof(Program).Assembly.Location);
			return Process.GetProcesses().Where(p => p.Id == current.Id || RunsExecutable(p.Id, exe)).ToArray();
		}

		private static bool RunsExecutable(int processId, string exe)
		{
			try
			{
				string[] arguments = File.ReadAllText("/proc/" + processId + "/cmdline").Split('\0');
				// Only the runtime's processes (not a shell or xvfb-run naming the program); its own
				// options come first, and the first argument naming an assembly is the program.
				if (!Path.GetFileName(arguments[0]).StartsWith("mono", StringComparison.Ordinal))
					return false;
				string program = arguments.Skip(1).FirstOrDefault(a => a.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
				return program != null && string.Equals(Path.GetFileName(program), exe, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				// The process has ended or is not readable.
				return false;
			}
		}
	}
}
