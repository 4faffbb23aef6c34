using System;
using System.IO;

namespace Core.Tests
{
    /// <summary>
    /// Points Mono's file-backed registry at a folder in the test output. Must run before the
    /// first registry access of the test process.
    /// </summary>
    internal static class TestRegistry
    {
        private static readonly object _lock = new object();
        private static bool _done;

        public static void Init()
        {
            lock (_lock)
            {
                if (_done) return;
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry");
                Directory.CreateDirectory(path);
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", path);
                _done = true;
            }
        }
    }
}
