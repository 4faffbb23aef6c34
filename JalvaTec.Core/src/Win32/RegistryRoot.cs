namespace JalvaTec.Core.Win32
{
    /// <summary>
    /// Registry hive a value is read from or written to.
    /// </summary>
    public enum RegistryRoot
    {
        LocalMachine,
        CurrentUser,
        CurrentConfig
    }
}
