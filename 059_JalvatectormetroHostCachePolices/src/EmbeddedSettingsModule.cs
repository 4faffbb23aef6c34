/*
 * Serves embedded-device settings over HTTP. The GET route takes the serial number from the URL.
 * The POST route takes it from a JSON string array in an uploaded file or in the raw body. Both
 * pass the serial to a new EmbeddedSettings instance and return its string result as the response
 * body, tracing the serial and the result.
 */
using System;
using Nancy;
using Nancy.Responses;
using System.Linq;
using Nancy.ModelBinding;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class EmbeddedSettingsModule : NancyModule
    {
        public EmbeddedSettingsModule()
        {
            #region Get-method

            Get("/JalvaTec/tormeTro/Host/Cache/EmbeddedSettings/GetSettings/{serialNumber}", parameters =>
            {
                // The route segment is decoded with UrlSafeHelper.SafeDecode both for the trace
                // and for the lookup, so the logged serial and the queried serial match.
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetSettings/" + UrlSafeHelper.SafeDecode(parameters.serialNumber)));
                EmbeddedSettings esEmbeddedSettings = new EmbeddedSettings();
                var ret = esEmbeddedSettings.GetSettings(UrlSafeHelper.SafeDecode(parameters.serialNumber));
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));

                return ret;
            });
            #endregion

            #region Post-method

            Post("/JalvaTec/tormeTro/Host/Cache/EmbeddedSettings/GetSettings", x =>
            {
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetSettings/"));
                var ret = "";
                try
                {
                    // An uploaded file takes priority, and the request body is read only when no
                    // file was sent.
                    var file = Request.Files.FirstOrDefault();
                    string searchParam;
                    if (file != null)
                    {
                        searchParam = ByteReaderHelper.ReadFully(file.Value);
                    }
                    else
                    {
                        searchParam = ByteReaderHelper.ReadFully(Request.Body);
                    }
                    // The payload must be a JSON array whose first element is the serial, e.g.
                    // ["ABC123"] looks up ABC123. An empty array or malformed JSON throws and is
                    // caught below.
                    var paramlist = JsonConvert.DeserializeObject<List<string>>(searchParam);

                    this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine("GetSettings/" + paramlist[0]));
                    EmbeddedSettings esEmbeddedSettings = new EmbeddedSettings();
                    ret = esEmbeddedSettings.GetSettings(paramlist[0]);
                }
                catch (Exception ex)
                {
                    // A failure returns the exception message as the body in place of settings.
                    ret = ex.Message;
                }
                this.Context.Trace.TraceLog.WriteLog(s => s.AppendLine(ret));
                return ret;
            });
            #endregion
        }
    }
}
