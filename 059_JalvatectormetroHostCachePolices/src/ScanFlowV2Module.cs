/*
 * Serves the v2 scan-flow HTTP API as five POST routes. Each route reads a JSON command, passes it
 * to one shared ScanFlowsManager, and turns the outcome into a response. Batch commands arrive as
 * raw JSON request bodies. The File route instead takes a multipart upload, where a "body" part
 * carries the command and an optional "file" part carries the content. Errors go through
 * NancyUtils: an ErrorException keeps its own error model, and anything else is mapped to a fixed
 * code.
 */
using Nancy;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Commands;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.HttpModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.Linq;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class ScanFlowV2Module : NancyModule
    {
        public ScanFlowV2Module()
        {
            // Built once per module instance from three services resolved through the IoC
            // container, then closed over by all five handlers, so every route works through this
            // same manager.
            var scanFlowManager =
                new ScanFlowsManager(IoC.GetInstance().Get<JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.IScanFlowsService>(),
                    IoC.GetInstance().Get<JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.IScanFlowBatchesService>(),
                    IoC.GetInstance().Get<JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule.IUserDomainRulesService>());

            // Reads the body as a FilesCommitedStatusBatchCommand for CommitScanFlowBatchFiles;
            // success carries no data beyond the JSON string "True".
            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v2/FinishBatch", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    // Malformed JSON makes DeserializeObject throw, and the generic catch below
                    // answers it as InternalServerError.
                    var arg = JsonConvert.DeserializeObject<FilesCommitedStatusBatchCommand>(jsonData);
                    scanFlowManager.CommitScanFlowBatchFiles(arg);
                    return Response.AsJson(bool.TrueString);
                }
                catch (ErrorException e)
                {
                    // ErrorException is caught before Exception so its own code and message
                    // survive instead of being flattened to InternalServerError.
                    return NancyUtils.GetNegotiator(Context, NancyUtils
                        .BuildErrorModel(e));
                }
                catch (Exception ex)
                {
                    // The inner exception's message wins when there is one: a wrapper around an
                    // error saying "timeout" answers "timeout", and an exception with no inner one
                    // answers its own message.
                    return NancyUtils.GetNegotiator(Context, NancyUtils
                        .BuildErrorModel(ErrorCodes.InternalServerError, ex.InnerException?.Message ?? ex.Message));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v2/File", x =>
            {
                try
                {
                    // Parts are matched by a case-sensitive substring of their key, and the first
                    // match wins. Keys "file" and "body" each find their own part, while a key
                    // like "bodyfile" would satisfy both searches.
                    var file = Request.Files.FirstOrDefault(f => f.Key.Contains("file"));
                    var serializedArg = Request.Files.FirstOrDefault(b => b.Key.Contains("body"));

                    // Without the command part there is nothing to deserialize, so the request is
                    // refused with BadRequest before the manager is touched.
                    if (serializedArg == null)
                    {
                        return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ErrorCodes.BadRequest, "Missing body file"));
                    }
                    // The command JSON comes from the body part's stream, not from Request.Body.
                    var arg = JsonConvert.DeserializeObject<ScanFlowFileCommand>(ByteReaderHelper.ReadFully(serializedArg.Value));

                    if (file != null)
                    {
                        scanFlowManager.SaveScanFlowFile(arg, NancyHttpFileParser(file));
                    }
                    else
                    {
                        // The upload is optional: with no part key containing "file",
                        // SaveScanFlowFile still runs, with a null file.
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

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v2/GetScanFlows", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var accessUserCredential = JsonConvert.DeserializeObject<AccessUserCredential>(jsonData);

                    // Here the body is an AccessUserCredential rather than a command, and the
                    // manager's return value is sent back as JSON.
                    return Response.AsJson(scanFlowManager.GetScanFlows(accessUserCredential));
                }
                catch (ErrorException e)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(e));
                }
                catch (Exception ex)
                {
                    // Non-ErrorException failures on this route report BadRequest with the outer
                    // message only, unlike FinishBatch and File.
                    return NancyUtils.GetNegotiator(Context,
                        NancyUtils
                            .BuildErrorModel(
                                ErrorCodes.BadRequest, ex.Message));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v2/StartBatch", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var startBatchCommand = JsonConvert.DeserializeObject<StartBatchCommand>(jsonData);

                    // The client receives whatever StartScanFlowBatch returns, serialised as JSON,
                    // rather than "True".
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

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/V2/CancelBatch", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var arg = JsonConvert.DeserializeObject<ScanFlowBatchCommand>(jsonData);

                    // Reaching the next line only means the cancel did not throw; other failures
                    // become BadRequest below.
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
        /// Converts Nancy's multipart file into the domain HttpFile that SaveScanFlowFile takes.
        /// </summary>
        private JalvaTec.tormeTro.Host.Domain.HttpModule.HttpFile NancyHttpFileParser(Nancy.HttpFile nancyHttpFile)
        {
            // Value receives the same Stream instance, not a copy, so the manager reads the
            // uploaded part directly.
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
