using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// The database check every session lookup of the policy service (060) starts with.
    /// </summary>
    [Collection(InstalledHost.Collection)]
    public class SessionTests
    {
        public SessionTests(InstalledHost host)
        {
        }

        [Fact]
        public void TheDatabaseCheckLeavesNoOpenScopeThatLaterUnitsOfWorkWouldJoin()
        {
            var factory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
            Assert.True(new DatabaseTestService().IsWorking().IsSuccess);

            // Meanwhile the DB manager raises the version; the next unit of work reads the file,
            // not what a context left open by the check had loaded.
            InstalledHost.Execute(DatabaseSettings.Host360ConnectionString, "UPDATE Parameters SET ParameterValue = '99' WHERE ParameterName = 'DataBaseVersion'");
            try
            {
                using (var unitOfWork = factory.Create())
                    Assert.Equal("99", unitOfWork.Parameters.Retrieve(ParameterType.DataBaseVersion).ParameterValue);
            }
            finally
            {
                InstalledHost.Execute(DatabaseSettings.Host360ConnectionString, "UPDATE Parameters SET ParameterValue = '8' WHERE ParameterName = 'DataBaseVersion'");
            }
        }
    }
}
