/*
 * Toner-saving settings with an enabled flag and an optional default saving percentage, compared
 * field by field in IsEqual.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.SettingsModule
{
    public class SaveTonerSettings
    {
        public bool Enabled { get; set; }
        public bool HasDefaultSavingPercentage { get; set; }
        public int DefaultSavingPercentage { get; set; }

        public bool IsEqual(SaveTonerSettings saveTonerSettingsToCompare)
        {
            if (saveTonerSettingsToCompare == null)
            {
                return false;
            }

            // DefaultSavingPercentage is compared even when HasDefaultSavingPercentage is false,
            // so differing unused percentages still make the settings unequal.
            return Enabled                       == saveTonerSettingsToCompare.Enabled                       &&
                   HasDefaultSavingPercentage    == saveTonerSettingsToCompare.HasDefaultSavingPercentage    &&
                   DefaultSavingPercentage       == saveTonerSettingsToCompare.DefaultSavingPercentage;
        }
    }
}
