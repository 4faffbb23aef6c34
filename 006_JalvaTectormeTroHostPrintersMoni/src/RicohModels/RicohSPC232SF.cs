namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP C232SF: its toner levels come from the Ricoh toner table, as for the models
    /// RicohTonerLevelEvent serves.
    /// </summary>
    public class RicohSPC232SF : RicohTonerLevelEvent
    {
    }
}
