/*
 * PolicyMessage repository contract adding a parameterless Remove and removal by message id.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPolicyMessage : IRepositorio<PolicyMessage>
    {
        void Remove();
        void RemoveById(int policyMessageId);
    }
}
