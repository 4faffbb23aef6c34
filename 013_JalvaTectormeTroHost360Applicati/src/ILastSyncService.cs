using System;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    /// <summary>
    /// Define serviço que possui métodos para manipular as últimas datas de sincronia
    /// do serviço de sincronia de agente (usuários, fontes e impressoras).
    /// </summary>
    public interface ILastSyncService
    {
        /// <summary>
        /// Busca a última data de sincronia referente ao tipo de parâmetro informado.
        /// </summary>
        /// <param name="parameterType">Tipo de parâmetro da sincronia.</param>
        /// <returns>A última data de sincronia.</returns>
        DateTime GetLastSyncDate(ParameterType parameterType);

        /// <summary>
        /// Salva a data da última sincronia referente ao tipo de parâmetro informado.
        /// </summary>
        /// <param name="parameterType">Tipo de parâmetro da sincronia.</param>
        /// <param name="lastSyncDate">A última data de sincronia.</param>
        void SaveLastSyncDate(ParameterType parameterType, DateTime lastSyncDate);
    }
}
