/*
 * Serves cache control-settings and cost lookups over HTTP through Nancy. Each lookup is reachable
 * both as a GET, with its arguments in URL segments, and as a POST, with them as a JSON string
 * array in the body or in the first uploaded file. Every handler logs its inputs and its result to
 * the request trace, creates a fresh ControlSettings for the call and returns that object's string
 * result. No state is kept on the module between requests. GET handlers let exceptions propagate,
 * while POST handlers catch them and return the exception message instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Linq2Rest;
using Linq2Rest.Provider;
using Nancy;
using Nancy.Security;

using JalvaTec.tormeTro.Host.Application;
using JalvaTec.tormeTro.Host.Application.Contract;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Events;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Domain;
using JalvaTec.tormeTro.Infra.Framework.Ioc.Enum;
using Newtonsoft.Json;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class ControlSettingsModule : NancyModule
    {
        /// <summary>
        /// Nancy registers routes when the module is constructed, and the empty base path means
        /// each route string below is matched as written.
        /// </summary>
        public ControlSettingsModule()
            : base("")
        {
            
            // Each of the four segments goes through UrlSafeHelper.SafeDecode separately, once for
            // the log line and again for the call. The argument order to GetSettings follows the
            // order of the route segments.
            Get("/JalvaTec/tormeTro/Host/Cache/ControlSettings/GetControlSettings/{machineStrongName}/{machineName}/{machineAddress}/{macAddress}",
                parameters =>
                {
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetControlSettings/" + UrlSafeHelper.SafeDecode(parameters.machineStrongName)+"/"+ UrlSafeHelper.SafeDecode(parameters.machineName) + "/" + UrlSafeHelper.SafeDecode(parameters.machineAddress)+"/"+ UrlSafeHelper.SafeDecode(parameters.macAddress)));

                    var settings = new ControlSettings().GetSettings(UrlSafeHelper.SafeDecode(parameters.machineStrongName), UrlSafeHelper.SafeDecode(parameters.machineName), UrlSafeHelper.SafeDecode(parameters.machineAddress), UrlSafeHelper.SafeDecode(parameters.macAddress));

                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine(settings));

                    return settings;
                });

            // Same shape as the route above, but it calls GetSettings52 with the same four decoded
            // segments.
            Get("/JalvaTec/tormeTro/Host/Cache/ControlSettings/GetControlSettings52/{machineStrongName}/{machineName}/{machineAddress}/{macAddress}",
                parameters =>
                {
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetControlSettings52/" + UrlSafeHelper.SafeDecode(parameters.machineStrongName) + "/" + UrlSafeHelper.SafeDecode(parameters.machineName) + "/" + UrlSafeHelper.SafeDecode(parameters.machineAddress) + "/" + UrlSafeHelper.SafeDecode(parameters.macAddress)));

                    var settings = new ControlSettings().GetSettings52(UrlSafeHelper.SafeDecode(parameters.machineStrongName), UrlSafeHelper.SafeDecode(parameters.machineName), UrlSafeHelper.SafeDecode(parameters.machineAddress), UrlSafeHelper.SafeDecode(parameters.macAddress));

                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine(settings));

                    return settings;
                });

            Get("/JalvaTec/tormeTro/Host/Cache/ControlSettings/GetCosts/{lastPrinterGroupUpdateId}/{lastPrinterUpdateId}",
               parameters =>
               {
                   Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetCosts/" + UrlSafeHelper.SafeDecode(parameters.lastPrinterGroupUpdateId) + "/" + UrlSafeHelper.SafeDecode(parameters.lastPrinterUpdateId)));

                   // A non-numeric segment such as "abc" makes Convert.ToInt32 throw
                   // FormatException. This handler has no try block, so the exception escapes to
                   // Nancy instead of being returned as text.
                   var costs = new ControlSettings().GetCosts(Convert.ToInt32(UrlSafeHelper.SafeDecode(parameters.lastPrinterGroupUpdateId)), Convert.ToInt32(UrlSafeHelper.SafeDecode(parameters.lastPrinterUpdateId)));

                   Context.Trace.TraceLog.WriteLog(s => s.AppendLine(costs));

                   return costs;
               });

            // Expects a JSON array of at least four strings whose positions match the GET route's
            // segments: strong name, machine name, address and MAC address.
            Post<string>("/JalvaTec/tormeTro/Host/Cache/ControlSettings/GetControlSettings",
                x =>
                {
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetControlSettings/"));
                    string ret = "";
                    try
                    {

                        // When the request carries an uploaded file, the first file's stream is
                        // read as the JSON text and the raw body is ignored; otherwise the whole
                        // body is read.
                        var file = this.Request.Files.FirstOrDefault();
                        string st;
                        if (file != null)
                        {
                            st = ByteReaderHelper.ReadFully(file.Value);
                        }
                        else
                        {
                            st = ByteReaderHelper.ReadFully(this.Request.Body);
                        }
                        
                        // If the array has fewer than four elements, the indexing below throws
                        // ArgumentOutOfRangeException. If the body is the JSON literal null, the
                        // list is null and the indexing throws NullReferenceException. Both are
                        // caught below.
                        var paramlist = JsonConvert.DeserializeObject<List<string>>(st);

                        Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetControlSettings/"+paramlist[0]+"/"+paramlist[1] + "/" + paramlist[2] + "/" + paramlist[3]));
                        ret = new ControlSettings().GetSettings(paramlist[0], paramlist[1], paramlist[2], paramlist[3]);
                    }
                    catch (Exception ex)
                    {
                        // The exception message is returned as an ordinary string response in
                        // place of settings data.
                        ret = ex.Message;
                    }

                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));

                    return ret;
                });

            // Mirrors the POST route above, with the same body rules, and differs only in calling
            // GetSettings52.
            Post<string>("/JalvaTec/tormeTro/Host/Cache/ControlSettings/GetControlSettings52",
                 x =>
                 {
                     Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetControlSettings52/"));
                     string ret = "";
                     try
                     {

                         var file = this.Request.Files.FirstOrDefault();
                         string st;
                         if (file != null)
                         {
                             st = ByteReaderHelper.ReadFully(file.Value);
                         }
                         else
                         {
                             st = ByteReaderHelper.ReadFully(this.Request.Body);
                         }

                         var paramlist = JsonConvert.DeserializeObject<List<string>>(st);

                         Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetControlSettings52/" + paramlist[0] + "/" + paramlist[1] + "/" + paramlist[2] + "/" + paramlist[3]));
                         ret = new ControlSettings().GetSettings52(paramlist[0], paramlist[1], paramlist[2], paramlist[3]);
                     }
                     catch (Exception ex)
                     {
                         ret = ex.Message;
                     }

                     Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));

                     return ret;
                 });


            Post<string>("/JalvaTec/tormeTro/Host/Cache/ControlSettings/GetCosts",
                x =>
                {
                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetCosts/"));
                    string ret = "";
                    try
                    {

                        var file = this.Request.Files.FirstOrDefault();
                        string st;
                        if (file != null)
                        {
                            st = ByteReaderHelper.ReadFully(file.Value);
                        }
                        else
                        {
                            st = ByteReaderHelper.ReadFully(this.Request.Body);
                        }

                        // Only the first two elements are used; any extra elements are ignored.
                        var paramlist = JsonConvert.DeserializeObject<List<string>>(st);

                        Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetCosts/" + paramlist[0] + "/" + paramlist[1]));
                        // For a body of ["12","7"] this calls GetCosts(12, 7). A JSON null element
                        // converts to 0 through Convert.ToInt32, while non-numeric text throws
                        // FormatException, which the catch turns into the response.
                        ret = new ControlSettings().GetCosts(Convert.ToInt32(paramlist[0]), Convert.ToInt32(paramlist[1]));
                    }
                    catch (Exception ex)
                    {
                        ret = ex.Message;
                    }

                    Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));

                    return ret;
                });
        }
    }
}
