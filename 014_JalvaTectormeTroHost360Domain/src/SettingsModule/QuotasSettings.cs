/*
 * Configuration for one quota kind: the kind, the unit type, the behavior, warning and
 * prepaid-card settings, and default balances for corporate and private use. The constructor
 * starts from TotalPages and builds both default balances for that unit through
 * QuotaBalance.GetInstance. IsEqual compares every part and passes nested parts to their own
 * IsEqual.
 */
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;

namespace JalvaTec.tormeTro.Host._360.Domain.SettingsModule
{
    public class QuotasSettings
    {
        public QuotasType QuotasType { get; set; }
        public QuotaBalanceUnitType QuotaBalanceUnitType { get; set; }
        public QuotasBehavior QuotasBehavior { get; set; }
        public QuotaWarningSettings QuotaWarningSettings { get; set; }
        public PrepaidCardSettings PrepaidCardSettings { get; set; }
        public QuotaBalance CorporativeDefaultBalance { get; set; }
        public QuotaBalance PrivateDefaultBalance { get; set; }

        public QuotasSettings()
        {
            QuotaWarningSettings = new QuotaWarningSettings();
            PrepaidCardSettings = new PrepaidCardSettings();
            // This is assigned before the GetInstance calls because they read it to pick the
            // balance type.
            QuotaBalanceUnitType = QuotaBalanceUnitType.TotalPages;
            CorporativeDefaultBalance = QuotaBalance.GetInstance(QuotaBalanceUnitType);
            PrivateDefaultBalance = QuotaBalance.GetInstance(QuotaBalanceUnitType);
        }

        public bool IsEqual(QuotasSettings quotasSettingsToCompare)
        {
            if (quotasSettingsToCompare == null)
            {
                return false;
            }

            // QuotaWarningSettings and PrepaidCardSettings must be non-null on this instance. A
            // null default balance here makes the result false rather than throwing. Changing
            // QuotaBalanceUnitType later does not replace the default balances.
            return QuotasType            == quotasSettingsToCompare.QuotasType            &&
                   QuotaBalanceUnitType  == quotasSettingsToCompare.QuotaBalanceUnitType  &&
                   QuotasBehavior        == quotasSettingsToCompare.QuotasBehavior        &&
                   QuotaWarningSettings.IsEqual(quotasSettingsToCompare.QuotaWarningSettings) &&
                   PrepaidCardSettings.IsEqual(quotasSettingsToCompare.PrepaidCardSettings) &&
                   CorporativeDefaultBalance != null && CorporativeDefaultBalance.IsEqual(quotasSettingsToCompare.CorporativeDefaultBalance)          &&
                   PrivateDefaultBalance != null     && PrivateDefaultBalance.IsEqual(quotasSettingsToCompare.PrivateDefaultBalance);
        }
    }
}
