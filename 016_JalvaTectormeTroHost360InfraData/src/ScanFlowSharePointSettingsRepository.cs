/*
 * Stores scan flow SharePoint settings through the ambient Entity Framework context, resolved on
 * each access. Add, Update and DeleteRange only set change-tracking states, so nothing reaches the
 * database until that context saves, while DeleteAll runs raw SQL at once.
 */
using System.Linq;

using System.Collections.Generic;
using System.Data.Entity;

using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointSettingsModule;

using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class ScanFlowSharePointSettingsRepository : IScanFlowSharePointSettingsRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        private Host360Context DBContext
        {
            get
            {
                return _ambientDbContextLocator.Get<Host360Context>();
            }
        }

        public ScanFlowSharePointSettingsRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
        }

        public void DeleteAll()
        {
            // Bypasses the change tracker, so Add or Remove calls already pending in the context
            // are still applied when it saves.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM ScanFlowSharePointSettings");
        }

        /// <summary>
        /// Returns the DbSet itself as a deferred query; each enumeration reads the table again.
        /// </summary>
        public IEnumerable<ScanFlowSharePointSettings> RetrieveAll()
        {
            return DBContext.ScanFlowSharePointSettings;
        }
        public void Add(ScanFlowSharePointSettings scanFlowSharePointSettings)
        {
            DBContext.ScanFlowSharePointSettings.Add(scanFlowSharePointSettings);
        }
        public void Update(ScanFlowSharePointSettings scanFlowSharePointSettings)
        {
            // Marks the whole entity modified, attaching it if detached, so every mapped property
            // is written on save.
            DBContext.Entry(scanFlowSharePointSettings).State = EntityState.Modified;
        }
        public void DeleteRange(List<ScanFlowSharePointSettings> scanFlowSharePointSettingsToDelete)
        {
            foreach (var scanFlowSharePointSettingsToBeDeleted in scanFlowSharePointSettingsToDelete)
            {
                // Remove requires a tracked entity, so detached instances, such as ones loaded by
                // another context, are attached first.
                if (DBContext.Entry(scanFlowSharePointSettingsToBeDeleted).State == EntityState.Detached)
                {
                    DBContext.ScanFlowSharePointSettings.Attach(scanFlowSharePointSettingsToBeDeleted);
                }

                DBContext.ScanFlowSharePointSettings.Remove(scanFlowSharePointSettingsToBeDeleted);
            }
        }
        public ScanFlowSharePointSettings Retrieve(int scanFlowSharePointSettingsId)
        {
            // Returns null when no settings row has the given ID.
            return DBContext.ScanFlowSharePointSettings.FirstOrDefault(s => s.ScanFlowSharePointSettingsID == scanFlowSharePointSettingsId);
        }

    }
}
