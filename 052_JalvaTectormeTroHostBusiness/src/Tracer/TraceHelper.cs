using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace JalvaTec.tormeTro.Host.Business.Tracer
{
    /// <summary>
    /// Appends timestamped lines to a trace file under WorkFolder\Traces, the folder the
    /// administration opens to show traces. A category alone names the file (a ".txt" name is used
    /// as it is); with an address, each device gets its own file in the category folder.
    /// </summary>
    public class TraceHelper
    {
        private static readonly object _sync = new object();

        private readonly string _category;
        private readonly string _address;
        private readonly bool _enabled;

        public TraceHelper(string category)
            : this(category, null, true)
        {
        }

        public TraceHelper(string category, string address)
            : this(category, address, true)
        {
        }

        /// <param name="enabled">False makes Write do nothing (the per-printer trace flag).</param>
        public TraceHelper(string category, string address, bool enabled)
        {
            _category = category;
            _address = address;
            _enabled = enabled;
        }

        /// <summary>
        /// Full path of the file this instance writes to.
        /// </summary>
        private string FilePath
        {
            get
            {
                string folder = Path.Combine(Settings.WorkFolder, "Traces");
                string name = _category.EndsWith(".txt", StringComparison.OrdinalIgnoreCase) ? _category : _category + ".txt";

                if (string.IsNullOrEmpty(_address))
                    return Path.Combine(folder, name);

                return Path.Combine(Path.Combine(folder, Path.GetFileNameWithoutExtension(name)), _address + ".txt");
            }
        }

        public void Write(string text)
        {
            if (!_enabled)
                return;

            string path = FilePath;

            // One lock for every trace file: the monitor writes from many pool threads at once.
            lock (_sync)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + " - " + text + Environment.NewLine);
            }
        }

        /// <summary>
        /// Writes to the Windows event log under the host's source. A log that cannot be written
        /// (no source registered, no rights) is ignored, since callers use this from their own
        /// error handlers.
        /// </summary>
        public static void WriteInEventVwr(string message, EventLogEntryType type)
        {
            try
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host", message, type);
            }
            catch (Exception)
            {
            }
        }
    }
}
