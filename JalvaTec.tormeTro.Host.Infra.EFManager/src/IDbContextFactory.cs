using System.Data.Entity;

namespace JalvaTec.tormeTro.Host.Infra.EFManager
{
    /// <summary>
    /// Builds the contexts of a scope. A factory that does not build the requested type returns
    /// null, and the scope then asks the other factories joined to it.
    /// </summary>
    public interface IDbContextFactory
    {
        TDbContext CreateDbContext<TDbContext>() where TDbContext : DbContext;
    }
}
