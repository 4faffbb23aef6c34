using System;
using JalvaTec.Core.Win32;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Business
{
    /// <summary>
    /// Where the LiveUpdate client keeps its files and the identity it gives this machine.
    /// </summary>
    internal static class Settings
    {
        private const string LiveUpdateKey = @"Software\JalvaTec\tormeTro\LiveUpdate";

        /// <summary>
        /// The host's work folder plus LiveUpdate\, ending with a separator (Machines\, Packages\
        /// and Traces\ are joined to it).
        /// </summary>
        public static string WorkFolder
        {
            get { return JalvaTec.tormeTro.Host.Business.Settings.WorkFolder + @"\LiveUpdate\"; }
        }

        /// <summary>
        /// Empty until <see cref="Machine.GetStrongName"/> makes one.
        /// </summary>
        public static string StrongName
        {
            get { return Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, LiveUpdateKey, "StrongName", "")); }
            set { Registry.Write(RegistryRoot.LocalMachine, LiveUpdateKey, "StrongName", value); }
        }
    }
}
