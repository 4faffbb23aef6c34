/*
 * Internal PrintApplicationProperties repository contract, visible only within its assembly,
 * adding listing by print application id and a parameterless Remove.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    internal interface IRepositorioPrintApplicationProperties : IRepositorio<PrintApplicationProperties>
    {
        List<PrintApplicationProperties> RetrieveAllByPrintApplicationID(int printApplicationId);
        void Remove();
    }
}
