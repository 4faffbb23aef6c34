/*
 * Hands out scopes, which by default ask to join the ambient scope.
 */
namespace JalvaTec.tormeTro.Host.Infra.EFManager
{
    public interface IDbContextScopeFactory
    {
        IDbContextScope Create(DbContextScopeOption joiningOption = DbContextScopeOption.JoinExisting);
    }
}
