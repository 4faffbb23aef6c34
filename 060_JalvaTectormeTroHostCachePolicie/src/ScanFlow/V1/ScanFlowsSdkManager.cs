/*
 * Turns scan-flow domain objects from three injected services into SDK models. Each public method
 * makes one or two service calls and passes the results to a private Parse method, which copies
 * selected fields into a new SDK model. Nested objects, such as the flow inside a batch, are
 * mapped by calling the matching parse method. The manager holds no state beyond the three
 * services set in the constructor, so its methods can be called in any order. Batch, user and file
 * lookups go through the batch service, flow and group lookups through the flow service, and XML
 * content through the file service.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands.SDK;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using DomainScanFlow = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlow;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1
{
    public class ScanFlowsSdkManager
    {
        private readonly IScanFlowBatchesService _scanFlowBatchesService;
        private readonly IScanFlowsService _scanFlowsService;
        private readonly IScanFlowFilesService _scanFlowFilesService;
        #region Constructor
        public ScanFlowsSdkManager(IScanFlowBatchesService scanFlowBatchesService,
                                   IScanFlowsService scanFlowsService,
                                   IScanFlowFilesService scanFlowFilesService)
        {
            this._scanFlowBatchesService = scanFlowBatchesService;
            this._scanFlowsService = scanFlowsService;
            this._scanFlowFilesService = scanFlowFilesService;
        }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Maps each batch from the service into a list and exposes that list as an IQueryable.
        /// Filters the caller adds therefore run over the in-memory list and never reach the
        /// service.
        /// </summary>
        public IQueryable<ScanFlowBatchSdkModel> GetScanFlowBatches()
        {
            var batchesSDK = new List<ScanFlowBatchSdkModel>();
            var batchesAPI = _scanFlowBatchesService.GetApiScanFlowBatches();

            foreach (var batch in batchesAPI)
            {
                batchesSDK.Add(ParseScanFlowBatch(batch));
            }
            return batchesSDK.AsQueryable<ScanFlowBatchSdkModel>();
        }

        /// <summary>
        /// Produces one entry per GUID, in input order. A GUID listed twice yields two entries and
        /// two service calls. A batch with no files still gets an entry with an empty ScanFlowFiles
        /// list, and a null argument throws when the loop starts.
        /// </summary>
        public List<ScanFlowBatchFileSdkModel> GetScanFlowFilesByBatches(List<Guid> batchGuids)
        {
            var batchFilesSDK = new List<ScanFlowBatchFileSdkModel>();

            foreach (var batchGuid in batchGuids)
            {
                // This is one service round trip per batch, so the cost grows with the number of
                // GUIDs.
                var batchFilesAPI = _scanFlowBatchesService.GetScanFlowFilesByBatch(batchGuid);
                var batchFileSDK = new ScanFlowBatchFileSdkModel
                {
                    ScanFlowBatchId = batchGuid,
                    ScanFlowFiles = new List<ScanFlowFileSdkModel>()
                };

                foreach (var batchFile in batchFilesAPI)
                {
                    batchFileSDK.ScanFlowFiles.Add(ParseScanFlowFile(batchFile));
                }

                batchFilesSDK.Add(batchFileSDK);
            }

            return batchFilesSDK;
        }

        public List<ScanFlowSdkModel> GetIntegrationScanFlows()
        {
            List<ScanFlowSdkModel> scanFlowSdkModels = new List<ScanFlowSdkModel>();
            // Asks the service for the flows that integrate through the API (the SDK's flows) and
            // maps each one as returned.
            _scanFlowsService.GetScanFlows(IntegrationDestinationType.Api)
                             .ForEach((DomainScanFlow scanFlowFromDb) =>
                             {
                                 ScanFlowSdkModel scanFlowSdkModel = ParseScanFlow(scanFlowFromDb);
                                 scanFlowSdkModels.Add(scanFlowSdkModel);
                             });

            return scanFlowSdkModels;
        }

        public List<string> GetScanFlowGroups()
        {
            return _scanFlowsService.GetApiScanFlowGroups();
        }

        /// <summary>
        /// Builds the user list from the same batch query as GetScanFlowBatches, keeping only each
        /// batch's domain and logon pair.
        /// </summary>
        public List<ScanFlowUserSdkModel> GetScanFlowUsers()
        {
            var scanFlowBatches = _scanFlowBatchesService.GetApiScanFlowBatches();
            return ParseScanFlowBatches(scanFlowBatches);
        }

        public void FinishScanFlowBatch(FinishBatchSdkCommand finishBatchSdkCommand)
        {
            // Only the batch id is taken from the command; any other members it has are ignored
            // here.
            this._scanFlowBatchesService.FinishScanFlowBatch(finishBatchSdkCommand.ScanFlowBatchId);
        }

        public ScanFlowFileSdkModel GetScanFlowFile(int scanFlowFileID)
        {
            var scanFlowFileFromDb = this._scanFlowBatchesService.GetScanFlowFile(scanFlowFileID);
            return ParseScanFlowFile(scanFlowFileFromDb);
        }

        /// <summary>
        /// The file record is fetched first because the stream call takes the record rather than
        /// the id. The MemoryStream reference is placed unchanged in the model, so the caller
        /// receives that same instance.
        /// </summary>
        public ScanFlowFileStreamSdkModel GetScanFlowFileStreamSdk(int scanFlowFileID)
        {
            var scanFlowFileFromDb = this._scanFlowBatchesService.GetScanFlowFile(scanFlowFileID);
            MemoryStream scanFlowFileStream = this._scanFlowBatchesService.GetScanFlowFileStream(scanFlowFileFromDb);

            return ParseScanFlowFileStreamSdkModel(scanFlowFileFromDb, scanFlowFileStream);
        }

        public ScanFlowXmlContentSdkModel GetScanFlowXmlContentByScanFlowBatchID(Guid scanFlowBatchID)
        {
            ScanFlowXmlContent scanFlowXmlContent = this._scanFlowFilesService.GetXmlContentByBatchID(scanFlowBatchID);
            return ParseScanFlowXMLContent(scanFlowXmlContent);
        }
        #endregion Public Methods

        #region Private Methods
        private ScanFlowBatchSdkModel ParseScanFlowBatch(ScanFlowBatch scanFlowBatch)
        {
            return new ScanFlowBatchSdkModel
            {
                DomainName = scanFlowBatch.DomainName,
                UserLogon = scanFlowBatch.UserLogon,
                ScanFlowBatchID = scanFlowBatch.ScanFlowBatchID,
                ScanFlow = ParseScanFlow(scanFlowBatch.ScanFlow),
            };
        }

        private ScanFlowSdkModel ParseScanFlow(JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlow scanFlow)
        {
            return new ScanFlowSdkModel
            {
                ScanFlowID = scanFlow.ScanFlowID,
                Name = scanFlow.Name,
                ScanFlowGroupName = scanFlow.ScanFlowGroupName
            };
        }

        private ScanFlowFileSdkModel ParseScanFlowFile(ScanFlowFile scanFlowFile)
        {
            return new ScanFlowFileSdkModel
            {
                ScanFlowFileID = scanFlowFile.ScanFlowFileID,
                FileName = scanFlowFile.DestinationFileName,
                Type = (ScanFlowSdkFileType)scanFlowFile.Type.GetHashCode()
            };
        }

        private List<ScanFlowUserSdkModel> ParseScanFlowBatches(IEnumerable<ScanFlowBatch> scanFlowBatches)
        {
            List<ScanFlowUserSdkModel> batchesSDK = new List<ScanFlowUserSdkModel>();
            foreach (var batchAPI in scanFlowBatches)
            {
                var scanFlowUserSdkModel = new ScanFlowUserSdkModel
                {
                    DomainName = batchAPI.DomainName,
                    LogonName = batchAPI.UserLogon
                };
                // Duplicate detection relies on ScanFlowUserSdkModel's Equals, so whether two
                // batches from one user collapse into a single entry depends on that type's
                // equality. Contains is a linear scan, making the loop quadratic in the number of
                // batches.
                if (!batchesSDK.Contains(scanFlowUserSdkModel))
                {
                    batchesSDK.Add(scanFlowUserSdkModel);
                }
            }
            return batchesSDK;
        }

        /// <summary>
        /// Static because it uses no instance state. It only pairs the record's id and destination
        /// name with the stream it is given.
        /// </summary>
        private static ScanFlowFileStreamSdkModel ParseScanFlowFileStreamSdkModel(ScanFlowFile scanFlowFileFromDB, MemoryStream scanFlowFileStream)
        {
            return new ScanFlowFileStreamSdkModel
            {
                ScanFlowFileID = scanFlowFileFromDB.ScanFlowFileID,
                FileName = scanFlowFileFromDB.DestinationFileName,
                MemoryStream = scanFlowFileStream
            };
        }

        private ScanFlowXmlContentSdkModel ParseScanFlowXMLContent(ScanFlowXmlContent scanFlowXMLContent)
        {
            var scanFlowXmlContentSdkModel = new ScanFlowXmlContentSdkModel();
            scanFlowXmlContentSdkModel.XmlContent = scanFlowXMLContent.XmlContent;

            // Tags are added to the XmlTags collection the new model already holds, so the model's
            // constructor must create it. Each key and value pair is copied into a fresh tag model
            // in source order, and duplicate keys are kept.
            foreach (var xmlTag in scanFlowXMLContent.XmlTags)
            {
                scanFlowXmlContentSdkModel.XmlTags.Add(new ScanFlowXmlTagSdkModel()
                {
                    Key = xmlTag.Key,
                    Value = xmlTag.Value
                });
            }

            return scanFlowXmlContentSdkModel;
        }
        #endregion Private Methods
    }
}
