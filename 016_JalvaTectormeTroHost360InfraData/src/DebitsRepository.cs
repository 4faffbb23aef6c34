/*
 * Stores Debit rows, each tied to a Printer, in the ambient Host360Context, which is fetched again
 * on every DBContext access. Add and Delete only change what the context tracks and take effect on
 * its next save, while DeleteBulk and DeleteAll run SQL straight away. Both read methods load each
 * debit's Printer along with it.
 */
using System.Collections.Generic;
using System.Data.Entity;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class DebitsRepository : IDebitsRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        private Host360Context DBContext
        {
            get
            {
                return _ambientDbContextLocator.Get<Host360Context>();
            }
        }

        public DebitsRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
        }

        public long Add(Debit debit)
        {
            // A detached printer is attached as unchanged first; otherwise adding the debit would
            // also mark the printer as a new row to insert.
            if (DBContext.Entry(debit.Printer).State == EntityState.Detached)
            {
                DBContext.Printers.Attach(debit.Printer);
            }

            DBContext.Debits.Add(debit);
            return debit.DebitID;
        }

        public void Delete(Debit debit)
        {
            // Attaching first lets a debit that this context is not tracking be removed; the row
            // is deleted on the next save.
            DBContext.Debits.Attach(debit);
            DBContext.Debits.Remove(debit);
        }

        public Debit Retrieve(long debitID)
        {
            // Returns null when no debit has this ID.
            return DBContext.Debits.Include(d => d.Printer)
                                   .Where(debit => debit.DebitID == debitID)
                                   .FirstOrDefault();
        }

        public IEnumerable<Debit> RetrieveAll()
        {
            return DBContext.Debits
                            .Include(d => d.Printer)
                            .Select(debit => debit);
        }

        public void DeleteBulk(IEnumerable<Debit> debitsToRemove)
        {
            // With no debits nothing runs, so an empty "IN ()" list is never built.
            if (debitsToRemove.Any())
            {
                var stringBuilderDeleteDebits = new StringBuilder();
                stringBuilderDeleteDebits.Append("DELETE FROM Debits WHERE DebitID IN (");

                foreach (var debitToRemove in debitsToRemove)
                {
                    // All IDs go into one IN list with no chunking, e.g. IDs 3 and 9 give "DELETE
                    // FROM Debits WHERE DebitID IN (3,9)".
                    stringBuilderDeleteDebits.Append(debitToRemove.DebitID.ToString() + ",");
                }
                stringBuilderDeleteDebits.Remove(stringBuilderDeleteDebits.Length - 1, 1);
                stringBuilderDeleteDebits.Append(")");

                DBContext.Database.ExecuteSqlCommand(stringBuilderDeleteDebits.ToString());
            }
        }

        public void DeleteAll()
        {
            // Runs against the database at once, outside the context's pending changes.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM Debits");
        }
    }
}
