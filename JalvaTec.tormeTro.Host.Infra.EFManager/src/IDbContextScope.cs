using System;

namespace JalvaTec.tormeTro.Host.Infra.EFManager
{
    /// <summary>
    /// The unit of work of the repositories: while it is alive, the repositories reach its
    /// contexts through IAmbientDbContextLocator. Nothing is written until SaveChanges; Dispose
    /// drops what was not saved.
    /// </summary>
    public interface IDbContextScope : IDisposable
    {
        int SaveChanges();
    }
}
