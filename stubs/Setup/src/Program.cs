// Stand-in for the host installer's setup, written for this project: the command that installs a
// site folder for the README's start commands.

using System;
using System.IO;

namespace Setup
{
    internal static class Program
    {
        /// <summary>
        /// Setup.exe &lt;site folder&gt;: installs the host into the folder (PathInstall; WorkFolder is
        /// its "work" folder; the registry is kept in its "registry" folder) and prints the
        /// environment the programs run with, e.g. <c>env $(mono Setup.exe /tmp/site) mono X.exe</c>.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono Setup.exe <site folder>");
                return 2;
            }

            string site = Path.GetFullPath(args[0]);
            string registry = Path.Combine(site, "registry");
            // Before the first registry access of this process.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            try
            {
                Installation.Install(site, Path.Combine(site, "work"));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("setup failed: " + ex.Message);
                return 1;
            }

            Console.WriteLine("MONO_IOMAP=all MONO_REGISTRY_PATH=" + registry);
            return 0;
        }
    }
}
