/*
 * Costs repository contract adding lookups by group, or by group and paper size, plus a
 * parameterless Remove.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioCosts : IRepositorio<Costs>
    {
        List<Costs> RetrieveByGroupId(int groupID);
        Costs RetrieveByGroupIDAndPaperSizeID(int groupId, int paperSizeId);
        void Remove();
    }
}
