/*
 * Reads the IN_SqlOperationBatchSize parameter through the given repository and parses it as the
 * batch size used by the batched delete and retrieve loops.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices
{
    public class DatabaseQuerySettingsRepositoryService
    {
        public static int GetIn_SqlOperationBatchSize(Domain.ParametersModule.IParametersRepository parametersRepository)
        {
            var inSqlOperationBatchSizeAsString =
                parametersRepository.Retrieve(Domain.ParametersModule.ParameterType.IN_SqlOperationBatchSize).ParameterValue;

            return int.Parse(inSqlOperationBatchSizeAsString);
        }
    }
}
