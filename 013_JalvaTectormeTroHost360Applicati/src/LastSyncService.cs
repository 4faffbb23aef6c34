/*
 * Stores and reads per-entity last-sync timestamps kept as text in the parameters table. Both
 * public methods first check that the parameter type is one of the date types accepted by
 * ValidateSyncDateParameter, then open their own unit of work. Saving formats the date with a
 * fixed pattern and invariant culture and commits; reading parses the text back with the same
 * pattern.
 */
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Globalization;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class LastSyncService : ILastSyncService
    {
        /// <summary>
        /// Shared by saving and parsing. The pattern has no fractional seconds, so a saved time is
        /// cut to whole seconds, and reading it back can give a value slightly earlier than the one
        /// passed in.
        /// </summary>
        private const string DATE_TIME_FORMAT = "dd/MM/yyyy HH:mm:ss";

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        private readonly Logger _logger;

        public LastSyncService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _logger = Logger.GetLogger(LogType.Server);
        }

        /// <summary>
        /// Retrieve last sync date from database.
        /// </summary>
        public DateTime GetLastSyncDate(ParameterType parameterType)
        {
            _logger.InfoFormat("Buscando data da última sincronia do tipo {0} no banco de dados.", parameterType.ToString());
            if (!ValidateSyncDateParameter(parameterType))
                throw new ArgumentException("Argument is not of date type.", "parameterType");

            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                Parameter parameter = unitOfWork.Parameters.Retrieve(parameterType);
                _logger.InfoFormat("Data da última sincronia: {0}.", parameter.ParameterValue);

                // ParseExact throws FormatException if the stored text does not match the pattern
                // exactly, and the returned DateTime has an unspecified Kind, so no time zone is
                // carried.
                return DateTime.ParseExact(parameter.ParameterValue, DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Convert date to string and save on database.
        /// </summary>
        public void SaveLastSyncDate(ParameterType parameterType, DateTime lastSyncDate)
        {
            _logger.InfoFormat("Salvando data da última sincronia no banco de dados. Tipo: {0}\tData: {1}", parameterType.ToString(), lastSyncDate.ToString());
            if (!ValidateSyncDateParameter(parameterType))
                throw new ArgumentException("Argument is not of date type.", "parameterType");

            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                Parameter parameter = unitOfWork.Parameters.Retrieve(parameterType);
                parameter.ParameterValue = lastSyncDate.ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                unitOfWork.Parameters.Save(parameter);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Whitelist of the nine parameter types that hold sync dates. Any other type makes both
        /// public methods throw ArgumentException before the database is touched.
        /// </summary>
        private bool ValidateSyncDateParameter(ParameterType parameterType)
        {
            switch (parameterType)
            {
                case ParameterType.AccountsLastSyncDate:
                case ParameterType.UsersLastSyncDate:
                case ParameterType.UserGroupsLastSyncDate:
                case ParameterType.UserSelectableAccountsLastSyncDate:
                case ParameterType.PrintersLastSyncDate:
                case ParameterType.PolicyMembersLastSyncDate:
                case ParameterType.ScanFlowMembersLastSyncDate:
                case ParameterType.SaveTonerRulePrinterMembersLastSyncDate:
                case ParameterType.SaveTonerRuleManufacturerFilterMembersLastSyncDate:
                    return true;
            }
            return false;
        }
    }
}
