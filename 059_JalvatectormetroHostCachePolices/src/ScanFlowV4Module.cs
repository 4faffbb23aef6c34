/*
 * Serves the v4 scan-flow HTTP API with the same five POST routes and handling as the v2 module;
 * only the path segment and the imported namespaces differ, and the V4 set adds
 * ScanFlow.V4.Models. A single ScanFlowsManager, built in the constructor, is captured by every
 * handler. The batch routes deserialize a JSON request body into a command. The File route takes a
 * multipart form whose "body" part holds the command and whose "file" part, if present, holds the
 * upload. Domain errors keep their own error model, while other exceptions map to
 * InternalServerError or BadRequest depending on the route.
 */
using Nancy;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Commands;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V4.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.HttpModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.Linq;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class ScanFlowV4Module : NancyModule
    {
        public ScanFlowV4Module()
        {
            // One manager per module instance, assembled from three IoC-resolved services and
            // shared by all the route lambdas below.
            var scanFlowManager =
                new ScanFlowsManager(IoC.GetInstance().Get<JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.IScanFlowsService>(),
                    IoC.GetInstance().Get<JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.IScanFlowBatchesService>(),
                    IoC.GetInstance().Get<JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule.IUserDomainRulesService>());

            // Sends a FilesCommitedStatusBatchCommand to CommitScanFlowBatchFiles and answers
            // success with the JSON string "True".
            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v4/FinishBatch", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var arg = JsonConvert.DeserializeObject<FilesCommitedStatusBatchCommand>(jsonData);
                    scanFlowManager.CommitScanFlowBatchFiles(arg);
                    return Response.AsJson(bool.TrueString);
                }
                catch (ErrorException e)
                {
                    // Catching ErrorException first keeps its specific error model; reversing the
                    // two catch blocks would route it through the generic handler.
                    return NancyUtils.GetNegotiator(Context, NancyUtils
                        .BuildErrorModel(e));
                }
                catch (Exception ex)
                {
                    // Prefers the inner exception's message: if the thrown exception wraps one
                    // saying "timeout", the response says "timeout" under InternalServerError.
                    return NancyUtils.GetNegotiator(Context, NancyUtils
                        .BuildErrorModel(ErrorCodes.InternalServerError, ex.InnerException?.Message ?? ex.Message));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v4/File", x =>
            {
                try
                {
                    // Each lookup takes the first part whose key contains the text, comparing
                    // case-sensitively, so a part keyed "File" is not found.
                    var file = Request.Files.FirstOrDefault(f => f.Key.Contains("file"));
                    var serializedArg = Request.Files.FirstOrDefault(b => b.Key.Contains("body"));

                    // A missing command part is a client error, answered with BadRequest before
                    // anything is saved.
                    if (serializedArg == null)
                    {
                        return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ErrorCodes.BadRequest, "Missing body file"));
                    }
                    // The command is parsed from the "body" part's content stream rather than from
                    // the raw request body.
                    var arg = JsonConvert.DeserializeObject<ScanFlowFileCommand>(ByteReaderHelper.ReadFully(serializedArg.Value));

                    // A request with no "file" part is still passed on, with null in place of the
                    // upload.
                    if (file != null)
                    {
                        scanFlowManager.SaveScanFlowFile(arg, NancyHttpFileParser(file));
                    }
                    else
                    {
                        scanFlowManager.SaveScanFlowFile(arg, null);
                    }

                    return Response.AsJson(bool.TrueString);
                }
                catch (ErrorException e)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(e));
                }
                catch (Exception ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils
                        .BuildErrorModel(ErrorCodes.InternalServerError, ex.InnerException?.Message ?? ex.Message));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v4/GetScanFlows", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var accessUserCredential = JsonConvert.DeserializeObject<AccessUserCredential>(jsonData);

                    // Takes an AccessUserCredential instead of a command and returns the manager's
                    // result as JSON.
                    return Response.AsJson(scanFlowManager.GetScanFlows(accessUserCredential));
                }
                catch (ErrorException e)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(e));
                }
                catch (Exception ex)
                {
                    // On this route, any failure that is not an ErrorException is reported as
                    // BadRequest with only the outermost exception's message.
                    return NancyUtils.GetNegotiator(Context,
                        NancyUtils
                            .BuildErrorModel(
                                ErrorCodes.BadRequest, ex.Message));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v4/StartBatch", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var startBatchCommand = JsonConvert.DeserializeObject<StartBatchCommand>(jsonData);

                    // Responds with StartScanFlowBatch's return value, serialised as JSON.
                    return Response.AsJson(scanFlowManager.StartScanFlowBatch(startBatchCommand));
                }
                catch (ErrorException e)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(e));
                }
                catch (Exception ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils
                        .BuildErrorModel(ErrorCodes.BadRequest, ex.Message));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v4/CancelBatch", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var arg = JsonConvert.DeserializeObject<ScanFlowBatchCommand>(jsonData);

                    // After a successful cancel the client gets "True"; failures other than
                    // ErrorException come back as BadRequest.
                    scanFlowManager.CancelScanFlowBatch(arg);
                    return Response.AsJson(bool.TrueString);
                }
                catch (ErrorException e)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(e));
                }
                catch (Exception ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils
                        .BuildErrorModel(ErrorCodes.BadRequest, ex.Message));
                }
            });
        }

        /// <summary>
        /// Maps Nancy's HttpFile onto the domain HttpFile field by field, so the manager does not
        /// depend on Nancy types.
        /// </summary>
        private JalvaTec.tormeTro.Host.Domain.HttpModule.HttpFile NancyHttpFileParser(Nancy.HttpFile nancyHttpFile)
        {
            // The content stream is passed by reference, so the manager consumes the same upload
            // stream Nancy parsed.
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
