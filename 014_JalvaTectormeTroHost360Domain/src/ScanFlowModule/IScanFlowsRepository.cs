/*
 * Storage contract for scan flows: reads of all flows, flows by integration destination type,
 * flows applicable to all, flows by flow IDs or by FTP or SharePoint settings IDs, or one flow by
 * ID; plus add, update, range delete and delete all.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowsRepository
    {
        List<ScanFlow> RetrieveAll();
        List<ScanFlow> RetrieveAllByIntegrationDestinationType(IntegrationDestinationType destinationType);
        List<ScanFlow> RetrieveApplicableToAll();
        List<ScanFlow> RetrieveManyByIDs(List<int> scanFlowIDs);
        List<ScanFlow> RetrieveByFtpSettingsIds(List<Int32> scanFlowFtpSettingsIdList);
        List<ScanFlow> RetrieveBySharePointSettingsIds(List<Int32> scanFlowSharePointSettingsIdList);
        ScanFlow RetrieveByID(Int32 scanFlowID);
        void Add(ScanFlow scanFlowToAdd);
        /// <summary>
        /// Steps and XML tags to update are optional and default to null, so callers may update the
        /// flow alone.
        /// </summary>
        void Update(ScanFlow scanFlowToUpdate, List<ScanFlowStepsModule.ScanFlowStep> scanFlowStepsToUpdate = null, List<ScanFlowXMLTag> scanFlowXMLTagsToUpdate = null);
        void DeleteRange(List<ScanFlow> scanFlowsToDelete);
        void DeleteAll();
    }
}
