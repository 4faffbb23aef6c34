/*
 * UnsyncBalancesValues repository contract adding lookup by logon name, domain name and
 * corporative flag, and a parameterless Remove.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioUnsyncBalancesValues : IRepositorio<UnsyncBalancesValues>
    {
        UnsyncBalancesValues RetrieveByLogonName(string logonName, string domainName, bool isCorporative);
        void Remove();
    }
}
