/*
 * Flags for whether an account can be chosen and whether choosing one is required. IsEqual
 * compares both and treats null as unequal.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.SettingsModule
{
    public class SelectableAccountsSettings
    {
        public bool Enabled { get; set; }
        public bool ForceAccountSelection { get; set; }

        public bool IsEqual(SelectableAccountsSettings selectableAccountsSettingsToCompare)
        {
            if (selectableAccountsSettingsToCompare == null)
            {
                return false;
            }

            return Enabled               == selectableAccountsSettingsToCompare.Enabled &&
                   ForceAccountSelection == selectableAccountsSettingsToCompare.ForceAccountSelection;
        }
    }
}
