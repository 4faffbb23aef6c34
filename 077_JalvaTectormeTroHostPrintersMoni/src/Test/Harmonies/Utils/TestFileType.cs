namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.Harmonies.Utils
{
    /// <summary>
    /// Kinds a stored test file can have, matched to FileTypeID.
    /// </summary>
    public enum TestFileType
    {
        Probe,
        Util,
        Irasoning,
        Web,
        NPAP,
        XML,
        ExcelFile
    }
}
