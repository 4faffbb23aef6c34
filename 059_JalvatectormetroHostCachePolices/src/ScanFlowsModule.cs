/*
 * Serves the unversioned scan-flow HTTP API as five POST routes over one ScanFlowsManager created
 * in the constructor. GetScanFlows and StartBatch return the manager's result object directly,
 * leaving Nancy's content negotiation to serialise it. The other three routes are typed
 * Post<Negotiator> and build a 200 application/json response whose model is "True". There is no
 * separate handling for domain errors: every exception becomes InternalServerError. GetScanFlows
 * and StartBatch report the outer message, and the other routes prefer the inner one.
 */
using Nancy;
using Nancy.Responses.Negotiation;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands;
using JalvaTec.tormeTro.Host.Domain.HttpModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.Linq;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class ScanFlowsModule : NancyModule
    {
        public ScanFlowsModule()
        {
            // Resolved once per module instance from the IoC container and captured by each route
            // handler below.
            var scanFlowManager =
                new ScanFlowsManager(IoC.GetInstance().Get<JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.IScanFlowsService>(),
                    IoC.GetInstance().Get<JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.IScanFlowBatchesService>(),
                    IoC.GetInstance().Get<JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule.IUserDomainRulesService>());

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/GetScanFlows", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var accessUserCredential = JsonConvert.DeserializeObject<AccessUserCredential>(jsonData);
                    // Returning the model rather than Response.AsJson lets Nancy choose the
                    // serialisation from the request's Accept header.
                    return scanFlowManager.GetScanFlows(accessUserCredential);
                }
                catch (Exception ex)
                {
                    // Every failure, including errors the manager raises on purpose, is reported
                    // as InternalServerError with the outer exception's message.
                    return NancyUtils.GetNegotiator(Context,
                        NancyUtils
                            .BuildErrorModel(
                                ErrorCodes.InternalServerError, ex.Message));
                }
            });

            Post("/JalvaTec/tormeTro/Host/Cache/ScanFlow/StartBatch", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var startBatchCommand = JsonConvert.DeserializeObject<StartBatchCommand>(jsonData);
                    return scanFlowManager.StartScanFlowBatch(startBatchCommand);
                }
                catch (Exception ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils
                        .BuildErrorModel(ErrorCodes.InternalServerError, ex.Message));
                }
            });

            // The Negotiator type argument forces every return path to yield a Negotiator, so both
            // the success builder and NancyUtils.GetNegotiator fit it.
            Post<Negotiator>("/JalvaTec/tormeTro/Host/Cache/ScanFlow/File", x =>
            {
                try
                {
                    // First part whose key contains "file", case-sensitively; a missing one is
                    // allowed and turns into a null upload.
                    var file = Request.Files.Where(f => f.Key.Contains("file")).FirstOrDefault();
                    var serializedArg = Request.Files.Where(b => b.Key.Contains("body")).FirstOrDefault();
                    // The command part is required: without it the request gets BadRequest and the
                    // manager is never called.
                    if (serializedArg == null)
                    {
                        return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ErrorCodes.BadRequest, "Missing body file"));
                    }
                    var arg = JsonConvert.DeserializeObject<ScanFlowFileCommand>(ByteReaderHelper.ReadFully(serializedArg.Value));

                    // The upload is optional, so SaveScanFlowFile is called either way, with a
                    // converted file or with null.
                    if (file != null)
                    {
                        scanFlowManager.SaveScanFlowFile(arg, NancyHttpFileParser(file));
                    }
                    else
                    {
                        scanFlowManager.SaveScanFlowFile(arg, null);
                    }

                    // Sets status 200 and content type application/json explicitly, and supplies
                    // "True" both for the application/json media range and as the default model.
                    return Negotiate
                                        .WithStatusCode(HttpStatusCode.OK)
                                        .WithContentType("application/json")
                                        .WithMediaRangeModel(new MediaRange("application/json"), bool.TrueString)
                                        .WithModel(bool.TrueString);
                }
                catch (Exception ex)
                {
                    // Prefers the inner exception's message: a wrapper around an error saying
                    // "disk full" is reported as "disk full".
                    return NancyUtils.GetNegotiator(Context, NancyUtils
                        .BuildErrorModel(ErrorCodes.InternalServerError, ex.InnerException?.Message ?? ex.Message));
                }
            });

            Post<Negotiator>("/JalvaTec/tormeTro/Host/Cache/ScanFlow/CancelBatch", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var arg = JsonConvert.DeserializeObject<ScanFlowBatchCommand>(jsonData);
                    scanFlowManager.CancelScanFlowBatch(arg);
                    // The same fixed 200 "True" response as the File route, sent once
                    // CancelScanFlowBatch returns without throwing.
                    return Negotiate.WithStatusCode(HttpStatusCode.OK)
                                    .WithContentType("application/json")
                                    .WithMediaRangeModel(new MediaRange("application/json"), bool.TrueString)
                                    .WithModel(bool.TrueString);
                }
                catch (Exception ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils
                        .BuildErrorModel(ErrorCodes.InternalServerError, ex.InnerException?.Message ?? ex.Message));
                }
            });

            Post<Negotiator>("/JalvaTec/tormeTro/Host/Cache/ScanFlow/FinishBatch", x =>
            {
                try
                {
                    var jsonData = ByteReaderHelper.ReadFully(Request.Body);
                    var arg = JsonConvert.DeserializeObject<FilesCommitedStatusBatchCommand>(jsonData);
                    // Commits the batch's files as described by the
                    // FilesCommitedStatusBatchCommand, then answers with the fixed "True"
                    // response.
                    scanFlowManager.CommitScanFlowBatchFiles(arg);
                    return Negotiate.WithStatusCode(HttpStatusCode.OK)
                                    .WithContentType("application/json")
                                    .WithMediaRangeModel(new MediaRange("application/json"), bool.TrueString)
                                    .WithModel(bool.TrueString);
                }
                catch (Exception ex)
                {
                    return NancyUtils.GetNegotiator(Context, NancyUtils.BuildErrorModel(ErrorCodes.InternalServerError, ex.InnerException?.Message ?? ex.Message));
                }
            });

        }
        /// <summary>
        /// Copies name, content type, key and content stream from Nancy's file into the domain
        /// HttpFile; the stream is the same instance, not a copy.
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
