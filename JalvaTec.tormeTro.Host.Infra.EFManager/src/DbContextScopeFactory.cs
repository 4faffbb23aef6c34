namespace JalvaTec.tormeTro.Host.Infra.EFManager
{
    /// <summary>
    /// Opens scopes whose contexts are built by the factory given here.
    /// </summary>
    public class DbContextScopeFactory : IDbContextScopeFactory
    {
        private readonly IDbContextFactory _dbContextFactory;

        public DbContextScopeFactory(IDbContextFactory dbContextFactory = null)
        {
            _dbContextFactory = dbContextFactory;
        }

        public IDbContextScope Create(DbContextScopeOption joiningOption = DbContextScopeOption.JoinExisting)
        {
            return new DbContextScope(joiningOption, _dbContextFactory);
        }
    }
}
