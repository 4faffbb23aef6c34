/*
 * Exposes HTTP lookup routes for accounts that pass request values to the business-layer Accounts
 * class, write the request and the result to the trace log, and return the result as the response.
 * GET routes take their values from URL segments, which are decoded with UrlSafeHelper.SafeDecode.
 * POST routes read a JSON array of strings from the first uploaded file, or from the raw body if
 * there is no file. In the POST routes, any exception is caught and its message is returned in
 * place of account data.
 */
using Nancy;
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy.Responses;
using Jalvatec.tormetro.Host.Cache.Polices.Helpers;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using Newtonsoft.Json;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class AccountsModule : NancyModule
    {
        public AccountsModule()
        {
            Get("/JalvaTec/tormeTro/Host/Cache/Accounts/GetAccounts/{deviceSerialNumber}/{lastUpdateID}", parameters =>
            {
                // Parameters are decoded before logging and before use, so the log shows the same
                // values the business call receives.
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetAccounts/" + UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber) + "/" + UrlSafeHelper.SafeDecode(parameters.lastUpdateID)));
                var acc = new JalvaTec.tormeTro.Host.Cache.Policies.Business.Accounts();
                // lastUpdateID must parse as an Int32. Convert.ToInt32 throws otherwise, and with
                // no try block in this route the exception leaves the handler.
                dynamic ret = acc.GetAccounts(UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber), Convert.ToInt32(UrlSafeHelper.SafeDecode(parameters.lastUpdateID)));
                // ret is dynamic, so the AppendLine overload is picked at runtime from whatever
                // type GetAccounts returned.
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });


            // This route has only one segment after GetAccounts, so it is matched separately from
            // the two-segment device route above. The decoded list string goes to the business
            // layer unparsed.
            Get("/JalvaTec/tormeTro/Host/Cache/Accounts/GetAccounts/{accountIdList}", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetAccounts/" + UrlSafeHelper.SafeDecode(parameters.accountIdList) + ""));
                var acc = new JalvaTec.tormeTro.Host.Cache.Policies.Business.Accounts();
                dynamic ret = acc.GetAccounts(UrlSafeHelper.SafeDecode(parameters.accountIdList));
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });

            Get("/JalvaTec/tormeTro/Host/Cache/Accounts/GetAccount/{accountId}", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetAccount/" + UrlSafeHelper.SafeDecode(parameters.accountId)));
                var acc = new JalvaTec.tormeTro.Host.Cache.Policies.Business.Accounts();
                // accountId must parse as an Int32, or Convert.ToInt32 throws out of this route.
                dynamic ret = acc.GetAccount(Convert.ToInt32(UrlSafeHelper.SafeDecode(parameters.accountId)));
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });


            Post<string>("/JalvaTec/tormeTro/Host/Cache/Accounts/GetAccounts", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetAccounts/"));

                string ret = "";
                try
                {
                    string body;
                    // Taking the body from the first uploaded file when one exists lets clients
                    // send either a multipart upload or plain JSON.
                    HttpFile httpfile = Request.Files.FirstOrDefault();
                    if (httpfile != null)
                    {
                        body = ByteReaderHelper.ReadFully(httpfile.Value);
                    }
                    else
                    {
                        body = ByteReaderHelper.ReadFully(Request.Body);
                    }
                    // For example, ["SN01","42"] takes the two-argument branch as
                    // GetAccounts("SN01", 42), while ["5,7"] passes "5,7" to the single-argument
                    // overload.
                    List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(body);
                    var acc = new JalvaTec.tormeTro.Host.Cache.Policies.Business.Accounts();
                    // Any elements after the second are ignored.
                    if (paramlist.Count > 1)
                    {
                        Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetAccounts/" + paramlist[0] + "/" + paramlist[1]));
                        ret = acc.GetAccounts(paramlist[0], Convert.ToInt32(paramlist[1].ToString()));
                        Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                        return ret;
                    }
                    else
                    {
                        // An empty array fails at paramlist[0], and the resulting exception is
                        // handled by the catch below.
                        Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetAccounts/" + paramlist[0]));
                        ret = acc.GetAccounts(paramlist[0]);
                        Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                        return ret;
                    }
                }

                catch (Exception ex)
                {
                    // Bad JSON, an empty array or a non-numeric update ID all end here, so the
                    // caller receives the exception message as the response text.
                    ret = ex.Message;
                }
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));

                return ret;

            });

            Post<string>("/JalvaTec/tormeTro/Host/Cache/Accounts/GetAccount", x =>
            {
                string ret = "";
                try
                {
                    string body;
                    HttpFile httpfile = Request.Files.FirstOrDefault();
                    if (httpfile != null)
                    {
                        body = ByteReaderHelper.ReadFully(httpfile.Value);
                    }
                    else
                    {
                        body = ByteReaderHelper.ReadFully(Request.Body);
                    }
                    List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(body);
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetAccount/" + paramlist[0]));


                    var acc = new JalvaTec.tormeTro.Host.Cache.Policies.Business.Accounts();
                    // Only the first array element is read, and it must parse as an Int32.
                    ret = acc.GetAccount(Convert.ToInt32(paramlist[0].ToString()));

                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }

                // This single log line covers both the account result and the exception message.
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;

            });

        }

    }
}
