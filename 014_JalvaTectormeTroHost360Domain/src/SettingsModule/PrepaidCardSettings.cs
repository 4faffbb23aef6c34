/*
 * Pairs an enabled flag with the job purpose used for prepaid cards. IsEqual compares both fields
 * and treats null as unequal.
 */
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.SettingsModule
{
    public class PrepaidCardSettings
    {
        public bool Enabled { get; set; }
        public PurposeType PrepaidCardPurpose { get; set; }

        public bool IsEqual(PrepaidCardSettings prepaidCardSettingsToCompare)
        {
            if (prepaidCardSettingsToCompare == null)
            {
                return false;
            }

            return Enabled           == prepaidCardSettingsToCompare.Enabled &&
                   PrepaidCardPurpose == prepaidCardSettingsToCompare.PrepaidCardPurpose;
        }
    }
}
