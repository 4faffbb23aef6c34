/*
 * Appends trace lines to a per-day file in the Trace folder under the install path read from the
 * registry, but only while the registry value CacheLog reads 1. Debug checks that flag on every
 * call, creates the folder when needed, then writes under a lock so threads in this process do not
 * interleave lines. Write failures are swallowed; a folder creation failure goes to the Windows
 * event log.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace JalvaTec.tormeTro.Host.Cache.Common.Log
{
    public class Logger
    {

        private static readonly object errorLocker = new object();
        private static readonly object debugLocker = new object();
        /// <summary>
        /// Read once, on first use of the class, so a changed install path is not seen until the
        /// process restarts.
        /// </summary>
        private static String path = JalvaTec.Core.Win32.Registry.Read(JalvaTec.Core.Win32.RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", "").ToString();

        private static void CreateFolder()
        {
            var folder = path + @"\Trace";

            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host Sync ", ex.Message, EventLogEntryType.Error);
            }
        }

        public static void Debug(string messageFormat, params string[] args)
        {
            // Stays 0, meaning no logging, when reading or converting the registry value throws,
            // since that error is ignored.
            int iOption = 0;

            try
            {
                iOption = Convert.ToInt32(JalvaTec.Core.Win32.Registry.Read(JalvaTec.Core.Win32.RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "CacheLog", "0").ToString());
            }
            catch
            {
            }

            if (iOption == 1)
            {
                CreateFolder();

                lock (debugLocker)
                {
                    try
                    {
                        // The name holds month and day only, so the same day in different years
                        // shares one file; append mode keeps earlier lines.
                        using (StreamWriter writer = new StreamWriter(path + @"\Trace\" + DateTime.Now.ToString("MM-dd") + ".log", true))
                        {
                            var method = System.Reflection.MethodBase.GetCurrentMethod();
                            var type = method.DeclaringType;

                            // Frame 0 is Debug itself; the loop skips frames still inside Logger
                            // so the reported caller is the first method outside this class.
                            var frameIndex = 1;
                            var originalMethod = new StackFrame(frameIndex).GetMethod();

                            while (originalMethod.DeclaringType == type)
                            {
                                frameIndex += 1;
                                originalMethod = new StackFrame(frameIndex).GetMethod();
                            }

                            string strargs = "";
                            // Arguments are not substituted into messageFormat; each one is
                            // appended after " -- ", and the format text is written quoted as
                            // given.
                            foreach (string arg in args)
                                strargs += " -- " + arg;

                            String message = String.Format(CultureInfo.CurrentCulture, "{0:yyyy/MM/dd HH:mm:ss},{1}.{2},\"{3}\"{4}", DateTime.Now, originalMethod.DeclaringType, originalMethod.Name, messageFormat, strargs);
                            // Each line starts with the time, then the full timestamp, caller type
                            // and method, quoted message and arguments.
                            writer.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + message);
                            writer.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
