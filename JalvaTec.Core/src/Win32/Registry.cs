using Microsoft.Win32;

namespace JalvaTec.Core.Win32
{
    /// <summary>
    /// Reads and writes single registry values. A missing key or value reads as the default;
    /// writing creates the key when it does not exist.
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// One lock for every read and write: Mono keeps the registry in files (MONO_REGISTRY_PATH),
        /// which give wrong values when several threads read and write at once.
        /// </summary>
        private static readonly object Sync = new object();

        /// <summary>
        /// Reads a value in the registry view of the running process.
        /// </summary>
        /// <returns>The value as text, or <paramref name="defaultValue"/> when the key or value is missing.</returns>
        public static string Read(RegistryRoot root, string key, string name, string defaultValue)
        {
            return Read(root, RegistryView.Default, key, name, defaultValue);
        }

        /// <summary>
        /// Writes a value in the registry view of the running process.
        /// </summary>
        public static void Write(RegistryRoot root, string key, string name, object value)
        {
            Write(root, RegistryView.Default, key, name, value);
        }

        /// <summary>
        /// Reads a value in the 64-bit registry view, so 32-bit and 64-bit processes see the same value.
        /// </summary>
        public static string Read64(RegistryRoot root, string key, string name, string defaultValue)
        {
            return Read(root, RegistryView.Registry64, key, name, defaultValue);
        }

        /// <summary>
        /// Writes a value in the 64-bit registry view.
        /// </summary>
        public static void Write64(RegistryRoot root, string key, string name, object value)
        {
            Write(root, RegistryView.Registry64, key, name, value);
        }

        private static string Read(RegistryRoot root, RegistryView view, string key, string name, string defaultValue)
        {
            lock (Sync)
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(ToHive(root), view))
            using (RegistryKey subKey = baseKey.OpenSubKey(key))
            {
                object value = subKey?.GetValue(name);
                return value == null ? defaultValue : value.ToString();
            }
        }

        private static void Write(RegistryRoot root, RegistryView view, string key, string name, object value)
        {
            lock (Sync)
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(ToHive(root), view))
            using (RegistryKey subKey = baseKey.CreateSubKey(key))
            {
                subKey.SetValue(name, value);
            }
        }

        private static RegistryHive ToHive(RegistryRoot root)
        {
            switch (root)
            {
                case RegistryRoot.CurrentUser: return RegistryHive.CurrentUser;
                case RegistryRoot.CurrentConfig: return RegistryHive.CurrentConfig;
                default: return RegistryHive.LocalMachine;
            }
        }
    }
}
