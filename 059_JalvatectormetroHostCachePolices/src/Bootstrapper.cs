/*
 * Adds request tracing and debug logging to a Nancy application's pipelines and registers a custom
 * JSON serializer at startup. Before each request it logs the method, caller address, path and
 * post parameters. On error it logs the message and stack trace. After each request it buffers,
 * traces and logs JSON or plain-text bodies. Each hook catches its own exceptions, so a logging
 * failure leaves the response as it is.
 */
using Nancy;
using Nancy.Bootstrapper;
using Nancy.Diagnostics;
using Nancy.Extensions;
using Nancy.TinyIoc;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Formatting;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System.Text;
using System;
using System.Linq;
using Nancy.Configuration;
using Nancy.Hosting.Self;
using System.Diagnostics;
using System.IO;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService;
using Newtonsoft.Json;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class Bootstrapper : DefaultNancyBootstrapper
    {
        private Logger _logger;

        /// <summary>
        /// The base startup runs first, and then the serializer and the three pipeline hooks are
        /// added.
        /// </summary>
        protected override void ApplicationStartup(TinyIoCContainer container, IPipelines pipelines)
        {
            base.ApplicationStartup(container, pipelines);
            
            // Anything that resolves JsonSerializer from this container gets the custom serializer
            // instead.
            container.Register<JsonSerializer, global::tormeTro.Host.Cache.Polices.NancyService.Utils.CustomJsonSerializer>();

            IoC ioc = IoC.GetInstance();

            _logger = JalvaTec.tormeTro.Host.Infra.Framework.Logger.Logger.GetLogger(LogType.Debug);

            /*************************/
            /* BeforeRequest         */
            /*************************/
            pipelines.BeforeRequest.AddItemToStartOfPipeline((ctx) =>
            {
                // This hook sits at the start of BeforeRequest, so it runs ahead of the other
                // before-hooks. Returning null lets Nancy go on to the route.
                try
                {
                    ctx.Trace.TraceLog.WriteLog(s => s.AppendLine(ctx.Request.Path));

                    _logger.DebugFormat("{0} / {1} - {2}", ctx.Request.Url.Scheme.ToUpper(), ctx.Request.Method, ctx.Request.UserHostAddress + ctx.Request.Path);

                    // A null result skips the loop. Each parameter is pretty-printed with
                    // FormatJson and logged as its own entry.
                    var postParameters = NancyUtils.GetPostParameters(ctx.Request);
                    if (postParameters != null)
                    {
                        foreach (var parameter in postParameters)
                        {
                            _logger.DebugFormat("{0} - {1} post parameters: \r\n{2}", ctx.Request.Method, ctx.Request.UserHostAddress + ctx.Request.Path, JsonFormatHelper.FormatJson(parameter));
                        }
                    }

                }
                catch (Exception)
                {
                }

                return null;
            });

            /**************************/
            /* OnError                */
            /**************************/
            pipelines.OnError.AddItemToStartOfPipeline((ctx, ex) =>
            {
                // This hook only records the exception. Returning null leaves the response to
                // later error handlers or to Nancy's default handling.
                try
                {
                    if (ex != null)
                    {
                        _logger.ErrorFormat("Erro em {0} - {1}: \r\nMensagem de erro: {2} \r\nStack Trace: {3} ", ctx.Request.Method,
                            ctx.Request.UserHostAddress + ctx.Request.Path,
                            ex.Message,
                            ex.StackTrace
                        );
                    }
                }
                catch (Exception)
                {
                }

                return null;
            });


                    /**************************/
                    /* AfterRequest           */
                    /**************************/
                    pipelines.AfterRequest.AddItemToEndOfPipeline((ctx) =>
            {
                try
                {
                    var contentType = ctx.Response.ContentType;

                    // A null ContentType throws here, and the catch skips logging. HTML, binary
                    // and other body types are never read.
                    if (contentType.Contains("application/json") || contentType.Contains("text/plain"))
                    {
                        using (var ms = new MemoryStream())
                        {
                            // Runs the response's Contents delegate into a memory buffer so the
                            // body can be read as text.
                            ctx.Response.Contents(ms);
                            var responseContents = Nancy.IO.RequestStream.FromStream(ms).AsString();


                            // Bodies that are empty or only whitespace are neither traced nor
                            // logged.
                            if (!string.IsNullOrWhiteSpace(responseContents))
                            {
                                ctx.Trace.TraceLog.WriteLog(s => s.AppendLine(responseContents));

                                _logger.DebugFormat("{0} - {1} Resposta: \r\n{2}", ctx.Request.Method,
                                    ctx.Request.UserHostAddress + ctx.Request.Path,
                                    JsonFormatHelper.FormatJson(responseContents)
                                );
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Turns on Nancy's diagnostics dashboard and protects it with the configured password.
        /// </summary>
        public override void Configure(INancyEnvironment environment)
        {
            environment.Diagnostics(password: "<diagnostics-password>");
        }
    }


    public class ByteReaderHelper
    {
        /// <summary>
        /// Rewinds to the start, so the stream must be seekable and the caller's position is
        /// ignored. It copies in 16 KB chunks and decodes UTF-8. For 40 KB the reads return 16, 16,
        /// 8 and then 0.
        /// </summary>
        public static string ReadFully(Stream input)
        {
            var buffer = new byte[16 * 1024];
            input.Seek(0, SeekOrigin.Begin);

            using (var stream = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    stream.Write(buffer, 0, read);
                }
                byte[] result = stream.ToArray();
                return Encoding.UTF8.GetString(result);
            }
        }
    }
}
