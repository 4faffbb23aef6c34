/*
 * Exposes user authentication and card registration as HTTP endpoints. Each operation has a GET
 * form, which takes its arguments from URL path segments, and a POST form, which takes them as a
 * JSON array of strings. Every handler writes a trace line with only the device serial number and
 * the other arguments masked, calls a new UserAuthentication instance, traces the returned string,
 * and sends it back as the response. The module keeps no state between requests; all routes are
 * registered once, in the constructor.
 */
using Nancy;
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ServiceProcess;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;


namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class AuthenticationModule : NancyModule
    {


        /// <summary>
        /// Nancy runs this constructor to build the route table, so every route is declared here
        /// and none exists outside it.
        /// </summary>
        public AuthenticationModule()
        {
            // Segments are decoded with UrlSafeHelper.SafeDecode before use, so clients send each
            // value in the form that helper expects, not as raw text.
            this.Get("/JalvaTec/tormeTro/Host/Cache/Authentication/AddCardByUser/{deviceSerialNumber}/{userCredential}/{cardInformation}", (parameters) =>
            {


                // Only the decoded serial reaches the trace; the credential and card segments are
                // written as literal "***" so they never appear in the log.
                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("AddCardByUser/" + UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber) + "/***/***");
                });

                // A fresh instance per request means nothing carries over between calls through
                // this module.
                UserAuthentication userauth =new UserAuthentication();

                // This GET handler has no try/catch, so an exception from decoding or from
                // AddCardByUser goes to Nancy's error handling instead of being returned as text.
                var ret = userauth.AddCardByUser(UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber), UrlSafeHelper.SafeDecode( parameters.userCredential),UrlSafeHelper.SafeDecode( parameters.cardInformation));

                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    // The result is traced before it is returned, so the log pairs each masked
                    // request line with its outcome.
                    s.AppendLine(ret);
                });

                return ret;
            });


            // Same pattern as the GET AddCardByUser route, with two arguments: device serial
            // number and user authentication data.
            this.Get("/JalvaTec/tormeTro/Host/Cache/Authentication/AuthenticateUserToSession/{deviceSerialNumber}/{userAuthentication}", (parameters) =>
            {


                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("AuthenticateUserToSession/" + UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber) + "/***");
                });

                UserAuthentication userauth = new UserAuthentication();

                var ret = userauth.AuthenticateUserToSession(UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber),  UrlSafeHelper.SafeDecode(parameters.userAuthentication));

                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });

                return ret;
            });


            // Mirrors AuthenticateUserToSession but calls AuthenticateUser; the masking and
            // tracing are the same.
            this.Get("/JalvaTec/tormeTro/Host/Cache/Authentication/AuthenticateUser/{deviceSerialNumber}/{userAuthentication}", (parameters) =>
            {


                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("AuthenticateUser/" + UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber) + "/***");
                });

                UserAuthentication userauth = new UserAuthentication();

                var ret =userauth.AuthenticateUser(UrlSafeHelper.SafeDecode(parameters.deviceSerialNumber),  UrlSafeHelper.SafeDecode(parameters.userAuthentication));

                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });

                return ret;
            });



            // In the POST forms the arguments are positional: index 0 is the device serial, 1 the
            // credential, 2 the card information.
            this.Post("/JalvaTec/tormeTro/Host/Cache/Authentication/AddCardByUser", x =>
            {
                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("AddCardByUser/");
                });

                var ret = "";
                try
                {
                    // The first uploaded file, if any, takes priority; the raw body is read only
                    // when the request carries no files.
                    var httpFile = Request.Files.FirstOrDefault();

                    string requestBodyDataAux;


                    if (httpFile != null)
                        requestBodyDataAux = ByteReaderHelper.ReadFully(httpFile.Value);
                    else 
                        requestBodyDataAux= ByteReaderHelper.ReadFully(this.Request.Body);

                    List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(requestBodyDataAux);



                    UserAuthentication userauth = new UserAuthentication();
                    this.Context.Trace.TraceLog.WriteLog(s =>
                    {
                        s.AppendLine("AddCardByUser/" + paramlist[0] + "/***/***");
                    });

                    // A list with fewer than three items, or malformed JSON, throws here or above
                    // and lands in the catch below.
                    ret = userauth.AddCardByUser(paramlist[0], paramlist[1], paramlist[2]);

                    this.Context.Trace.TraceLog.WriteLog(s =>
                    {
                        s.AppendLine(ret);
                    });

                    // On success the handler returns here, so the trace and return after the catch
                    // run only on failure.
                    return ret;
                }
                catch (Exception ex)
                {
                    // The exception message becomes the response body, so callers get text rather
                    // than an error status.
                    ret = ex.Message;
                }

                // Traces the failure message, since the success trace inside the try was never
                // reached.
                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });

                return ret;

            });


            // Same body-source rule as the POST AddCardByUser route, but the file and raw-body
            // cases are written out as separate branches. Both expect at least two array elements.
            this.Post("/JalvaTec/tormeTro/Host/Cache/Authentication/AuthenticateUserToSession", x =>
            {

                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("AuthenticateUserToSession/");
                });

                var ret = "";
                try
                {
                    var httpFile = Request.Files.FirstOrDefault();

                    string requestBodyDataAux;

                    // Within each branch the steps run in the same order: read, deserialize, trace
                    // the masked request, call, trace the result.
                    if (httpFile != null)
                    {
                        requestBodyDataAux = ByteReaderHelper.ReadFully(httpFile.Value);

                        List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(requestBodyDataAux);



                        UserAuthentication userauth = new UserAuthentication();

                        this.Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine("AuthenticateUserToSession/" + paramlist[0] + "/***");
                        });

                        ret = userauth.AuthenticateUserToSession(paramlist[0], paramlist[1]);


                        this.Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine(ret);
                        });

                        return ret;
                    }
                    else
                    {
                        // Unlike the file branch, this one does not return inside itself; it falls
                        // through to the return after the if/else.
                        requestBodyDataAux = ByteReaderHelper.ReadFully(this.Request.Body);

                        List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(requestBodyDataAux);



                        UserAuthentication userauth = new UserAuthentication();

                        this.Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine("AuthenticateUserToSession/" + paramlist[0] + "/***");
                        });

                        ret = userauth.AuthenticateUserToSession(paramlist[0], paramlist[1]);




                        this.Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine(ret);
                        });

                    }




                    // Reached only from the raw-body branch, whose result was already traced, so
                    // the trace after the catch does not run twice.
                    return ret;
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }

                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });

                return ret;

            });
            

            // Same structure as the POST AuthenticateUserToSession route, but it calls
            // AuthenticateUser with paramlist[0] as the device serial and paramlist[1] as the
            // authentication data.
            this.Post("/JalvaTec/tormeTro/Host/Cache/Authentication/AuthenticateUser", x =>
            {
                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("AuthenticateUser/");
                });

                var ret = "";
                try
                {
                    var httpFile = Request.Files.FirstOrDefault();

                    string requestBodyDataAux;

                    if (httpFile != null)
                    {

                        requestBodyDataAux = ByteReaderHelper.ReadFully(httpFile.Value);

                        List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(requestBodyDataAux);



                        UserAuthentication userauth = new UserAuthentication();
                        this.Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine("AuthenticateUser/" + paramlist[0] + "/***");
                        });

                        ret = userauth.AuthenticateUser(paramlist[0], paramlist[1]);

                        this.Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine(ret);
                        });

                        return ret;

                    }
                    else
                    {
                        requestBodyDataAux = ByteReaderHelper.ReadFully(this.Request.Body);

                        List<string> paramlist = JsonConvert.DeserializeObject<List<string>>(requestBodyDataAux);



                        UserAuthentication userauth = new UserAuthentication();
                        this.Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine("AuthenticateUser/" + paramlist[0] + "/***");
                        });

                        ret = userauth.AuthenticateUser(paramlist[0], paramlist[1]);

                        this.Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine(ret);
                        });


                    }

                    // The raw-body branch returns here after tracing its own result; the file
                    // branch has already returned inside its block.
                    return ret;
                }
                catch (Exception ex)
                {
                    // Deserialization failures, too-short arrays and exceptions from
                    // AuthenticateUser all end up here as plain message text.
                    ret = ex.Message;
                }

                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });

                // Only the exception path reaches this return, after the message has been traced.
                return ret;

            });

        }
    }
}
