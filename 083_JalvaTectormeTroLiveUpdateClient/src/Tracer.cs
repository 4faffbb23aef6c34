using System;
using System.IO;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Business
{
    /// <summary>
    /// Appends timestamped lines to a trace file under the LiveUpdate work folder (Traces\). A
    /// trace that cannot be written is dropped, so tracing never stops the caller.
    /// </summary>
    public class Tracer
    {
        private static readonly object _sync = new object();
        private readonly string _fileName;

        public Tracer(string fileName)
        {
            _fileName = fileName;
        }

        public void Write(string text)
        {
            try
            {
                lock (_sync)
                {
                    string folder = Settings.WorkFolder + @"Traces\";
                    if (!Directory.Exists(folder))
                        Directory.CreateDirectory(folder);
                    File.AppendAllText(folder + _fileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
