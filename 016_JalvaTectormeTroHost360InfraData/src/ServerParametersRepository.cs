/*
 * Stores and reads server parameter rows through whatever Host360Context the ambient locator
 * returns at each call, so the repository keeps no context of its own. Add and Update only mark
 * entities in the change tracker, and nothing is written until that context is saved. DeleteAll
 * sends its SQL at once. AddBulk picks its insert path by connection type: a DataTable handed to
 * the SQL CE helper, or the EF batch insert for any other provider.
 */
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
public class ServerParametersRepository : Domain.ServerParametersModule.IServerParametersRepository
{
    readonly IAmbientDbContextLocator _ambientDbContextLocator;

    /// <summary>
    /// The context is looked up on every access rather than cached, so each call uses the context
    /// that belongs to the ambient scope at that moment.
    /// </summary>
    Common.Host360Context DBContext
    {
        get
        {
            return _ambientDbContextLocator.Get<Common.Host360Context>();
        }
    }

    public ServerParametersRepository(IAmbientDbContextLocator ambientDbContextLocator)
    {
        _ambientDbContextLocator = ambientDbContextLocator;
    }

    public void DeleteAll()
    {
        DBContext.Database.ExecuteSqlCommand("DELETE FROM ServerParameters");
    }

    public void Add(Domain.ServerParametersModule.ServerParameter serverParameterToAdd)
    {
        DBContext.ServerParameters.Add(serverParameterToAdd);
    }

    public void Update(Domain.ServerParametersModule.ServerParameter serverParameterToUpdate)
    {
        // This attaches the entity if it is not tracked and flags every property as changed, so a
        // save writes all columns, not just the edited ones.
        DBContext.Entry(serverParameterToUpdate).State = System.Data.Entity.EntityState.Modified;
    }

    public IEnumerable<Domain.ServerParametersModule.ServerParameter> RetrieveAll()
    {
        return DBContext.ServerParameters;
    }

    public Domain.ServerParametersModule.ServerParameter RetrieveByName(string parameterName)
    {
        return DBContext.ServerParameters.Where(p => p.Name.Equals(parameterName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
    }

    public void AddBulk(IEnumerable<Domain.ServerParametersModule.ServerParameter> serverParametersToAdd)
    {
        // Empty input does nothing. The sequence is enumerated here and again by whichever insert
        // path runs.
        if (serverParametersToAdd.Any())
        {
            if (DBContext.Database.Connection is SqlCeConnection)
            {
                AddBulkSqlCe(serverParametersToAdd);
            }
            else
            {
                ndd.EntityFramework.Extensions.EFBatchOperation.For(DBContext, DBContext.ServerParameters).InsertAll(serverParametersToAdd);
            }
        }
    }

    void AddBulkSqlCe(IEnumerable<Domain.ServerParametersModule.ServerParameter> serverParametersToAdd)
    {
        // Each row copies ServerParameterID, Name and Value from one entity, so the ids come from
        // the caller's objects.
        var dataTable = new System.Data.DataTable();
        dataTable.Columns.Add(new System.Data.DataColumn("ServerParameterID", typeof(int)));
        dataTable.Columns.Add(new System.Data.DataColumn("Name", typeof(string)));
        dataTable.Columns.Add(new System.Data.DataColumn("Value", typeof(string)));

        foreach (var pSP in serverParametersToAdd)
        {
            var dr = dataTable.NewRow();
            dr["ServerParameterID"] = pSP.ServerParameterID;
            dr["Name"] = pSP.Name;
            dr["Value"] = pSP.Value;
            dataTable.Rows.Add(dr);
        }

        Common.SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dataTable, "ServerParameters");
    }
}
}
