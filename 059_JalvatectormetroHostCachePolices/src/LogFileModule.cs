/*
 * Exposes two POST endpoints that take a JSON array of exactly two strings, a file path and a
 * destination path, and pass them to the log file service, one for print logs and one for status
 * logs. Both routes read the payload from the first uploaded file when the request has one and
 * otherwise from the raw body. The payload then goes to ILogFileService, resolved from the IoC
 * container on every call. A wrong entry count is answered with a negotiated JSON error model
 * under the BadRequest code. Any exception becomes an InternalServerError model carrying the
 * exception message, and each step is written to the request trace log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy;
using Nancy.Responses.Negotiation;
using tormeTro.Host.Application.LogFiles.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using Newtonsoft.Json;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class LogFileModule : NancyModule
    {
        public LogFileModule()
        {
            // Succeeds with the plain text "True"; the false value of savedFile is never returned,
            // because the only path that skips the save returns early with an error.
            Post("/JalvaTec/tormeTro/Host/Cache/LogFile/PrintLog", x =>
            {
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("PrintLog/"));

                var savedFile = false;
                try
                {
                    // Multipart uploads carry the JSON in a file part, so the first file wins and
                    // the raw body is read only when no file was sent.
                    var file = Request.Files.FirstOrDefault();
                    string body;
                    if (file != null)
                        body = ByteReaderHelper.ReadFully(file.Value);
                    else
                        body = ByteReaderHelper.ReadFully(Request.Body);

                    // For example, ["C:\\logs\\a.txt","C:\\done"] gives filePath "C:\\logs\\a.txt"
                    // and pathToMove "C:\\done"; a body of JSON null yields a null list, so the
                    // Count check throws and the catch below answers with InternalServerError.
                    var listData = JsonConvert.DeserializeObject<List<string>>(body);
                    
                    // Any count but two is rejected, so ["a"] or ["a","b","c"] produces the error
                    // message with 1 or 3 in it.
                    if (listData.Count == 2)
                    {
                        var filePath = listData[0];
                        var pathToMove = listData[1];

                        // The service is looked up on each request rather than held in a field, so
                        // a registration failure surfaces here and is caught as
                        // InternalServerError.
                        IoC.GetInstance().Get<ILogFileService>().SavePrintLogsFiles(filePath, pathToMove);
                        savedFile = true;
                    }
                    else
                    {
                        var message = $"Quantidade de parametros inválidos na chamada: {listData.Count} parâmetros";
                        var errorModel = new ErrorModel { ErrorCode = ErrorCodes.BadRequest, Message = message };
                        this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine(JsonConvert.SerializeObject(errorModel)));
                        // The status code is the integer value of the ErrorCode enum member, and
                        // the same model is both traced and sent as JSON.
                        return this.Negotiate.WithStatusCode((int)errorModel.ErrorCode).WithContentType("application/json").WithMediaRangeModel(new MediaRange("application/json"), errorModel).WithModel(errorModel);
                    }
                    
                    this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine(savedFile.ToString()));
                    return savedFile.ToString();
                }
                catch (Exception ex)
                {
                    // Only the top-level exception message is returned here; inner exceptions are
                    // not unwrapped, unlike the SDK module.
                    var errorModel = new ErrorModel
                    {
                        ErrorCode = ErrorCodes.InternalServerError,
                        Message = ex.Message
                    };
                    this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine(JsonConvert.SerializeObject(errorModel)));
                    return this.Negotiate.WithStatusCode((int)errorModel.ErrorCode).WithContentType("application/json").WithMediaRangeModel(new MediaRange("application/json"), errorModel).WithModel(errorModel);
                }
            });

            // Same flow as PrintLog, differing only in that the pair goes to SaveStatusLogsFiles.
            Post("/JalvaTec/tormeTro/Host/Cache/LogFile/StatusLog", x =>
            {
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("StatusLog/"));

                var savedFile = false;
                try
                {
                    var file = Request.Files.FirstOrDefault();
                    string body;
                    if (file != null)
                        body = ByteReaderHelper.ReadFully(file.Value);
                    else
                        body = ByteReaderHelper.ReadFully(Request.Body);

                    var listData = JsonConvert.DeserializeObject<List<string>>(body);

                    if (listData.Count == 2)
                    {
                        var filePath = listData[0];
                        var pathToMove = listData[1];

                        IoC.GetInstance().Get<ILogFileService>().SaveStatusLogsFiles(filePath, pathToMove);
                        savedFile = true;
                    }
                    else
                    {
                        var message = $"Quantidade de parametros inválidos na chamada: {listData.Count} parâmetros";
                        var errorModel = new ErrorModel { ErrorCode = ErrorCodes.BadRequest, Message = message };
                        this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine(JsonConvert.SerializeObject(errorModel)));
                        return this.Negotiate.WithStatusCode((int)errorModel.ErrorCode).WithContentType("application/json").WithMediaRangeModel(new MediaRange("application/json"), errorModel).WithModel(errorModel);
                    }

                    this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine(savedFile.ToString()));
                    return savedFile.ToString();
                }
                catch (Exception ex)
                {
                    var errorModel = new ErrorModel
                    {
                        ErrorCode = ErrorCodes.InternalServerError,
                        Message = ex.Message
                    };
                    this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine(JsonConvert.SerializeObject(errorModel)));
                    return this.Negotiate.WithStatusCode((int)errorModel.ErrorCode).WithContentType("application/json").WithMediaRangeModel(new MediaRange("application/json"), errorModel).WithModel(errorModel);
                }
            });
        }       
    }
}
