/*
 * Checks the host database end to end on Mono. Registry values point at a temporary install
 * folder, and DatabaseSettings builds the connection string from them. CreateHostDatabase makes
 * the .sdf and runs the create script. HostUnitOfWorkFactory, built from a context scope factory
 * and three repositories, then commits a parameter in one unit of work and reads it back in a new
 * one.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.SyncExecutionInfoModule;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using Xunit;

namespace InfraAssemblies.Domain.Tests
{
    public class HostDatabaseTests
    {
        private const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";

        [Fact]
        public void HostUnitOfWork_CommitsParametersToTheDatabaseTheRegistryNames()
        {
            // Mono keeps the registry in files; the values are written as HostSettingsService and
            // the setup write them: a SQL CE provider and the encrypted .sdf password.
            var root = Path.Combine(Path.GetTempPath(), "host-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            // Must be set before the first registry write so every value lands in the temporary
            // folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "PathInstall", root);
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "DataProviderType", ((int)DatabaseProviderType.MicrosoftSQLCompactEdition).ToString());
            Registry.Write(RegistryRoot.LocalMachine, HostKey, "PrintersMonitorConnectString", Cryptography.Encrypt("s3cret"));

            // Built from PathInstall plus tormeTroHost.sdf, with the decrypted registry password.
            // "s3cret" comes back in plain text.
            var connectionString = DatabaseSettings.HostConnectionString;
            Assert.Equal("Data Source=" + Path.Combine(root, "tormeTroHost.sdf") + ";Password=s3cret", connectionString);
            // The database file and its tables must exist before any unit of work opens a context.
            CreateHostDatabase(connectionString);

            // The same locator instance is handed to all three repositories.
            var locator = new AmbientDbContextLocator();
            var factory = new HostUnitOfWorkFactory(
                new DbContextScopeFactory(new HostDbContextFactory(connectionString, DatabaseSettings.HostDatabaseProviderType)),
                new SyncExecutionInfoRepository(locator), new DomainConnectionSettingsRepository(locator), new ParametersRepository(locator));

            // The first unit of work retrieves, changes, saves and commits. The second one is
            // separate, so its read shows the value reached the database.
            using (var unitOfWork = factory.Create())
            {
                var serverType = unitOfWork.Parameters.Retrieve(ParameterType.ServerType);
                serverType.ParameterValue = "Local";
                unitOfWork.Parameters.Save(serverType);
                unitOfWork.Commit();
            }

            using (var unitOfWork = factory.Create())
            {
                Assert.Equal("Local", unitOfWork.Parameters.Retrieve(ParameterType.ServerType).ParameterValue);
                // A parameter never saved reads as its factory default.
                Assert.Equal("False", unitOfWork.Parameters.Retrieve(ParameterType.LocalUseHTTPS).ParameterValue);
                // DataBaseVersion is listed although this test never saved it.
                Assert.Contains(unitOfWork.Parameters.RetrieveAll(), p => p.ParameterName == "DataBaseVersion");
            }
        }

        /// <summary>
        /// The DB manager's create script, run as it runs it on a SQL CE file: the batches after USE.
        /// </summary>
        internal static void CreateHostDatabase(string connectionString)
        {
            // Creates an empty .sdf; the password in the connection string applies to the new
            // file.
            using (var engine = new SqlCeEngine(connectionString))
                engine.CreateDatabase();

            var script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tormeTroHostDBCreate.sql"));
            // Multiline makes ^ and $ match at each line, so only lines holding GO alone split the
            // script. Everything up to and including the first batch starting with USE is dropped,
            // along with empty batches. For "CREATE DATABASE x", "USE x", "CREATE TABLE t": only
            // CREATE TABLE t runs. A script with no USE batch runs nothing.
            var batches = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline)
                .Select(b => b.Trim())
                .SkipWhile(b => !b.StartsWith("USE", StringComparison.OrdinalIgnoreCase))
                .Skip(1)
                .Where(b => b.Length > 0);

            using (var connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                // Each batch runs as its own command on one connection. The first failure throws
                // and stops the rest.
                foreach (var batch in batches)
                {
                    using (var command = new SqlCeCommand(batch, connection))
                        command.ExecuteNonQuery();
                }
            }
        }
    }
}
