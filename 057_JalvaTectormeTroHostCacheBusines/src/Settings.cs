using System;
using System.Globalization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// Settings of the cache. The provider and the connection string live in the registry, where
    /// the DB manager writes them (CacheDataProviderType, AccountsCacheConnectString); the schema
    /// version and the dates are rows of the cache's Parameters table; the default domain and the
    /// e-mail notice flag are policy parameters received from the server.
    /// </summary>
    public class Settings
    {
        private const string HostKey = @"Software\JalvaTec\tormeTro\Host";
        private const string DateFormat = "yyyy/MM/dd HH:mm:ss";

        /// <summary>
        /// Timeout of the data center's web services when no tool parameter sets it, in
        /// milliseconds (the web service client's own default).
        /// </summary>
        private const int DefaultTimeout = 100000;

        #region Registry

        /// <summary>
        /// The number the DB manager writes ("1" to "4"); an empty or unknown value is NotConfig.
        /// </summary>
        public static DataProviderType DataProviderType
        {
            get
            {
                int value;
                int.TryParse(Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, HostKey, "CacheDataProviderType", "")), out value);

                return Enum.IsDefined(typeof(DataProviderType), value) ? (DataProviderType)value : DataProviderType.NotConfig;
            }
        }

        /// <summary>
        /// SQL Server connection string of the cache with the password decrypted. The setter takes
        /// "user|||password|||database|||server" and stores the same string
        /// DbHostCacheCreateManager.WriteConnectionString writes, with the password encrypted.
        /// </summary>
        public static string AccountsCacheConnectString
        {
            get { return Host.Business.Settings.ReadConnectString("AccountsCacheConnectString"); }
            set { Host.Business.Settings.WriteConnectString("AccountsCacheConnectString", value); }
        }

        /// <summary>
        /// When set, the releaser licence sync writes its trace under the work folder.
        /// </summary>
        public static bool ReleaserValidationTraceActive
        {
            get
            {
                bool value;
                return bool.TryParse(Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, HostKey, "ReleaserValidationTraceActive", "")), out value) && value;
            }
        }

        #endregion

        #region Parameters table

        /// <summary>
        /// Schema version of the cache database written by the DB manager's scripts; a database
        /// without the row is at version 1.
        /// </summary>
        public static int DataBaseVersion
        {
            get
            {
                int value;
                return int.TryParse(GetParameter("DataBaseVersion"), out value) ? value : 1;
            }
        }

        /// <summary>
        /// Time of the last successful policy synchronization; DateTime.MinValue when there was none.
        /// </summary>
        public static DateTime LastPolicySync
        {
            get
            {
                string value = GetParameter("LastPolicySync");
                return string.IsNullOrEmpty(value) ? DateTime.MinValue : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
            }
            set { SetParameter("LastPolicySync", value.ToString(DateFormat, CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Timeout of the data center's web services in milliseconds, the "Timeout" tool parameter.
        /// </summary>
        public static int Timeout
        {
            get
            {
                int value;
                Parameters parameter = new RepositorioAdoParameters().RetrieveToolParam("Timeout");
                return parameter != null && int.TryParse(parameter.Value, out value) ? value : DefaultTimeout;
            }
        }

        private static string GetParameter(string name)
        {
            Parameters parameter = new RepositorioAdoParameters().Retrieve(name);
            return parameter == null ? null : parameter.Value;
        }

        /// <summary>
        /// Updates the cache parameter when it exists, otherwise inserts it.
        /// </summary>
        public static void SetParameter(string name, string value)
        {
            var repository = new RepositorioAdoParameters();
            var parameter = new Parameters { Name = name, Value = value };

            if (repository.Retrieve(name) == null)
                repository.Insert(parameter);
            else
                repository.Update(parameter);
        }

        #endregion

        #region Policy parameters

        /// <summary>
        /// Domain taken when a user gives no domain.
        /// </summary>
        public static string DefaultDomain
        {
            get
            {
                PolicyParameter parameter = GetPolicyParameters().RetrieveByName("DefaultDomain");
                return parameter == null ? string.Empty : parameter.PolicyParameterValue;
            }
            set
            {
                IRepositorioPolicyParameter repository = GetPolicyParameters();
                var parameter = new PolicyParameter { PolicyParameterName = "DefaultDomain", PolicyParameterValue = value };

                if (repository.RetrieveByName("DefaultDomain") == null)
                    repository.Insert(parameter);
                else
                    repository.Update(parameter);
            }
        }

        /// <summary>
        /// When set, a user whose job is not authorized gets an e-mail about it.
        /// </summary>
        public static bool NotifyUserByEmail
        {
            get
            {
                bool value;
                PolicyParameter parameter = GetPolicyParameters().RetrieveByName("NotifyUserByEmail");
                return parameter != null && bool.TryParse(parameter.PolicyParameterValue, out value) && value;
            }
        }

        private static IRepositorioPolicyParameter GetPolicyParameters()
        {
            return CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicyParameter>();
        }

        #endregion
    }
}
