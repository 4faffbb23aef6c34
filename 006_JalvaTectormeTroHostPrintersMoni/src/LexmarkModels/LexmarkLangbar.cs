namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Language of the Lexmark web pages, sent as the value of the "lexlang" cookie.
    /// </summary>
    public enum LexmarkLangbar
    {
        English = 0,
        Portuguese = 16
    }
}
