/*
 * Exports the host database parameters minus a fixed exclusion list, and saves imported parameters
 * back into that database. Both methods create a unit of work from a factory that the constructor
 * resolves from the IoC container. Export reads the parameters and filters them in memory, while
 * Import saves each parameter and commits once at the end. Excluded names never reach an exported
 * file, so importing such a file leaves those parameters on the target host as they were.
 */
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using tormeTro.Host.Application.Recovery.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tormeTro.Host.Application.Recovery
{
    public class HostParametersRecoveryService : IHostParametersRecoveryService
    {
        /// <summary>
        /// Resolved once per service instance. Every Export or Import call creates its own unit of
        /// work from it.
        /// </summary>
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;

        public HostParametersRecoveryService()
        {
            // The container must be able to supply IHostUnitOfWorkFactory when this service is
            // constructed, and RecoveryManager constructs it in its own constructor.
            _hostUnitOfWorkFactory = IoC.GetInstance().Get<IHostUnitOfWorkFactory>();
        }

        public List<Parameter> Export()
        {
            // The result is a list that is filtered in place below and then returned. No commit is
            // made, since nothing is written.
            var hostDbParameters = _hostUnitOfWorkFactory.Create().Parameters.RetrieveAll();
            // Names in this set are removed from the export. The set uses the default string
            // comparer, so matching is exact and case-sensitive, including any whitespace inside
            // an entry. For example, a stored name written "databaseversion" would not match
            // "DataBaseVersion" and would still be exported.
            var ignoredParameters = new HashSet<string>
            {
                "DataBaseVersion",
                "HostUniqueKey",
                "HostSecret",
                "HostIdentityToken",
                "LastCommunication360",
                "AntaresAgentKeys",
                "LastCommunicationMPS",
                "AliasesImporterLastExecution",
                "AliasesImporterType",
                "AliasesImporterHour",
                "AliasesImporterDay",
                "CodePINImporterLastExecution",
                "CodePINImporterType",
                "CodePINImporterHour",
                "CredentialImporterDay",
                "PinFirstColumnIsName",
                "PinDomainColumn",
                "PinLogonColumn",
                "SecurityPinCodeColumn",
                "PinCodeColumn",
                "PinIsFromFile",
                "PinDomainAD",
                "PinLogonAD",
                "PinPassAD",
                "PinUseSafePinAD",
                "PinPhysicalIdentifierAD",
                "PinSafePhysicalIdentifierAD",
                "PinBaseDN",
                "PinServerAddressAD",
                "PinAccessProviderAD",
                "LastExecutionGroupsImporter",
                "GroupImporterType",
                "GroupImporterHour",
                "GroupImporterDay",
                "GroupFirstColumnIsName",
                "GroupColumn",
                "DomainColumn",
                "FullNameColumn",
                "LoginColumn",
                "EmailColumn",
                "AdGroupImporterUser",
                "AdGroupImporterDomain",
                "AdGroupImporterPassword",
                "AdGroupImportUsers",
                "IsToIncludeEmptyGroups",
                "IsFromFileImporter",
                "IsToImporterUsers",
                "IsToImportOUs",
                "IsToImportADGroups",
                "AdGroupsImporterAccessProvider",
                "AdGroupsImporterServerAddress",
                "AdGroupsImporterBaseDN",
                "PhysicalAccesImporterLastExecution",
                "PhysicalAccesImporterType",
                "PhysicalAccesImporterHour",
                "PhysicalAccesImporterDay",
                "PhysicalAccessAdLoggon",
                "PhysicalAccessAdFullName",
                "PhysicalAccessAdMail",
                "PhysicalAccessAdCardID",
                "PhysicalAccesAdExpirationDate",
                "PhysicalAccesAdPassword",
                "PhysicalAccesAdServerAddress",
                "PhysicalAccesIsFromFile",
                "PhysicalAccessAdDomain",
                "PhysicalAccessBaseDN",
                "PhysicalAccessAdAccessProvider",
                "QuotasLastExecution",
                "QuotasImporterType",
                "QuotasImporterHour",
                "QuotasImporterDay",
                "QuotasImporterWeekday",
                "QuotasFileCharacteristics",
                "QuotasImportType",
                "QuotaType",
                "QuotasCreditsRecurrenceInterval",
                "QuotaCreditsRecurrenceUnit",
                "QuotaRecurrenceDay",
                "QuotaEnableRecurrence",
                "QuotaRecurrenceTimes",
                "SelectableAccountsImporterLastExecution",
                "SelectableAccountsImporterType",
                "SelectableAccountsImporterDay",
                "SelectableAccountsImporterHour",
                "SelectableAccountsFirstLineIsName",
                "SelectableAccountsDomainColumn",
                "SelectableAccountsLogonColumn",
                "SelectableAccountsAccountNameColumn",
                "SelectableAccountsAccountCodeColumn",
                "SelectableAccountIsSelectableColumn",
                "SelectableAccountIsStandardSelectable",
                "SelectableAccountStandardSelectableOption",
                "UserImporterType",
                "LastExecutionUserImporter",
                "UserImporterHour",
                "UserImporterDay",
                "AdImportType",
                "AdServerAddress",
                "AdDomain",
                "AdUsername",
                "AdDirectoryEntryPath",
                "AdPropertyName",
                "AdAccessProvider",
                "AdPassword",
                "AdImportUsersWithoutProperty",
                "AdPageSize",
                "AdSizeLimit",
                "AdFullNameOrigin",
                "AdPropertyFullName",
                "AdUserImporterType",
                "AdUserImporterHour",
                "AdUserImporterDay",
                "LastExecutionUserImporterByCSV",
                "AdHistoryAccounting",
                "ADCodePropertie",
                "ADIsToImportAccounts",
                "AdBaseDN",
                "ADUseSSL",
                "ADValidateCertificate",
                "ADPort",
                "AccountsImporterLastExecution",
                "AccountsImporterType",
                "AccountsImporterDay",
                "AccountsImporterHour",
                "SAPEnabledLOCL",
                "ErpSAPEnabled",
                "SAPFolder",
                "SAPAutoSearchEnabled ",
                "SAPDomain",
                "ERPProcessTime",
                "ErpCypressEnabled",
                "CypressProcessTime",
                "CypressFolder",
                "CypressDomain",
                "CypressFileName",
                "CypressQueuesFileName",
                "GenericJobsEnabled",
                "GenericJobsFolder",
                "NovellEnabled",
                "NovellDomain",
                "NovellEnabledHistory",
                "NovellBlockedTitle",
                "NovellFolder"
            };

            // RemoveAll walks the list once and does one hash lookup per parameter. For example,
            // with stored names A, DataBaseVersion and B, only A and B remain.
            hostDbParameters.RemoveAll(p => ignoredParameters.Contains(p.ParameterName));

            // The list returned is the same one read from the database, now without the excluded
            // entries.
            return hostDbParameters;
        }

        /// <summary>
        /// Incoming parameters are saved in list order within one unit of work. Whether Save
        /// inserts a new row or overwrites an existing name is left to the repository.
        /// </summary>
        public void Import(List<Parameter> parametersToAdd)
        {
            using (var hostUnitOfWork = _hostUnitOfWorkFactory.Create())
            {
                foreach (var parameter in parametersToAdd)
                {
                    // If a Save throws, the loop stops, Commit below is skipped and the using
                    // block disposes the unit of work.
                    hostUnitOfWork.Parameters.Save(parameter);
                }

                // One commit covers every save made in this unit of work.
                hostUnitOfWork.Commit();
            }
        }
    }
}
