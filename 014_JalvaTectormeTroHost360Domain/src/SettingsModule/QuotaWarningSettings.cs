/*
 * Settings for the low-quota warning: an enabled flag, a threshold balance and three message
 * texts. IsEqual compares all five, passing the threshold to QuotaBalance.IsEqual and comparing
 * the messages exactly, case-sensitive and culture-invariant.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;

namespace JalvaTec.tormeTro.Host._360.Domain.SettingsModule
{
    public class QuotaWarningSettings
    {
        public bool Enabled { get; set; }
        /// <summary>
        /// The threshold read by balance types such as ColorQuotaBalance, which cast it to their
        /// own type; the class leaves it null until it is assigned.
        /// </summary>
        public QuotaBalance WarningValue { get; set; }
        public string WarningPopupMessage { get; set; }
        public string BlockMessage { get; set; }
        public string WarningMessage { get; set; }

        public bool IsEqual(QuotaWarningSettings quotaWarningSettingsToCompare)
        {
            if (quotaWarningSettingsToCompare == null)
            {
                return false;
            }

            // WarningValue on this instance must be non-null, or the call throws
            // NullReferenceException.
            return Enabled          == quotaWarningSettingsToCompare.Enabled          &&
                   WarningValue.IsEqual(quotaWarningSettingsToCompare.WarningValue)                   && 
                   WarningPopupMessageIsEqual(quotaWarningSettingsToCompare.WarningPopupMessage) && 
                   BlockMessageIsEqual(quotaWarningSettingsToCompare.BlockMessage)  && 
                   WarningMessageIsEqual(quotaWarningSettingsToCompare.WarningMessage);
        }

        private bool WarningPopupMessageIsEqual(string warningPopupMessageToCompare)
        {
            // Two null messages compare equal; null against any text does not.
            return string.Equals(WarningPopupMessage, warningPopupMessageToCompare, StringComparison.InvariantCulture);
        }

        private bool BlockMessageIsEqual(string blockMessageToCompare)
        {
            return string.Equals(BlockMessage, blockMessageToCompare, StringComparison.InvariantCulture);
        }

        private bool WarningMessageIsEqual(string warningMessageToCompare)
        {
            return string.Equals(WarningMessage, warningMessageToCompare, StringComparison.InvariantCulture);
        }
    }
}
