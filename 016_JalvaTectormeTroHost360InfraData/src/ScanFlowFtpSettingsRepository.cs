/*
 * Stores, lists and removes scan flow FTP settings through the ambient Entity Framework context.
 * Add, Update and DeleteRange only stage changes, which persist when the caller saves that
 * context, while DeleteAll issues SQL directly and takes effect at once.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System.Collections.Generic;
using System.Data.Entity;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class ScanFlowFtpSettingsRepository : IScanFlowFtpSettingsRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        private Host360Context DBContext
        {
            get { return _ambientDbContextLocator.Get<Host360Context>(); }
        }

        public ScanFlowFtpSettingsRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
        }

        public void Add(ScanFlowFtpSettings scanFlowFtpSettingsToAdd)
        {
            DBContext.ScanFlowFtpSettings.Add(scanFlowFtpSettingsToAdd);
        }

        public void Update(ScanFlowFtpSettings scanFlowFtpSettingsToUpdate)
        {
            DBContext.Entry(scanFlowFtpSettingsToUpdate).State = EntityState.Modified;
        }

        public IEnumerable<ScanFlowFtpSettings> RetrieveAll()
        {
            // Returns the set itself, so the query runs again each time the result is enumerated.
            return DBContext.ScanFlowFtpSettings;
        }

        public void DeleteAll()
        {
            DBContext.Database.ExecuteSqlCommand("DELETE FROM ScanFlowFtpSettings");
        }

        public void DeleteRange(List<ScanFlowFtpSettings> scanFlowFtpSettingsToDelete)
        {
            foreach (ScanFlowFtpSettings ftpSetting in scanFlowFtpSettingsToDelete)
            {
                // Remove accepts only tracked entities, so settings that the context is not
                // tracking are attached first, while already tracked ones are removed as they are.
                if (DBContext.Entry(ftpSetting).State == EntityState.Detached)
                {
                    DBContext.ScanFlowFtpSettings.Attach(ftpSetting);
                }
                DBContext.ScanFlowFtpSettings.Remove(ftpSetting);
            }
        }
    }
}
