using System.Data.Entity;

namespace JalvaTec.tormeTro.Host.Infra.EFManager
{
    public interface IAmbientDbContextLocator
    {
        /// <summary>
        /// The context of type TDbContext of the ambient scope, or null when no scope is open.
        /// </summary>
        TDbContext Get<TDbContext>() where TDbContext : DbContext;
    }
}
