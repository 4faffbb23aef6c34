/*
 * Translates the domain's quota settings into the cache layer's QuotaInfo record. Enums become the
 * integer codes in the constants below, and balances are split by their runtime type into warning
 * values and default-quota strings. AsLegacyQuotaInfo is the single public entry point, and it
 * calls the private parsers once per field. The QuotaWarningSettings and PrepaidCardSettings
 * sub-objects must be non-null, because their members are read directly.
 */
using System.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.QuotasModule
{
    public static class QuotasSettingsExtensions
    {
        /// <summary>
        /// These are the integer codes stored in QuotaInfo: behavior codes 1, 4 and 0, and unit
        /// codes 1, 2 and 3. Changing them changes what the cache layer reads.
        /// </summary>
        private const int QUOTA_BEHAVIOR_BLOCK_VALUE = 1;
        private const int QUOTA_BEHAVIOR_WARN_VALUE = 4;
        private const int QUOTA_BEHAVIOR_DIABLED_VALUE = 0;
        private const int QUOTA_UNIT_PAGE_VALUE = 1;
        private const int QUOTA_UNIT_COLOR_VALUE = 2;
        private const int QUOTA_UNIT_CURRENCY_VALUE = 3;

        /// <summary>
        /// SharedQuotas is true only for Account quotas. Those same Account quotas map to
        /// QuotaObjectType Shared. Both default quotas are formatted with the settings-wide unit
        /// type, whatever concrete balance each one holds.
        /// </summary>
        public static QuotaInfo AsLegacyQuotaInfo(this QuotasSettings quotasSettingsToParse)
        {
            return new QuotaInfo()
            {
                QuotasState = ParseQuotaBehavior(quotasSettingsToParse.QuotasBehavior),
                QuotasType = ParseQuotaBalanceUnitType(quotasSettingsToParse.QuotaBalanceUnitType),
                SharedQuotas = quotasSettingsToParse.QuotasType == QuotasType.Account,
                WarningMessage = quotasSettingsToParse.QuotaWarningSettings.WarningMessage,
                WarningValue = ParseQuotaWarningValue(quotasSettingsToParse.QuotaWarningSettings.WarningValue),
                ColorWarningValue = ParseQuotaWarningColorValue(quotasSettingsToParse.QuotaWarningSettings.WarningValue),
                BlockMessage = quotasSettingsToParse.QuotaWarningSettings.BlockMessage,
                WarnMessage = quotasSettingsToParse.QuotaWarningSettings.WarningPopupMessage,
                DefaultCorporativeQuota = ParseQuotaDefaultValue(quotasSettingsToParse.CorporativeDefaultBalance, quotasSettingsToParse.QuotaBalanceUnitType),
                DefaultPersonalQuota = ParseQuotaDefaultValue(quotasSettingsToParse.PrivateDefaultBalance, quotasSettingsToParse.QuotaBalanceUnitType),
                AllowAddPrepaidCard = quotasSettingsToParse.PrepaidCardSettings.Enabled,
                IsCorporativePrepaidCard = quotasSettingsToParse.PrepaidCardSettings.PrepaidCardPurpose == PurposeType.Corporative,
                WarningEnabled = quotasSettingsToParse.QuotaWarningSettings.Enabled,
                QuotaObjectType = ParseQuotaType(quotasSettingsToParse.QuotasType)
            };
        }

        /// <summary>
        /// The balance's runtime type picks the format, not unitType. unitType is only consulted
        /// when the balance matches none of the three types, for example when it is null.
        /// </summary>
        private static string ParseQuotaDefaultValue(QuotaBalance defaultBalance,
            QuotaBalanceUnitType unitType)
        {
            if (defaultBalance is TotalPagesQuotaBalance) 
            {
                return (defaultBalance as TotalPagesQuotaBalance).TotalPages.ToString();
            }
            else if (defaultBalance is CurrencyQuotaBalance) 
            {
                decimal currencyBalance = (defaultBalance as CurrencyQuotaBalance).CurrencyBalance;
                // The invariant culture keeps a dot as the decimal separator. A balance of 12.5
                // becomes "12.5" whatever the machine's culture is.
                return currencyBalance.ToString(CultureInfo.InvariantCulture);
            }
            else if (defaultBalance is ColorQuotaBalance) 
            {
                var mono = (defaultBalance as ColorQuotaBalance).MonoPages;
                var color = (defaultBalance as ColorQuotaBalance).ColorPages;
                // Mono and color counts are joined by the "¬" character. For example, 50 mono
                // pages and 10 color pages give "50¬10".
                return mono.ToString() + "¬" +  color.ToString();
            }
            else if (unitType == QuotaBalanceUnitType.Color) 
            {
                return "0¬0";
            }
            return "0";
        }

        /// <summary>
        /// User and any unknown value both return Users, Printer returns Printers, and Account
        /// returns Shared.
        /// </summary>
        private static QuotaObjectTypes ParseQuotaType(QuotasType quotasType)
        {
            switch (quotasType) 
            {
                case QuotasType.User:
                // Any unrecognized type maps to Users.
                default:
                    return QuotaObjectTypes.Users;
                case QuotasType.Printer:
                    return QuotaObjectTypes.Printers;
                case QuotasType.Account:
                    return QuotaObjectTypes.Shared;
            }
        }

        /// <summary>
        /// Only color balances have a separate color threshold. For a color balance of 100 mono and
        /// 20 color pages, this returns 20, and every other balance type returns zero.
        /// </summary>
        private static decimal ParseQuotaWarningColorValue(QuotaBalance warningValue)
        {
            if (warningValue is ColorQuotaBalance)
                return (warningValue as ColorQuotaBalance).ColorPages;

            return decimal.Zero;
        }

        /// <summary>
        /// Each balance type is reduced to one number. For a color balance this is the mono count:
        /// 100 mono and 20 color pages give 100, with the 20 going to ColorWarningValue. A null or
        /// unrecognized balance gives zero.
        /// </summary>
        private static decimal ParseQuotaWarningValue(QuotaBalance warningValue)
        {
            if (warningValue is TotalPagesQuotaBalance)
                return (warningValue as TotalPagesQuotaBalance).TotalPages;

            if (warningValue is ColorQuotaBalance)
                return (warningValue as ColorQuotaBalance).MonoPages;

            if (warningValue is CurrencyQuotaBalance)
                return (warningValue as CurrencyQuotaBalance).CurrencyBalance;

            return decimal.Zero;
        }

        /// <summary>
        /// Currency and any unrecognized unit both map to code 3.
        /// </summary>
        private static int ParseQuotaBalanceUnitType(QuotaBalanceUnitType quotaBalanceUnitType)
        {
            switch (quotaBalanceUnitType)
            {
                case QuotaBalanceUnitType.TotalPages:
                    return QUOTA_UNIT_PAGE_VALUE;
                case QuotaBalanceUnitType.Color:
                    return QUOTA_UNIT_COLOR_VALUE;
                case QuotaBalanceUnitType.Currency:
                default:
                    return QUOTA_UNIT_CURRENCY_VALUE;
            }
        }
        
        /// <summary>
        /// NonBlocking maps to 4, the warn code. Disabled and any unrecognized behavior map to 0.
        /// </summary>
        private static int ParseQuotaBehavior(QuotasBehavior quotasBehavior)
        {
            switch (quotasBehavior) 
            {
                case QuotasBehavior.Blocking:
                    return QUOTA_BEHAVIOR_BLOCK_VALUE;
                case QuotasBehavior.NonBlocking:
                    return QUOTA_BEHAVIOR_WARN_VALUE;
                case QuotasBehavior.Disabled:
                default:
                    return QUOTA_BEHAVIOR_DIABLED_VALUE;
            }
        }
    }
}
