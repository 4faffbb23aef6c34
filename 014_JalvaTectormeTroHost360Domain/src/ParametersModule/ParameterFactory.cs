using System;
using System.ComponentModel;
using System.Globalization;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host._360.Domain.ParametersModule
{
    /// <summary>
    /// Supplies the default row for each 360 ParameterType. The stored name is the member name
    /// (the names ParametersRepository.DeleteAll keeps), and each call returns a new instance, so
    /// callers may change it freely.
    /// </summary>
    public class ParameterFactory
    {
        /// <summary>
        /// Same format LastSyncService reads and writes; a date never synced is the earliest date.
        /// </summary>
        private const string DATE_TIME_FORMAT = "dd/MM/yyyy HH:mm:ss";
        private const string DEFAULT_SYNC_PAGE_SIZE = "500";

        public static Parameter GetParameter(ParameterType parameterType)
        {
            return new Parameter { ParameterName = parameterType.ToString(), ParameterValue = GetDefaultValue(parameterType) };
        }

        private static string GetDefaultValue(ParameterType parameterType)
        {
            switch (parameterType)
            {
                case ParameterType.HostID:
                case ParameterType.LastQuotaID:
                case ParameterType.CacheAccountsControlID:
                case ParameterType.CachePrintersControlID:
                case ParameterType.CachePrinterCostGroupsControlID:
                case ParameterType.CacheServerParametersControlID:
                    return "0";
                // A database starts at version 1; DBManager's scripts raise it from there.
                case ParameterType.DataBaseVersion:
                    return "1";
                case ParameterType.SendDebitsChunkSize:
                    return DEFAULT_SYNC_PAGE_SIZE;
                case ParameterType.ServerSettings:
                    return JsonHelper.Serialize(new SettingsModule.ServerSettings());
                case ParameterType.IN_SqlOperationBatchSize:
                    return "5000";
                case ParameterType.AccountsLastSyncDate:
                case ParameterType.UsersLastSyncDate:
                case ParameterType.UserGroupsLastSyncDate:
                case ParameterType.UserSelectableAccountsLastSyncDate:
                case ParameterType.PrintersLastSyncDate:
                case ParameterType.PolicyMembersLastSyncDate:
                case ParameterType.ScanFlowMembersLastSyncDate:
                case ParameterType.SaveTonerRulePrinterMembersLastSyncDate:
                case ParameterType.SaveTonerRuleManufacturerFilterMembersLastSyncDate:
                    return DateTime.MinValue.ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                case ParameterType.UsersSyncPageSize:
                case ParameterType.UserGroupsSyncPageSize:
                case ParameterType.PrintersSyncPageSize:
                case ParameterType.PolicyMembersSyncPageSize:
                case ParameterType.AccountsSyncPageSize:
                case ParameterType.UserSelectableAccountsSyncPageSize:
                case ParameterType.ScanFlowMembersSyncPageSize:
                case ParameterType.SaveTonerRulePrinterMembersSyncPageSize:
                case ParameterType.SaveTonerRuleManufacturerFilterMembersSyncPageSize:
                    return DEFAULT_SYNC_PAGE_SIZE;
                case ParameterType.SyncIntervalMinutes:
                    return "30";
                case ParameterType.DefaultDomain:
                    return string.Empty;
                case ParameterType.KeepScanFlowFilesLimitDays:
                    return "30";
                case ParameterType.ClearScanFlowFilesIntervalHours:
                    return "24";
            }
            // Thrown for any value not listed, so each new enum member needs its own case.
            throw new InvalidEnumArgumentException(nameof(parameterType), (int) parameterType, typeof(ParameterType));
        }
    }
}
