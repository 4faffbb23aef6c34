/*
 * Repository contract for scan flow SharePoint settings: add, update, delete a List or everything,
 * read all, or fetch one by its integer ID. The settings type lives in the
 * ScanFlowSharePointModule namespace, not this one, which is why the extra using is needed.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointSettingsModule
{
    public interface IScanFlowSharePointSettingsRepository
    {
        void Add(ScanFlowSharePointSettings scanFlowSharePointSettings);
        void Update(ScanFlowSharePointSettings scanFlowSharePointSettings);
        void DeleteRange(List<ScanFlowSharePointSettings> scanFlowSharePointSettingsToDelete);
        void DeleteAll();
        IEnumerable<ScanFlowSharePointSettings> RetrieveAll();
        ScanFlowSharePointSettings Retrieve(int scanFlowSharePointSettingsId);
    }
}
