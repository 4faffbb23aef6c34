namespace tormeTro360.Common.Sync.Domain.SaveTonerModule.Models
{
    /// <summary>
    /// Whether a save-toner rule lists printers or manufacturer filters.
    /// </summary>
    public enum SaveTonerRuleMemberTypes
    {
        Printers = 1,
        ManufacturerFilters = 2
    }
}
