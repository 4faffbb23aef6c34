/*
 * Exposes three quota operations (debiting a job, adding a quota card and reading quota history)
 * over HTTP. Each operation has a GET route that carries its arguments as URL segments and a POST
 * route that carries them as a JSON string array. Every handler decodes or parses its arguments
 * and writes a trace line with credential fields replaced by "***". It then creates a fresh Quota,
 * forwards the call, traces the returned string and returns it as the response. The GET handlers
 * let exceptions propagate, while the POST handlers catch them and return the exception message as
 * the response text.
 */
namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    using Nancy;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JalvaTec.tormeTro.Host.Cache.Policies.Business;
    using Newtonsoft.Json;

    public class QuotaModule : NancyModule
    {
        public QuotaModule()
            : base("")
        {
            // Each segment is decoded with UrlSafeHelper.SafeDecode before use, and forceDebit is
            // turned into an integer with Convert.ToInt32; no try block surrounds this, so a
            // conversion failure escapes the handler.
            Get(@"/JalvaTec/tormeTro/Host/Cache/Quota/DebitJob/{deviceSerialNumber}/{userCredential}/{jobInfo}/{forceDebit}", parameters =>
            {
                // The userCredential segment is written as "***" so the credential stays out of
                // the trace, while the other segments are logged in decoded form.
                var traceLine = 
                    "DebitJob/" + 
                    UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber) + "/" +
                    "***" + "/" +
                    UrlSafeHelper.SafeDecode(parameters.jobInfo) + "/" +
                    UrlSafeHelper.SafeDecode(parameters.forceDebit);

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(traceLine));

                // A new Quota is created per request, so no Quota instance is shared between
                // requests or routes.
                Quota quota = new Quota();
                var ret = quota.DebitJob(
                    UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber),
                    UrlSafeHelper.SafeDecode(parameters.userCredential),
                    UrlSafeHelper.SafeDecode(parameters.jobInfo),
                    Convert.ToInt32(UrlSafeHelper.SafeDecode(parameters.forceDebit)));

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });
            // Both segments are masked in the trace, so the log records only that this route was
            // called.
            Get(@"/JalvaTec/tormeTro/Host/Cache/Quota/AddQuotaCard/{userAuthentication}/{cardData}", parameters =>
            {
                var traceLine =
                    "AddQuotaCard/" +
                    "***" + "/" +
                    "***";
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(traceLine));

                Quota quota = new Quota();
                var ret = quota.AddQuotaCard(
                    UrlSafeHelper.SafeDecode(parameters.userAuthentication),
                    UrlSafeHelper.SafeDecode(parameters.cardData));

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });
            // Only the credential is masked here; the time range and isCorporative are logged, and
            // isCorporative is converted to an integer before the call.
            Get(@"/JalvaTec/tormeTro/Host/Cache/Quota/GetQuotaHistory/{userCredential}/{initialTime}/{endTime}/{isCorporative}", parameters =>
            {
                var traceLine =
                    "GetQuotaHistory/" +
                    "***" + "/" +
                    UrlSafeHelper.SafeDecode(parameters.initialTime) + "/" +
                    UrlSafeHelper.SafeDecode(parameters.endTime) + "/" +
                    UrlSafeHelper.SafeDecode(parameters.isCorporative);
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(traceLine));

                Quota quota = new Quota();
                var ret = quota.GetQuotaHistory(
                    UrlSafeHelper.SafeDecode(parameters.userCredential),
                    UrlSafeHelper.SafeDecode(parameters.initialTime),
                    UrlSafeHelper.SafeDecode(parameters.endTime),
                    Convert.ToInt32(UrlSafeHelper.SafeDecode(parameters.isCorporative)));

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });
            Post(@"/JalvaTec/tormeTro/Host/Cache/Quota/DebitJob", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("DebitJob/"));
                string ret = "";
                try
                {
                    // Only the first uploaded file is read; when the request has no file, the raw
                    // body is read instead, so either form of upload is accepted.
                    HttpFile file = this.Request.Files.FirstOrDefault();
                    string paramslist = "";
                    if (file != null)
                    {
                        paramslist = ByteReaderHelper.ReadFully(file.Value);
                    }
                    else
                    {
                        paramslist = ByteReaderHelper.ReadFully(this.Request.Body);
                    }

                    // The text must be a JSON array of strings ordered as serial number,
                    // credential, job info and force flag. A shorter array makes the indexing
                    // below throw, and the catch turns that exception into the response text.
                    List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(paramslist);
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("DebitJob/" + paramlist[0] + "/" + "***" + "/" + paramlist[2] + "/" + paramlist[3]));

                    Quota quota = new Quota();
                    ret = quota.DebitJob(paramlist[0], paramlist[1], paramlist[2], Convert.ToInt32(paramlist[3]));
                }
                catch (Exception ex)
                {
                    // The exception message replaces the Quota result as the returned string, so a
                    // caller sees error text in the same place as a normal answer.
                    ret = ex.Message;
                }

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });
            Post(@"/JalvaTec/tormeTro/Host/Cache/Quota/AddQuotaCard", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("AddQuotaCard/"));
                string ret = "";
                try
                {
                    HttpFile file = this.Request.Files.FirstOrDefault();
                    string paramslist = "";
                    if (file != null)
                    {
                        paramslist = ByteReaderHelper.ReadFully(file.Value);
                    }
                    else
                    {
                        paramslist = ByteReaderHelper.ReadFully(this.Request.Body);
                    }

                    // Two elements are expected: authentication at index 0 and card data at index
                    // 1; neither appears in the trace.
                    List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(paramslist);
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("AddQuotaCard/" + "***" + "/" + "***"));

                    Quota quota = new Quota();
                    ret = quota.AddQuotaCard(paramlist[0], paramlist[1]);
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }

                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });
            Post(@"/JalvaTec/tormeTro/Host/Cache/Quota/GetQuotaHistory", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetQuotaHistory/"));
                string ret = "";
                try
                {
                    HttpFile file = this.Request.Files.FirstOrDefault();
                    string paramslist = "";
                    if (file != null)
                    {
                        paramslist = ByteReaderHelper.ReadFully(file.Value);
                    }
                    else
                    {
                        paramslist = ByteReaderHelper.ReadFully(this.Request.Body);
                    }

                    List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(paramslist);
                    // Index 0 holds the credential and is masked, while indexes 1 to 3 hold the
                    // initial time, end time and isCorporative flag.
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetQuotaHistory/" + "***" + "/" + paramlist[1] + "/" + paramlist[2] + "/" + paramlist[3]));

                    Quota quota = new Quota();
                    ret = quota.GetQuotaHistory(paramlist[0], paramlist[1], paramlist[2], Convert.ToInt32(paramlist[3]));
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }

                // This trace runs after both success and failure, so the log always ends with
                // whatever string is returned.
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });
        }
    }
}
