using System;
using System.Data.Entity;

namespace JalvaTec.tormeTro.Host.Infra.EFManager
{
    /// <summary>
    /// Looks in the ambient scope first and then in the scopes around it, so a repository still
    /// finds its context while a scope of another database is open inside its own.
    /// </summary>
    public class AmbientDbContextLocator : IAmbientDbContextLocator
    {
        public TDbContext Get<TDbContext>() where TDbContext : DbContext
        {
            var ambientScope = DbContextScope.GetAmbientScope();
            if (ambientScope == null)
                return null;

            for (var scope = ambientScope; scope != null; scope = scope.LiveParentScope)
            {
                var dbContext = scope.DbContexts.Get<TDbContext>();
                if (dbContext != null)
                    return dbContext;
            }

            throw new InvalidOperationException(string.Format("No context factory of the open scopes builds {0}.", typeof(TDbContext).Name));
        }
    }
}
