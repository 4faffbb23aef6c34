using System;
using System.Configuration;
using System.Globalization;

namespace JalvaTec.Core.ConfigurationFiles
{
    /// <summary>
    /// Server settings kept in the appSettings of the program's configuration file.
    /// </summary>
    public sealed class ServerConfiguration
    {
        private static readonly ServerConfiguration _instance = new ServerConfiguration();

        private ServerConfiguration()
        {
        }

        public static ServerConfiguration Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The value of <paramref name="key"/> converted to <typeparamref name="T"/>, or
        /// <paramref name="defaultValue"/> when the key is not set.
        /// </summary>
        public T GetValue<T>(BasicServerConfigurationKeys key, T defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key.ToString()];
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
