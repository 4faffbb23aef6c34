/*
 * Serves read and finish operations over scan flow batches, flows, groups, users and files as HTTP
 * routes, delegating every call to one ScanFlowsSdkManager built in the constructor from three
 * IoC-resolved services. GET routes return JSON, OData for the batch list, or a file stream as a
 * download. POST routes read a JSON body: a list of batch GUIDs or a finish command. Every route
 * catches exceptions and returns a negotiated error model. Routes that also catch ErrorException
 * keep that exception's own error details; everything else is reported as InternalServerError with
 * the innermost available message.
 */
using System;
using System.Collections.Generic;
using Nancy;
using Nancy.Responses;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using Newtonsoft.Json;
using System.IO;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands.SDK;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils;


namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class ScanFlowSdkModule : NancyModule
    {
        /// <summary>
        /// Shared by all routes of this module instance; it is assigned only in the constructor.
        /// </summary>
        private  ScanFlowsSdkManager _scanFlowSdkManager;

        public ScanFlowSdkModule()
        {
            // Service resolution happens here, outside any route's try block, so a failure to
            // resolve throws from module construction rather than producing an error model.
            _scanFlowSdkManager = new ScanFlowsSdkManager(IoC.GetInstance().Get<IScanFlowBatchesService>(), IoC.GetInstance().Get<IScanFlowsService>(), IoC.GetInstance().Get<IScanFlowFilesService>());

            Get("/tormeTro/Host/DigitalShift/SDK/Batches", _ => 
            {
                try
                {
                    // The batch list goes through AsOData instead of AsJson, so this route's
                    // output format differs from the others.
                    return Response.AsOData(_scanFlowSdkManager.GetScanFlowBatches());
                }
                catch (Exception ex)
                {
                    // Prefers the inner exception's message when there is one: an exception
                    // wrapping a SQL error reports the SQL text rather than the wrapper's text.
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex?.InnerException?.Message ?? ex.Message));
                }                
            });

            Get("/tormeTro/Host/DigitalShift/SDK/ScanFlows", x =>
            {
                try
                {
                    return Response.AsJson(_scanFlowSdkManager.GetIntegrationScanFlows());
                }
                catch (Exception ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex?.InnerException?.Message ?? ex.Message));
                }
            });

            Get("/tormeTro/Host/DigitalShift/SDK/ScanFlowGroups", x =>
            {
                try
                {
                    return Response.AsJson(_scanFlowSdkManager.GetScanFlowGroups());
                }
                catch (ErrorException ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ex));
                }
                catch (Exception ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex?.InnerException?.Message ?? ex.Message));
                }
            });

            Get("/tormeTro/Host/DigitalShift/SDK/ScanFlowUsers", x =>
            {
                try
                {
                    return Response.AsJson(_scanFlowSdkManager.GetScanFlowUsers());
                }
                catch (Exception ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex?.InnerException?.Message ?? ex.Message));
                }
            });

            Get("/tormeTro/Host/DigitalShift/SDK/ScanFlowFile/{ScanFlowFileId}", x =>
            {
                try
                {
                    // The route segment arrives as a string; "42" becomes 42, while a non-numeric
                    // value throws FormatException and ends up as InternalServerError.
                    var id = Convert.ToInt32((string)x.ScanFlowFileId);
                    var file = _scanFlowSdkManager.GetScanFlowFile(id);
                    return Response.AsJson(file);
                } 
                catch (ErrorException ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ex));
                }
                catch (Exception ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex?.InnerException?.Message ?? ex.Message));
                }
            });

            Get("/tormeTro/Host/DigitalShift/SDK/ScanFlowFileStream/{ScanFlowFileId}", x =>
            {
                try
                {                    
                    int id = Convert.ToInt32((string)x.ScanFlowFileId);
                    var file = _scanFlowSdkManager.GetScanFlowFileStreamSdk(id);

                    // The stream is handed over through a factory delegate and read when the
                    // response body is written; the content type is picked from the file name, and
                    // AsAttachment makes clients treat it as a download named FileName.
                    return new StreamResponse(() => file.MemoryStream, MimeTypes.GetMimeType(file.FileName))
                        .AsAttachment(file.FileName);
                }
                catch (ErrorException ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ex));
                }
                catch (Exception ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex?.InnerException?.Message ?? ex.Message));
                }
            });

            Get("/tormeTro/Host/DigitalShift/SDK/ScanFlowBatchXMLContent/{ScanFlowBatchId}", x =>
            {
                try
                {
                    // Guid.Parse throws FormatException on a malformed id, which this route
                    // reports as InternalServerError, not as a bad request.
                    var guid = Guid.Parse((string)x.ScanFlowBatchId);
                    var xmlContent = _scanFlowSdkManager.GetScanFlowXmlContentByScanFlowBatchID(guid);
                    return Response.AsJson(xmlContent);
                }
                catch (ErrorException ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ex));
                }
                catch (Exception ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex?.InnerException?.Message ?? ex.Message));
                }
            });

            Post("/tormeTro/Host/DigitalShift/SDK/FilesByBatches", x =>
            {
                try
                {
                    var request = ByteReaderHelper.ReadFully(Request.Body);
                    // The body must be a JSON array of GUID strings, for example
                    // ["3f2504e0-4f89-11d3-9a0c-0305e82c3301"].
                    var ids = JsonConvert.DeserializeObject<List<Guid>>(request);
                    var scanFlowsBatchesFiles = _scanFlowSdkManager.GetScanFlowFilesByBatches(ids);

                    return Response.AsJson(scanFlowsBatchesFiles);
                }
                catch (Exception ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex?.InnerException?.Message ?? ex.Message));
                }
            });

            Post("/tormeTro/Host/DigitalShift/SDK/FinishScanFlowBatch", x =>
            {
                try
                {
                    var request = ByteReaderHelper.ReadFully(Request.Body);
                    // The whole body is bound to FinishBatchSdkCommand by Newtonsoft.Json, so
                    // fields missing from the JSON keep their default values.
                    var command = JsonConvert.DeserializeObject<FinishBatchSdkCommand>(request);
                    _scanFlowSdkManager.FinishScanFlowBatch(command);
                    // Serializes the string "True", so the client receives the JSON string "True"
                    // rather than a JSON boolean.
                    return Response.AsJson(bool.TrueString);
                }
                catch (ErrorException ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ex));
                }
                catch (Exception ex)
                {
                    return Context.GetNegotiator(NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex?.InnerException?.Message ?? ex.Message));
                }
            });
        }        
    }    
}
