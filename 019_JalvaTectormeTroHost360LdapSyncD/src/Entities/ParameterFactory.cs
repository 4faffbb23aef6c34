/*
 * Builds a new Parameter that carries the fixed name and the default value for a ParameterType.
 * Each call returns a separate instance, so a caller can change one without affecting later calls.
 */
using System.ComponentModel;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class ParameterFactory
    {
        private const string DATA_BASE_VERSION_PARAMETER_NAME = "DataBaseVersion";
        private const string IN_SQL_OPERATION_BATCH_SIZE_PARAMETER_NAME = "IN_SqlOperationBatchSize";
        private const string ACCOUNTS_LAST_ID_PARAMETER_NAME = "AccountsLastID";
        private const string GROUPS_LAST_ID_PARAMETER_NAME = "GroupsLastID";
        private const string USERS_LAST_ID_PARAMETER_NAME = "UsersLastID";

        /// <summary>
        /// Default values are "1" for DataBaseVersion, "5000" for IN_SqlOperationBatchSize and "0"
        /// for each of the three last-ID parameters. A value outside the five enum members, such as
        /// (ParameterType)7, falls through the switch and throws InvalidEnumArgumentException.
        /// </summary>
        public static Parameter GetParameter(ParameterType parameterType)
        {
            switch (parameterType)
            {
                case ParameterType.DataBaseVersion:
                    return new Parameter { ParameterName = DATA_BASE_VERSION_PARAMETER_NAME, ParameterValue = "1" };
                case ParameterType.IN_SqlOperationBatchSize:
                    return new Parameter { ParameterName = IN_SQL_OPERATION_BATCH_SIZE_PARAMETER_NAME, ParameterValue = "5000" };
                case ParameterType.AccountsLastID:
                    return new Parameter { ParameterName = ACCOUNTS_LAST_ID_PARAMETER_NAME, ParameterValue = "0" };
                case ParameterType.GroupsLastID:
                    return new Parameter { ParameterName = GROUPS_LAST_ID_PARAMETER_NAME, ParameterValue = "0" };
                case ParameterType.UsersLastID:
                    return new Parameter { ParameterName = USERS_LAST_ID_PARAMETER_NAME, ParameterValue = "0" };
            }
            throw new InvalidEnumArgumentException(nameof(ParameterType),
                (int) parameterType, parameterType.GetType());
        }
    }
}
