/*
 * Gets scan flows for a domain user, by integration destination type, or all of them, and groups
 * them by group name; it also exposes flow settings, API flow group names and SharePoint settings
 * by ID.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowsService
    {
        List<ScanFlow> GetScanFlows(string domainName, string logonName);
        List<ScanFlow> GetScanFlows(IntegrationDestinationType destinationType);
        List<ScanFlow> GetScanFlows();
        IEnumerable<IGrouping<String,ScanFlow>> GroupScanFlowsByGroupName(List<ScanFlow> scanFlows);
        Host.Domain.ScanFlowModule.ScanFlowSettings GetScanFlowSettings();
        List<String> GetApiScanFlowGroups();
        ScanFlowSharePointSettings GetScanFlowSharePointSettings(int scanFlowSharePointSettingsId);
    }
}
