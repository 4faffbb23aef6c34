using System;
using System.IO;

namespace Core.Tests
{
    /// <summary>
    /// Points Mono's file-backed registry at a temporary folder. Must run before the first
    /// registry access of the test process.
    /// </summary>
    internal static class TestRegistry
    {
        private static readonly object _lock = new object();
        private static string _path;

        public static void Init()
        {
            lock (_lock)
            {
                if (_path != null) return;
                _path = Path.Combine(Path.GetTempPath(), "core-tests-registry-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(_path);
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", _path);
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(_path, true);
            }
        }
    }
}
