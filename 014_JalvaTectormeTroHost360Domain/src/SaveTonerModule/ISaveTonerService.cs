/*
 * Finds the toner-saving rule that applies to a printer and gives a default saving percentage.
 */
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    public interface ISaveTonerService
    {
        SaveTonerRule GetApplicableRule(Printer printer);
        int GetDefaultSavingPercentage();
    }
}
