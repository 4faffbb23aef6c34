/*
 * Uploads a file to a path in a SharePoint site's document library using a flow's SharePoint
 * settings; overwrite defaults to true.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using System;
using System.IO;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowSharePointManager
    {
        void Upload(FileInfo fileInfo, ScanFlowSharePointSettings scanFlowSharePointSettings, String siteFullAddress, String docLibrary, String destinationPath, bool overwrite = true);
    }
}
