/*
 * Reads and writes named configuration parameters in the ambient Host360Context, falling back to
 * factory defaults for names that have no stored row.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
  using Infra.Data.EF.Common;
  using tormeTro.Host.Infra.EFManager;
  using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
  using JalvaTec.tormeTro.Host._360.Infra.Data.EF;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;

  public class ParametersRepository : IParametersRepository
  {
    private readonly IAmbientDbContextLocator _ambientDbContextLocator;

    private Host360Context DBContext
    {
      get
      {
        return _ambientDbContextLocator.Get<Host360Context>();
      }
    }

    public ParametersRepository(
      IAmbientDbContextLocator ambientDbContextLocator)
    {
      _ambientDbContextLocator = ambientDbContextLocator;
    }

    public Parameter Retrieve(ParameterType parameterType)
    {
      Parameter parameter = ParameterFactory.GetParameter(parameterType);
      // A stored row with the factory parameter's name wins. Otherwise the factory default is
      // returned without being written to the database.
      return DBContext.Parameters.Where(p => p.ParameterName == parameter.ParameterName).FirstOrDefault() ?? parameter;
    }

    public void Save(Parameter parameter)
    {
      // Save upserts by name but does not call SaveChanges, so the added entity or the Modified
      // state is only tracked on the context until that context is saved.
      Parameter parameterToUpdate = DBContext.Parameters.Where(p => p.ParameterName == parameter.ParameterName).FirstOrDefault();

      if(parameterToUpdate == null)
      {
        DBContext.Parameters.Add(parameter);
        return;
      }

      parameterToUpdate.ParameterValue = parameter.ParameterValue;
      DBContext.Entry(parameterToUpdate).State = System.Data.Entity.EntityState.Modified;            
    }

    public void DeleteAll()
    {
      // The listed names survive, including IN_SqlOperationBatchSize, which chunked deletes read.
      // Every other parameter row is removed.
      StringBuilder query = new StringBuilder("DELETE FROM Parameters WHERE ParameterName NOT IN(");
      query.Append("'DataBaseVersion',");
      query.Append("'SyncIntervalMinutes',");
      query.Append("'SendDebitsChunkSize',");
      query.Append("'UsersSyncPageSize',");
      query.Append("'UserGroupsSyncPageSize',");
      query.Append("'PrintersSyncPageSize',");
      query.Append("'PolicyMembersSyncPageSize',");
      query.Append("'AccountsSyncPageSize',");
      query.Append("'UserSelectableAccountsSyncPageSize',");
      query.Append("'IN_SqlOperationBatchSize'");
      query.Append(")");

      DBContext.Database.ExecuteSqlCommand(query.ToString());
    }

    public List<Parameter> RetrieveAll()
    {
      // Loads all rows immediately, unlike the deferred reads returned by the other repositories.
      return DBContext.Parameters.ToList();
    }
  }
}
