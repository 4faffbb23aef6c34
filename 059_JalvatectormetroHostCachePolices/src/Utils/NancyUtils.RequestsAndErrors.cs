/*
 * Helpers for a Nancy service that read a POST payload as text and turn it into a list of strings,
 * and that report errors. Error details become an ErrorModel, either from explicit values or from
 * an ErrorException. GetNegotiator then sends that model as a JSON response whose HTTP status is
 * the model's error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy;
using Nancy.Responses.Negotiation;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Domain.Exceptions;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils
{
    public static partial class NancyUtils
    {
        public static List<string> GetPostParameters(Request request)
        {
            List<string> parameters;
            // On the two ScanFlow File paths, matched case-insensitively, only an uploaded file
            // whose key contains "body" is used; other paths take the first uploaded file. With no
            // match, the request body is read instead.
            var file = request.Path.Equals("/JalvaTec/tormeTro/Host/Cache/ScanFlow/File", StringComparison.InvariantCultureIgnoreCase) || request.Path.Equals("/JalvaTec/tormeTro/Host/Cache/ScanFlow/v2/File", StringComparison.InvariantCultureIgnoreCase)
                ? request.Files.FirstOrDefault(b => b.Key.Contains("body"))
                : request.Files.FirstOrDefault();
            var rawParameters = file != null
                ?ByteConversionHelper.WriteToString(file.Value)
                :ByteConversionHelper.WriteToString(request.Body);

            // Text that is not a JSON string array, such as plain "abc", makes deserialization
            // throw, so the result is the one-element list ["abc"].
            try
            {
                parameters = JsonHelper.Deserialize<List<string>>(rawParameters);
            }
            catch (Exception)
            {
                parameters = new List<string>{rawParameters};
            }

            return parameters;
        }

        public static ErrorModel BuildErrorModel(ErrorCodes errorCode, string message, int errorId = 0)
        {
            return new ErrorModel
            {
                ErrorId = errorId,
                ErrorCode = errorCode,
                Message = message
            };
        }
        /// <summary>
        /// ErrorId stays 0 here, and the exception's numeric code is cast to ErrorCodes.
        /// </summary>
        public static ErrorModel BuildErrorModel(ErrorException exception)
        {
            return new ErrorModel
            {               
                ErrorCode = (ErrorCodes)exception.Error.ErrorCode,
                Message = exception.Error.Message
            };
        }

        public static Negotiator GetNegotiator(this NancyContext context, ErrorModel errorModel)
        {
            // The numeric ErrorCode value becomes the HTTP status code.
            return new Negotiator(context)
                               .WithStatusCode((int)errorModel.ErrorCode)
                               .WithContentType("application/json")
                               .WithMediaRangeModel("application/json", errorModel)
                               .WithModel(errorModel);
        }


    }
}
