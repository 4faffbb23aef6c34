/*
 * Accepts printer license release requests over POST. The payload comes from the first uploaded
 * file or else the raw body. It is a JSON string array whose first element is itself a
 * JSON-encoded ReleaserLicensePrinters object. That object is stamped with the caller's address
 * and handed to a new LicensesManager. The response body is empty on success and holds the
 * exception message on failure.
 */
using System;
using Nancy;
using Nancy.Responses;
using System.Linq;
using Nancy.ModelBinding;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService;
using JalvaTec.tormeTro.Host.Cache.Business.Licenses;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class LicensesModule : NancyModule
    {
        public LicensesModule()
        {
            #region Post-method

            Post("/JalvaTec/tormeTro/Host/Cache/Licenses/ReleaserPrinters", x =>
            {
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("ReleaserPrinters/"));
                var ret = string.Empty;
                try
                {
                    // The caller's address is captured up front and overwrites any IpAddress sent
                    // in the payload.
                    var ipAddress = Request.UserHostAddress;
                    
                    var param1 = Request.Files.FirstOrDefault();
                    if (param1 != null)
                    {
                        var searchParam = ByteReaderHelper.ReadFully(param1.Value);
                        var paramList = JsonConvert.DeserializeObject<List<string>>(searchParam);

                        this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("Licenses/ReleaserPrinters/" + paramList[0]));
                        // JSON is decoded twice: the outer array yields a string, and that string
                        // is then parsed into the object.
                        var parameter = JsonConvert.DeserializeObject<ReleaserLicensePrinters>(paramList[0]);
                        parameter.IpAddress = ipAddress;
                        var lm = new LicensesManager();
                        lm.ProcessReleaserLicensePrinters(parameter);
                    }
                    else
                    {
                        // Same steps as the file branch, reading the request body instead.
                        var searchParam = ByteReaderHelper.ReadFully(Request.Body);
                        var paramList = JsonConvert.DeserializeObject<List<string>>(searchParam);

                        this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("Licenses/ReleaserPrinters/" + paramList[0]));
                        var parameter = JsonConvert.DeserializeObject<ReleaserLicensePrinters>(paramList[0]);
                        parameter.IpAddress = ipAddress;
                        var lm = new LicensesManager();
                        lm.ProcessReleaserLicensePrinters(parameter);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including an empty array or bad JSON, is returned as the
                    // message string, not thrown.
                    ret = ex.Message;
                }
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });
            #endregion
        }
    }
}
