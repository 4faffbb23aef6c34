/*
 * Repository contract for scan flow FTP settings: read all, add or update one, and delete either a
 * given List or everything.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule
{
    public interface IScanFlowFtpSettingsRepository
    {
        IEnumerable<ScanFlowFtpSettings> RetrieveAll();
        void Add(ScanFlowFtpSettings scanFlowFtpSettingsToAdd);
        void Update(ScanFlowFtpSettings scanFlowFtpSettingsToUpdate);
        void DeleteRange(List<ScanFlowFtpSettings> scanFlowFtpSettingsToDelete);
        void DeleteAll();
    }
}
