/*
 * Exposes three authorization operations over HTTP through Nancy: job authorizations, a
 * billing-target authorization and job cancellation. Each operation has a GET route that takes its
 * inputs as URL segments and a POST route that takes them as a JSON array of strings. Every route
 * logs the request to the trace log and creates a fresh Authorization object. It then passes the
 * inputs to the matching method, logs the string result and returns it unchanged as the response.
 * GET routes let exceptions propagate, while POST routes catch any exception and return its
 * message in place of a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy;

using Jalvatec.tormetro.Host.Cache.Polices.NancyService.Resources;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class AuthorizationModule : NancyModule
    {

        /// <summary>
        /// Routes are registered here in the constructor. No field state exists, so requests share
        /// nothing through this module.
        /// </summary>
        public AuthorizationModule()
        {
            #region <GetJobsAuthorizations/>
            // Each segment is passed through UrlSafeHelper.SafeDecode before use. reviewedPolicies
            // goes through Convert.ToInt32, so a non-numeric value throws a FormatException that
            // this route does not catch.
            Get("/JalvaTec/tormeTro/Host/Cache/Authorization/GetJobsAuthorizations/{deviceSerialNumber}/{userCredential}/{jobs}/{reviewedPolicies}", parameters => {
                // The user credential is written as "***" so it never reaches the trace log. The
                // other decoded segments are logged as received.
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetJobsAuthorizations/" + UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber) + "/" + "***" + "/" + UrlSafeHelper.SafeDecode(parameters.jobs) + "/" + UrlSafeHelper.SafeDecode(parameters.reviewedPolicies));});

                // A new Authorization is created per request, so nothing is carried over between
                // calls.
                Authorization auth = new Authorization();
                var ret = auth.GetJobsAuthorizations(UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber), UrlSafeHelper.SafeDecode(parameters.userCredential), UrlSafeHelper.SafeDecode(parameters.jobs), Convert.ToInt32(UrlSafeHelper.SafeDecode(parameters.reviewedPolicies)));

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });
            #endregion

            #region <GetAuthorization/>
            // Same shape as the jobs route, but accountID is the segment converted to an integer.
            // A non-numeric value fails the same way.
            Get("/JalvaTec/tormeTro/Host/Cache/Authorization/GetAuthorization/{deviceSerialNumber}/{userCredential}/{targetBilling}/{accountID}", parameters => {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetAuthorization/" + UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber) + "/" + "***" + "/" + UrlSafeHelper.SafeDecode(parameters.targetBilling) + "/" + UrlSafeHelper.SafeDecode(parameters.accountID)); });

                Authorization auth = new Authorization();
                var ret = auth.GetAuthorizations(UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber), UrlSafeHelper.SafeDecode(parameters.userCredential), UrlSafeHelper.SafeDecode(parameters.targetBilling), Convert.ToInt32(UrlSafeHelper.SafeDecode(parameters.accountID)));

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));

                return ret;
            });
            #endregion

            #region <CancelJob/>
            // CancelJob takes no credential, so all three segments are logged unmasked. None of
            // them is converted, and all are passed on as strings.
            Get("/JalvaTec/tormeTro/Host/Cache/Authorization/CancelJob/{deviceSerialNumber}/{quotaTransaction}/{jobs}", parameters => {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("CancelJob/" + UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber) + "/" + UrlSafeHelper.SafeDecode(parameters.quotaTransaction) + "/" + UrlSafeHelper.SafeDecode(parameters.jobs)));

                Authorization auth = new Authorization();

                var ret = auth.CancelJob(UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber), UrlSafeHelper.SafeDecode(parameters.quotaTransaction), UrlSafeHelper.SafeDecode(parameters.jobs));

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));

                return ret;
            });
            #endregion

            #region <GetJobsAuthorizations/>
            // Expects a JSON array of at least four strings, in order: device serial number,
            // credential, jobs, reviewed policies. A shorter array makes the indexing throw, and
            // the catch below turns that into the response text.
            Post("/JalvaTec/tormeTro/Host/Cache/Authorization/GetJobsAuthorizations", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetJobsAuthorizations/"));

                // Starts as an empty string so the final log and return have a value even if an
                // exception is caught.
                string ret = "";
                try
                {
                    // Only the first uploaded file is read and any others are ignored. With no
                    // file, the raw request body is used instead.
                    var objFile = Request.Files.FirstOrDefault();
                    string sreader;
                    if (objFile != null)
                    {
                        sreader = ByteReaderHelper.ReadFully(objFile.Value);
                    }
                    else
                    {
                        sreader = ByteReaderHelper.ReadFully(Request.Body);
                    }

                    List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(sreader);
                    // Index 1 is the credential, so it is masked exactly as in the GET route.
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetJobsAuthorizations/" + paramlist[0] + "/" + "***" + "/" + paramlist[2] + "/" + paramlist[3]));

                    Authorization auth = new Authorization();
                    ret = auth.GetJobsAuthorizations(paramlist[0], paramlist[1], paramlist[2], Convert.ToInt32(paramlist[3]));
                }
                catch (Exception ex)
                {
                    // The exception message becomes the response body as an ordinary string.
                    // Callers can tell a failure from a result only by its content.
                    ret = ex.Message;
                }

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));

                return ret;
            });
            #endregion

            #region <GetAuthorization/>
            // Same array layout as the jobs POST route: device serial number, credential, target
            // billing and account ID. The fourth element must parse as an integer.
            Post("/JalvaTec/tormeTro/Host/Cache/Authorization/GetAuthorization", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetAuthorization/"));

                string ret = "";
                try
                {
                    var objFile = Request.Files.FirstOrDefault();
                    string sreader;
                    if (objFile != null)
                    {
                        sreader = ByteReaderHelper.ReadFully(objFile.Value);
                    }
                    else
                    {
                        sreader = ByteReaderHelper.ReadFully(Request.Body);
                    }

                    List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(sreader);
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetAuthorization/" + paramlist[0] + "/" + "***" + "/" + paramlist[2] + "/" + paramlist[3]));

                    Authorization auth = new Authorization();
                    ret = auth.GetAuthorizations(paramlist[0], paramlist[1], paramlist[2], Convert.ToInt32(paramlist[3]));
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));

                return ret;
            });
            #endregion

            #region <CancelJob/>
            // Expects a three-element array: device serial number, quota transaction, jobs. Both
            // branches below run the same parse, log and call, and differ only in where the text
            // is read from.
            Post("/JalvaTec/tormeTro/Host/Cache/Authorization/CancelJob", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("CancelJob/"));

                string ret = "";
                try
                {
                    var objFile = Request.Files.FirstOrDefault();
                    if(objFile != null) {
                        string sreader = ByteReaderHelper.ReadFully(objFile.Value);

                        List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(sreader);
                        // No credential is present, so every element is logged in clear.
                        Context.Trace.TraceLog.WriteLog(s => s.AppendLine("CancelJob/" + paramlist[0] + "/" + paramlist[1] + "/" + paramlist[2]));

                        Authorization auth = new Authorization();
                        ret = auth.CancelJob(paramlist[0], paramlist[1], paramlist[2]);
                    }
                    else
                    {
                        string sreader = ByteReaderHelper.ReadFully(Request.Body);
                        List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(sreader);
                        Context.Trace.TraceLog.WriteLog(s => s.AppendLine("CancelJob/" + paramlist[0] + "/" + paramlist[1] + "/" + paramlist[2]));

                        Authorization auth = new Authorization();
                        ret = auth.CancelJob(paramlist[0], paramlist[1], paramlist[2]);
                    }
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }

                // Logs whatever ends up in ret, whether that is the method's result or a caught
                // exception's message.
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));

                return ret;
            });
            #endregion

        }
    }
}
