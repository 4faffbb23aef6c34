/*
 * Keeps save-toner rules through the ambient Entity Framework context. Add, Update, Delete and
 * DeleteRange only change the tracked state, so they take effect when the context is saved.
 * DeleteAll instead runs a DELETE over the whole table at once.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Linq;
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;


namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
	public class SaveTonerRulesRepository : ISaveTonerRulesRepository
	{
		private readonly IAmbientDbContextLocator _ambientDbContextLocator;
		private Host360Context DBContext
		{
			get
			{
				return _ambientDbContextLocator.Get<Host360Context>();
			}
		}

		public SaveTonerRulesRepository(IAmbientDbContextLocator ambientDbContextLocator)
		{
			_ambientDbContextLocator = ambientDbContextLocator;
		}

		public void Add(SaveTonerRule saveTonerRuleToAdd)
		{
			DBContext.SaveTonerRules.Add(saveTonerRuleToAdd);
		}

		public void Update(SaveTonerRule saveTonerRuleToUpdate)
		{
			// Marks the whole entity as modified, so every mapped column is written on save; a
			// detached rule is attached by this step.
			DBContext.Entry(saveTonerRuleToUpdate).State = EntityState.Modified;
		}

		public void DeleteAll()
		{
			// Executes immediately and leaves any rules already loaded into the context as they
			// are.
			DBContext.Database.ExecuteSqlCommand("DELETE FROM SaveTonerRules");
		}

		public void Delete(SaveTonerRule saveTonerRuleToDelete)
		{
			// A detached rule is attached first because Remove works only on entities that the
			// context tracks.
			if (DBContext.Entry(saveTonerRuleToDelete).State == EntityState.Detached)
			{
				DBContext.SaveTonerRules.Attach(saveTonerRuleToDelete);
			}
			DBContext.SaveTonerRules.Remove(saveTonerRuleToDelete);
		}


		public void DeleteRange(List<SaveTonerRule> saveTonerRulesToDelete)
		{
			saveTonerRulesToDelete.ForEach(str => Delete(str));
		}

		public List<SaveTonerRule> RetrieveAll()
		{
			return DBContext.SaveTonerRules.ToList();
		}



	}
	
}
