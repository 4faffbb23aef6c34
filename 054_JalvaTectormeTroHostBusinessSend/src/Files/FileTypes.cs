namespace JalvaTec.tormeTro.Host.Business.SendFile.Files
{
    /// <summary>
    /// The numeric values must stay as they are, since they identify file types by number.
    /// </summary>
    public enum FileTypes
    {
        NPL = 2,
        NSL = 5,
        QTD = 8,
        ALD = 9,
        NPA = 10,
        NPH = 11,
        NUI = 12,
        NCI = 13
    }
}
