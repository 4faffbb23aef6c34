namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// Job property a policy filter compares.
    /// </summary>
    public enum PolicyFilterType
    {
        Title = 1,
        PrintApplication = 2,
        TotalPages = 3,
        Duplex = 4,
        Color = 5,
        PaperSize = 6,
        PrintQuality = 7,
        TimeOfDay = 8,
        FileSize = 9,
        Cost = 10,
        DayOfWeek = 11
    }
}
