/*
 * Serves printer lookups and printer registration over HTTP by passing request data to a new
 * PrinterSettings object for each call, so handlers share no state. The GET routes take the IP
 * address and an optional SNMP value from URL segments, decoded with UrlSafeHelper.SafeDecode. The
 * POST routes read a JSON array from the first uploaded file or, if there is none, from the raw
 * body. Lookup handlers write the request and the result string to the trace log, then return that
 * string as the response.
 */
using Nancy;
using Nancy.ModelBinding;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    #region body
    public class PrinterSettingsModule : NancyModule
    {
        /// <summary>
        /// All routes are registered in the constructor. Each handler reads this module's Request
        /// and Context only when it runs, not when it is registered.
        /// </summary>
        public PrinterSettingsModule() 
        {
            this.Get("/JalvaTec/tormeTro/Host/Cache/PrinterSettings/GetPrinter/{IpAddress}", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    // The value is decoded before logging so the trace shows the same text that is
                    // passed to the lookup.
                    s.AppendLine("GetPrinter/" + UrlSafeHelper.SafeDecode(parameters.IpAddress));
                });
                var name = new PrinterSettings();
                var ret = name.GetPrinter(UrlSafeHelper.SafeDecode(parameters.IpAddress));
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    // The raw result string is logged before it becomes the response body.
                    s.AppendLine(ret);
                });
                return ret;
            });
            // A URL with one more segment after the IP address matches this route instead of the
            // one above. That segment is passed as the second argument.
            this.Get("/JalvaTec/tormeTro/Host/Cache/PrinterSettings/GetPrinter/{IpAddress}/{SNMPInfo}", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("GetPrinter/" + UrlSafeHelper.SafeDecode(parameters.IpAddress) + "/" + UrlSafeHelper.SafeDecode(parameters.SNMPInfo));
                });
                var name = new PrinterSettings();
                var ret = name.GetPrinter(UrlSafeHelper.SafeDecode(parameters.IpAddress), UrlSafeHelper.SafeDecode(parameters.SNMPInfo));
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });
                return ret;

            });

            // Same as the two GetPrinter GET routes, but it calls GetPrinterV2.
            this.Get("/JalvaTec/tormeTro/Host/Cache/PrinterSettings/GetPrinterV2/{IpAddress}", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("GetPrinterV2/" + UrlSafeHelper.SafeDecode(parameters.IpAddress));
                });
                var name = new PrinterSettings();
                var ret = name.GetPrinterV2(UrlSafeHelper.SafeDecode(parameters.IpAddress));
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });
                return ret;
            });
            this.Get("/JalvaTec/tormeTro/Host/Cache/PrinterSettings/GetPrinterV2/{IpAddress}/{SNMPInfo}", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("GetPrinterV2/" + UrlSafeHelper.SafeDecode(parameters.IpAddress) + "/" + UrlSafeHelper.SafeDecode(parameters.SNMPInfo));
                });
                var name = new PrinterSettings();
                var ret = name.GetPrinterV2(UrlSafeHelper.SafeDecode(parameters.IpAddress), UrlSafeHelper.SafeDecode(parameters.SNMPInfo));
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });
                return ret;

            });
            this.Post<string>("/JalvaTec/tormeTro/Host/Cache/PrinterSettings/GetPrinter", x =>
            {
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("GetPrinter/");
                });
                string ret = "";
                try
                {
                    // An uploaded file takes priority over the raw body. Only the first file is
                    // read and any others are ignored.
                    var file = Request.Files.FirstOrDefault();
                    string reqtxt;
                    if (file != null)
                    {
                        reqtxt = ByteReaderHelper.ReadFully(file.Value);
                    }
                    else
                    {
                        reqtxt = ByteReaderHelper.ReadFully(Request.Body);
                    }
                    var paramlist = JsonConvert.DeserializeObject<List<string>>(reqtxt);
                    var name = new PrinterSettings();
                    // With two or more entries only the first two are used. With one entry the
                    // single-argument overload is called. An empty list fails at paramlist[0], and
                    // a body of null leaves paramlist null; both exceptions are caught below.
                    if (paramlist.Count > 1)
                    {
                        Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine("GetPrinter/" + paramlist[0] + "/" + paramlist[1]);
                        });
                        ret = name.GetPrinter(paramlist[0], paramlist[1]);
                    }
                    else
                    {
                        Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine("GetPrinter/" + paramlist[0]);
                        });
                        ret = name.GetPrinter(paramlist[0]);
                    }
                }
                catch (Exception ex)
                {
                    // Errors come back as the exception message in the normal response body, not
                    // as an error status. Callers can tell them apart only by the content.
                    ret = ex.Message;
                }
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });
                return ret;

            });
            // Same body handling and argument-count rule as the GetPrinter POST route, but it
            // calls GetPrinterV2.
            this.Post<string>("/JalvaTec/tormeTro/Host/Cache/PrinterSettings/GetPrinterV2", x =>
            {
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("GetPrinterV2/");
                });
                string ret = "";
                try
                {
                    var file = Request.Files.FirstOrDefault();
                    string reqtxt;
                    if (file != null)
                    {
                        reqtxt = ByteReaderHelper.ReadFully(file.Value);
                    }
                    else
                    {
                        reqtxt = ByteReaderHelper.ReadFully(Request.Body);
                    }
                    var paramlist = JsonConvert.DeserializeObject<List<string>>(reqtxt);
                    var name = new PrinterSettings();
                    if (paramlist.Count > 1)
                    {
                        Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine("GetPrinterV2/" + paramlist[0] + "/" + paramlist[1]);
                        });
                        ret = name.GetPrinterV2(paramlist[0], paramlist[1]);
                    }
                    else
                    {
                        Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine("GetPrinterV2/" + paramlist[0]);
                        });
                        ret = name.GetPrinterV2(paramlist[0]);
                    }
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }
                Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });
                return ret;

            });
            // Registers a printer. Unlike the lookup routes, failures here produce an HTTP 500.
            this.Post("/JalvaTec/tormeTro/Host/Cache/PrinterSettings/AddPrinter", x =>
            {
                try
                {
                    var file = Request.Files.FirstOrDefault();
                    string reqtxt = null;
                    if (file != null)
                    {
                        reqtxt = ByteReaderHelper.ReadFully(file.Value);
                    }
                    else
                    {
                        reqtxt = ByteReaderHelper.ReadFully(Request.Body);
                    }

                    var paramlist = JsonConvert.DeserializeObject<List<string>>(reqtxt);
                    // The first array entry is itself a JSON string holding the Printer, so the
                    // payload is encoded twice, as in ["{...}"]. Any later entries are ignored.
                    var printer = JsonConvert.DeserializeObject<JalvaTec.tormeTro.Host._360.Domain.PrintersModule.Printer>(paramlist[0]);
                    var ret = new PrinterSettings().AddPrinter(printer);
                    // A null, empty or whitespace result from AddPrinter means success and returns
                    // a bare 200. Any other text is sent back as the response body.
                    if (string.IsNullOrWhiteSpace(ret))
                    {
                        return HttpStatusCode.OK;
                    }
                    else
                    {
                        return ret;
                    }
                }
                catch (Exception ex)
                {
                    // The exception message is put into the reason phrase of a 500 response, not
                    // into the body.
                    return Negotiate.WithStatusCode(HttpStatusCode.InternalServerError).WithReasonPhrase(ex.Message);
                }

            });
            // Looks up several printers in one call. The body must be a JSON array of
            // GetPrinterCommand objects.
            this.Post("/JalvaTec/tormeTro/Host/Cache/PrinterSettings/GetPrinters", x =>
            {
                try
                {
                    // Only the raw body is read here; uploaded files are not checked, unlike the
                    // other POST routes.
                    string reqtxt = ByteReaderHelper.ReadFully(Request.Body);
                    List<GetPrinterCommand> paramlist = JsonConvert.DeserializeObject<List<GetPrinterCommand>>(reqtxt);
                    var controller = new PrinterSettings();
                    // Whatever GetPrinters returns is handed straight to the framework, with no
                    // trace logging on this route.
                    return controller.GetPrinters(paramlist);
                }
                catch (Exception ex)
                {
                    // Parsing and lookup failures both end up here as a 500 carrying the message
                    // in the reason phrase.
                    return Negotiate.WithStatusCode(HttpStatusCode.InternalServerError).WithReasonPhrase(ex.Message);
                }
            });
        }
    }
    #endregion
}
