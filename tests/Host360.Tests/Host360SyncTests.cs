/*
 * Checks the 360 host services through a Ninject kernel from a fresh Host360Environment, which
 * xUnit builds for each test and disposes afterwards. The tests call the identity, sync and server
 * settings services. They then check what those calls left behind: files the cloud side keeps
 * under the environment's EnterpriseFolder (tokens/<token>.json and the hosts folder), or rows
 * read straight from the Host 360 database. Each test depends only on its own environment, so the
 * tests need no order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using Ninject;
using Xunit;

namespace Host360.Tests
{
    /// <summary>
    /// The 360 jobs through the product's services against the cloud stand-in: registration and
    /// token, a refused token, and the stored server settings. The full and the incremental sync
    /// run through 027's route in tests/SyncApi.Tests.
    /// </summary>
    public class Host360SyncTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of this class for each fact and calls Dispose after it, so
        /// every test gets an environment of its own.
        /// </summary>
        private readonly Host360Environment _env = new Host360Environment();

        public void Dispose()
        {
            _env.Dispose();
        }

        /// <summary>
        /// The kernel is asked again on each read; the tests never keep the service in a field.
        /// </summary>
        private IIdentityService Identity => _env.Kernel.Get<IIdentityService>();

        private I360SyncService SyncService => _env.Kernel.Get<I360SyncService>();

        /// <summary>
        /// One column of a query on the Host 360 database file itself, as text.
        /// </summary>
        private static string[] Column(string sql)
        {
            // Each call opens its own connection and closes it on return, so it sees only what the
            // services have already written to the file.
            using (var connection = new SqlCeConnection(DatabaseSettings.Host360ConnectionString))
            using (var command = new SqlCeCommand(sql, connection))
            {
                connection.Open();
                var values = new List<string>();
                // Only column 0 is read. Values are converted with the invariant culture, so
                // COUNT(*) comes back as "2" whatever the machine's locale, and a DBNull comes
                // back as an empty string.
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        values.Add(Convert.ToString(reader.GetValue(0), CultureInfo.InvariantCulture));
                return values.ToArray();
            }
        }

        [Fact]
        public void RegistrationKeepsTheSecretAndARenewedTokenReplacesTheOldOne()
        {
            Identity.RegisterHost();
            Identity.CreateToken();
            string first = Identity.GetToken();
            // The cloud side keeps one file per issued token, named by the token itself under
            // tokens.
            Assert.True(File.Exists(Path.Combine(_env.EnterpriseFolder, "tokens", first + ".json")));

            // Registering again with a secret stored asks the server nothing.
            Identity.RegisterHost();
            // After two RegisterHost calls the hosts folder must still hold exactly one file; a
            // second file would mean the second call registered again.
            Assert.Single(Directory.GetFiles(Path.Combine(_env.EnterpriseFolder, "hosts")));

            Identity.UpdateToken();
            string renewed = Identity.GetToken();
            Assert.NotEqual(first, renewed);
            Assert.True(File.Exists(Path.Combine(_env.EnterpriseFolder, "tokens", renewed + ".json")));
            Assert.True(Identity.IsWorking());
        }

        [Fact]
        public void ARevokedTokenFailsTheSyncWithIdentityUnauthorizedUntilTheTokenIsRenewed()
        {
            Identity.RegisterHost();
            Identity.CreateToken();
            // Removing the token's file on the cloud side makes the server refuse that token while
            // the host still holds it.
            File.Delete(Path.Combine(_env.EnterpriseFolder, "tokens", Identity.GetToken() + ".json"));

            // The same execution info object is used for both the refused call and the retry.
            var info = _360SyncExecutionInfo.StartIncrementalSync();
            Assert.Throws<IdentityUnauthorizedException>(() => SyncService.Sync360Objects(info));

            // The manager's retry: renew the token, then sync again.
            Identity.UpdateToken();
            SyncService.Sync360Objects(info);
            // The retry must get all the way to writing users: the Users table ends with two rows.
            Assert.Equal(new[] { "2" }, Column("SELECT COUNT(*) FROM Users"));
        }

        [Fact]
        public void StoredServerSettingsKeepTheKindOfEachQuotaBalance()
        {
            var service = _env.Kernel.Get<IServerSettingsService>();
            var settings = service.RetrieveServerSettings();
            var quotas = new QuotasSettings
            {
                QuotasType = QuotasType.Printer,
                QuotaBalanceUnitType = QuotaBalanceUnitType.Color,
                CorporativeDefaultBalance = new ColorQuotaBalance(20, 5),
                PrivateDefaultBalance = new ColorQuotaBalance(10, 2)
            };
            // This is set after the initializer, so QuotaWarningSettings must already exist on a
            // new QuotasSettings.
            quotas.QuotaWarningSettings.WarningValue = new ColorQuotaBalance(3, 1);
            settings.QuotasSettings = new[] { quotas };

            service.SaveServerSettings(settings);
            var stored = service.RetrieveServerSettings();

            // The settings are one JSON document; the balances come back as colour balances.
            Assert.True(stored.IsEqual(settings));
            // IsType fails unless the stored warning comes back as a ColorQuotaBalance itself. The
            // MonoPages check then expects the 3 passed first to ColorQuotaBalance(3, 1).
            var warning = Assert.IsType<ColorQuotaBalance>(stored.QuotasSettings.Single().QuotaWarningSettings.WarningValue);
            Assert.Equal(3, warning.MonoPages);
        }
    }
}
