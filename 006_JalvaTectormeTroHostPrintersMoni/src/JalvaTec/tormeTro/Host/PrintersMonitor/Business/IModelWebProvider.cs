namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    /// <summary>
    /// A model whose counters are read from its web page: the page address and the counters
    /// found on it.
    /// </summary>
    public interface IModelWebProvider
    {
        string Link { get; }

        ModelWebCounter[] ModelWebCounters { get; }
    }
}
