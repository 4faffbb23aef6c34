/*
 * Exposes scan-flow version 3 operations as HTTP POST routes. Each handler reads the request body,
 * or for file upload the multipart parts, and deserializes the JSON into a command or credential
 * object. It then hands that object to a single ScanFlowsManager built in the constructor from
 * three services resolved out of the IoC container. Handlers that return no data answer with the
 * JSON of the string "True". Failures become error models through NancyUtils: an ErrorException
 * keeps its own details, and any other exception is mapped to a fixed error code.
 */
using System;
using System.Linq;
using Nancy;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.HttpModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils;
using Newtonsoft.Json;


namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class ScanFlowV3Module : NancyModule
    {
        /// <summary>
        /// Resolves the three services once and shares the resulting manager with every route
        /// closure registered below, so all five handlers use the same instance for the life of
        /// this module object.
        /// </summary>
        public ScanFlowV3Module()
        {
            var scanFlowManager = new ScanFlowsManager(
                IoC.GetInstance().Get<IScanFlowsService>(),
                IoC.GetInstance().Get<IScanFlowBatchesService>(),
                IoC.GetInstance().Get<IUserDomainRulesService>());

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v3/FinishBatch", x =>
            {
                try
                {
                    // The whole body is read before deserialization; a body that is not valid JSON
                    // for the command throws and lands in the generic catch below.
                    scanFlowManager.CommitScanFlowBatchFiles(JsonConvert.DeserializeObject<FilesCommitedStatusBatchCommand>(ByteReaderHelper.ReadFully(Request.Body)));
                    return Response.AsJson(bool.TrueString);
                }
                catch (ErrorException ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ex));
                }
                catch (Exception ex)
                {
                    // Here and on the File route, an unexpected exception maps to
                    // InternalServerError and prefers the inner exception's message when one
                    // exists. The other three routes report BadRequest with the outer message.
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex.InnerException?.Message ?? ex.Message, 0));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v3/File", x =>
            {
                try
                {
                    // Parts are matched by substring and the first match wins, so a part keyed
                    // "file" or "uploadfile" is taken as the payload. A key containing both "file"
                    // and "body" satisfies both lookups.
                    var httpScanFlowFile = Request.Files.FirstOrDefault(f => f.Key.Contains("file"));
                    var httpScanFlowBody = Request.Files.FirstOrDefault(b => b.Key.Contains("body"));
                    // The JSON part is mandatory; the file part is optional, and without it the
                    // manager receives null.
                    if (httpScanFlowBody == null)
                    {
                        return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ErrorCodes.BadRequest, "Missing body file"));
                    }
                    var scanFlowCommand = JsonConvert.DeserializeObject<ScanFlowFileCommand>(ByteReaderHelper.ReadFully(httpScanFlowBody.Value));
                    if (httpScanFlowFile != null)
                        scanFlowManager.SaveScanFlowFile(scanFlowCommand, NancyHttpFileParser(httpScanFlowFile));
                    else
                        scanFlowManager.SaveScanFlowFile(scanFlowCommand, null);
                    return Response.AsJson(bool.TrueString);
                }
                catch (ErrorException ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ex));
                }
                catch (Exception ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex.InnerException?.Message ?? ex.Message));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v3/GetScanFlows", x =>
            {
                try
                {
                    var accessCredential = JsonConvert.DeserializeObject<AccessUserCredential>(ByteReaderHelper.ReadFully(Request.Body));
                    // Returns the manager's result serialized as JSON instead of the "True" string
                    // used by the command-only routes.
                    return Response.AsJson(scanFlowManager.GetScanFlows(accessCredential));
                }
                catch (ErrorException ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ex));
                }
                catch (Exception ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ErrorCodes.BadRequest, ex.Message));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v3/StartBatch", x =>
            {
                try
                {
                    var scanFlowCommand = JsonConvert.DeserializeObject<StartBatchCommand>(ByteReaderHelper.ReadFully(Request.Body));
                    return Response.AsJson(scanFlowManager.StartScanFlowBatch(scanFlowCommand));
                }
                catch (ErrorException ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ex));
                }
                catch (Exception ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ErrorCodes.BadRequest, ex.Message));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v3/CancelBatch", x =>
            {
                try
                {
                    var scanBatchCommand = JsonConvert.DeserializeObject<ScanFlowBatchCommand>(ByteReaderHelper.ReadFully(Request.Body));
                    scanFlowManager.CancelScanFlowBatch(scanBatchCommand);
                    return Response.AsJson(bool.TrueString);
                }
                catch (ErrorException ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ex));
                }
                catch (Exception ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ErrorCodes.BadRequest, ex.Message));
                }
            });
        }

        /// <summary>
        /// Copies name, content type, key and the stream object into the domain file type; the
        /// stream itself is handed over as the same object and is not read here.
        /// </summary>
        private JalvaTec.tormeTro.Host.Domain.HttpModule.HttpFile NancyHttpFileParser(Nancy.HttpFile nancyHttpFile)
        {
            return new JalvaTec.tormeTro.Host.Domain.HttpModule.HttpFile
            {
                Name = nancyHttpFile.Name,
                ContentType = nancyHttpFile.ContentType,
                Key = nancyHttpFile.Key,
                Value = nancyHttpFile.Value
            };
        }
    }
}
