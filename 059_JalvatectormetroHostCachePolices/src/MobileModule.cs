/*
 * Serves mobile device info over Nancy HTTP routes by passing a device serial number and a user
 * credential to the business-layer Mobile.GetInfo and returning its string result. The GET route
 * takes both values URL-encoded in the path and decodes them with UrlSafeHelper. The POST route
 * reads them from a JSON string array. Both routes log the request with the credential masked as
 * "***", then log the returned string.
 */
using Nancy;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class MobileModule : NancyModule
    {
        public MobileModule()
        {
            Get(@"/JalvaTec/tormeTro/Host/Cache/Mobile/GetInfo/{deviceSerialNumber}/{userCredential}", x =>
            {
                // Only the decoded serial is logged; the credential stays out of the trace log.
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetInfo/" + UrlSafeHelper.SafeDecode(x.deviceSerialNumber) + "/***"));
                JalvaTec.tormeTro.Host.Cache.Policies.Business.MobileUtils.Mobile mo = new JalvaTec.tormeTro.Host.Cache.Policies.Business.MobileUtils.Mobile();
                var ret = mo.GetInfo(UrlSafeHelper.SafeDecode(x.deviceSerialNumber), UrlSafeHelper.SafeDecode(x.userCredential));
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });

            Post(@"/JalvaTec/tormeTro/Host/Cache/Mobile/GetInfo", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetInfo/"));

                var ret = "";
                try
                {

                    // An uploaded file takes precedence; the raw request body is read only when no
                    // file is attached.
                    var firstFile = Request.Files.FirstOrDefault();
                    var jsonString = "";
                    if (firstFile != null)
                    {
                        jsonString = ByteReaderHelper.ReadFully(firstFile.Value);
                    }
                    else
                    {
                        jsonString = ByteReaderHelper.ReadFully(Request.Body);
                    }

                    // Expects an array such as ["SN1","cred"], with the serial at index 0 and the
                    // credential at index 1. A null or shorter array throws, and the catch below
                    // handles it.
                    var paramlist = JsonConvert.DeserializeObject<List<string>>(jsonString);
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetInfo/" + paramlist[0] + "/***"));
                    JalvaTec.tormeTro.Host.Cache.Policies.Business.MobileUtils.Mobile mo = new JalvaTec.tormeTro.Host.Cache.Policies.Business.MobileUtils.Mobile();
                    ret = mo.GetInfo(paramlist[0], paramlist[1]);

                }
                catch (Exception ex)
                {
                    // Any failure sends the exception message back as the response text and logs
                    // it like a normal result.
                    ret = ex.Message;
                }


                Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });
        }
    }
}
