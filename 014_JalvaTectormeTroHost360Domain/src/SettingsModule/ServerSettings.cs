/*
 * Gathers the server-wide settings: one QuotasSettings per quota kind, the releaser storage quota,
 * selectable-account and toner-saving settings, and three feature flags. The constructor gives
 * every nested part an empty or default instance so IsEqual can call into them directly. IsEqual
 * matches quota settings by kind and passes nested parts to their own IsEqual, and
 * HasQuotasEnabled scans the quota settings for any active behavior.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.ReleaserStorageQuotasModule;

namespace JalvaTec.tormeTro.Host._360.Domain.SettingsModule
{
    public class ServerSettings
    {
        public IEnumerable<QuotasSettings> QuotasSettings { get; set; }
        public ReleaserStorageQuota ReleaserStorageQuotaSettings { get; set; }
        public SelectableAccountsSettings SelectableAccountsSettings { get; set; }
        public SaveTonerSettings SaveTonerSettings { get; set; }
        public bool PoliciesEnabled { get; set; }
        public bool ScanToFlowEnabled { get; set; }
        public bool AllowedMultiPhysicalAccess { get; set; }

        public ServerSettings()
        {
            QuotasSettings = new List<QuotasSettings>();
            ReleaserStorageQuotaSettings = new ReleaserStorageQuota();
            SelectableAccountsSettings = new SelectableAccountsSettings();
            SaveTonerSettings = new SaveTonerSettings();
        }

        public bool IsEqual(ServerSettings serverSettingsToCompare)
        {
            if (serverSettingsToCompare == null)
            {
                return false;
            }

            if (QuotasSettingsAreEqual(serverSettingsToCompare.QuotasSettings) &&
                ReleaserStorageQuotaSettings.IsEqual(serverSettingsToCompare.ReleaserStorageQuotaSettings) &&
                SelectableAccountsSettings.IsEqual(serverSettingsToCompare.SelectableAccountsSettings) &&
                SaveTonerSettings.IsEqual(serverSettingsToCompare.SaveTonerSettings) &&
                PoliciesEnabled          .Equals(serverSettingsToCompare.PoliciesEnabled) &&
                ScanToFlowEnabled        .Equals(serverSettingsToCompare.ScanToFlowEnabled) &&
                AllowedMultiPhysicalAccess.Equals(serverSettingsToCompare.AllowedMultiPhysicalAccess))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Pairs entries by QuotasType rather than by position. It checks equal counts first; then
        /// each incoming entry looks up the first local entry of its kind, and IsEqual on a missing
        /// match (null) returns false. Example: local [A] against incoming [B] of another kind has
        /// counts 1 and 1, but no local B exists, so the result is false.
        /// </summary>
        private bool QuotasSettingsAreEqual(IEnumerable<QuotasSettings> quotasSettingsToCompareList)
        {
            // Both sequences must be non-null, because Count enumerates them.
            if (QuotasSettings.Count() != quotasSettingsToCompareList.Count())
            {
                return false;
            }

            foreach (var quotasSettingsToCompare in quotasSettingsToCompareList)
            {
                var matchingQuotasSettings = QuotasSettings.FirstOrDefault(s => s.QuotasType == quotasSettingsToCompare.QuotasType);
                if (!quotasSettingsToCompare.IsEqual(matchingQuotasSettings))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// An empty list yields false; any one entry whose behavior is not Disabled yields true.
        /// </summary>
        public bool HasQuotasEnabled()
        {
            foreach (var s in QuotasSettings)
            {
                if (s.QuotasBehavior != QuotasBehavior.Disabled)
                {
                    return true;
                }
            }
          
            return false;
        }
    }
}
