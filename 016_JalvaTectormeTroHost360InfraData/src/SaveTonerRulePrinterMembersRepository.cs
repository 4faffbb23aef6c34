/*
 * Stores and reads the links between save-toner rules and printers through the Entity Framework
 * context that the ambient locator supplies. Inserts go through a SQL Server Compact bulk helper
 * when the connection is a SqlCeConnection, and through EFBatchOperation otherwise. Deletes run
 * raw DELETE ... IN statements and keyed reads run Contains queries, both split into batches whose
 * size comes from the parameters repository. Reads eager-load each member's Rule and Printer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Linq;
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices;


namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{

	public class SaveTonerRulePrinterMembersRepository : ISaveTonerRulePrinterMembersRepository
	{
		private readonly IAmbientDbContextLocator _ambientDbContextLocator;
		/// <summary>
		/// Looked up from the ambient locator on every access, so the repository holds no context
		/// of its own and works on whatever context is current in the caller's scope.
		/// </summary>
		private Host360Context DBContext
		{
			get
			{
				return _ambientDbContextLocator.Get<Host360Context>();
			}
		}

		private readonly IParametersRepository _parametersRepository;

		public SaveTonerRulePrinterMembersRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
		{
			_ambientDbContextLocator = ambientDbContextLocator;
			_parametersRepository = parametersRepository;
		}

		public void AddBulk(List<SaveTonerRulePrinterMember > saveTonerRuleMembersToAdd)
		{
			// An empty list returns at once, so no provider check or insert takes place.
			if (saveTonerRuleMembersToAdd.Any())
			{
				var connection = DBContext.Database.Connection;
				if (connection is SqlCeConnection)
				{
					AddBulkSqlCe(saveTonerRuleMembersToAdd);
				}
				else
				{
					EFBatchOperation.For(DBContext, DBContext.SaveTonerRulePrinterMembers).InsertAll(saveTonerRuleMembersToAdd);
				}
			}
		}

		public void DeleteBulk(List<SaveTonerRulePrinterMember> saveTonerRuleMembersToDelete)
		{
			if (saveTonerRuleMembersToDelete.Any())
			{
				// Ids are deleted in chunks so each IN list holds at most batchesize values; with
				// 250 members and a size of 100, the loop sends three statements with 100, 100 and
				// 50 ids.
				var batchesize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(this._parametersRepository);


				int processedCount = 0;
				do
				{
					var batch = saveTonerRuleMembersToDelete.Skip(processedCount).Take(batchesize).ToList();
					var sql = new System.Text.StringBuilder();
					sql.Append("DELETE FROM SaveTonerRulePrinterMembers WHERE SaveTonerRuleMemberID IN (");
					sql.Append(string.Join(",", batch.Select(m => m.SaveTonerRuleMemberID)));
					sql.Append(")");
					// Runs against the database right away, without waiting for SaveChanges.
					DBContext.Database.ExecuteSqlCommand(sql.ToString());

					processedCount += batch.Count;
				} while (processedCount < saveTonerRuleMembersToDelete.Count());
			}
		}

		public List<SaveTonerRulePrinterMember> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve)
		{
			var batchesize = DatabaseQuerySettingsRepositoryService.GetIn_SqlOperationBatchSize(this._parametersRepository);

			var retVal = new List<SaveTonerRulePrinterMember>();

			int processedCount = 0;
			// The body runs once even for an empty key list: that pass finds nothing, and the loop
			// ends because 0 is not below 0.
			do
			{
				var batchToRetrieve = primaryKeyDCsToRetrieve.Skip(processedCount).Take(batchesize).ToList();
				var retrieved = new List<SaveTonerRulePrinterMember>();
				retrieved.AddRange(
				  DBContext.SaveTonerRulePrinterMembers.Include(m => m.Rule).Include(m => m.Printer)
				  .Where(m =>
							 batchToRetrieve.Contains(m.PrimaryKeyDC)
					  )
					);

				processedCount += batchToRetrieve.Count;
				retVal.AddRange(retrieved);
			} while (processedCount < primaryKeyDCsToRetrieve.Count);

			return retVal;
		}

		public List<SaveTonerRulePrinterMember> RetrieveAll()
		{
			return DBContext.SaveTonerRulePrinterMembers.Include(m => m.Rule).Include(m => m.Printer)
				.ToList();
		}

		public SaveTonerRulePrinterMember RetrieveByPrinterId(int printerID)
		{
			// Returns the first member linked to the printer, or null when there is none.
			return DBContext.SaveTonerRulePrinterMembers.Include(m => m.Rule).Include(m => m.Printer)
				.Where(m => m.PrinterID == printerID)
				.FirstOrDefault();
		}

		/// <summary>
		/// Copies PrimaryKeyDC, RuleID and PrinterID from each member into a DataTable, then hands
		/// it with the context's connection string to the SQL Server Compact bulk helper for the
		/// SaveTonerRulePrinterMembers table.
		/// </summary>
		private void AddBulkSqlCe(List<SaveTonerRulePrinterMember> membersToAdd)
		{
			var dataToInsert = new DataTable();
			dataToInsert.Columns.Add(new DataColumn("PrimaryKeyDC", typeof(int)));
			dataToInsert.Columns.Add(new DataColumn("RuleID", typeof(int)));
			dataToInsert.Columns.Add(new DataColumn("PrinterID", typeof(int)));

			foreach (var member in membersToAdd)
			{
				var newRow = dataToInsert.NewRow();

				newRow["PrimaryKeyDC"] = member.PrimaryKeyDC;
				newRow["RuleID"] = member.RuleID;
				newRow["PrinterID"] = member.PrinterID;

				dataToInsert.Rows.Add(newRow);
			}

			SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, dataToInsert, "SaveTonerRulePrinterMembers");
		}


	}
	
}
