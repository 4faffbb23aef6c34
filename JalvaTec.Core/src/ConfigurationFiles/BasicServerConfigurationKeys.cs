namespace JalvaTec.Core.ConfigurationFiles
{
    /// <summary>
    /// Keys of the server configuration, named as in the appSettings of the configuration file.
    /// </summary>
    public enum BasicServerConfigurationKeys
    {
        /// <summary>Hours added to UTC to give the server's date.</summary>
        Delay
    }
}
