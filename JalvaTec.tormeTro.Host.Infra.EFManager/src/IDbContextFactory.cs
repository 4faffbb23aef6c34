using System.Data.Entity;

namespace JalvaTec.tormeTro.Host.Infra.EFManager
{
    /// <summary>
    /// Builds the contexts of a scope. A factory that does not build the requested type returns
    /// null, and the locator then asks the scopes around it.
    /// </summary>
    public interface IDbContextFactory
    {
        TDbContext CreateDbContext<TDbContext>() where TDbContext : DbContext;
    }
}
