/*
 * Serves user, group, domain and membership lookups over HTTP by passing each request to a new
 * UsersManager and returning its result as the response body. GET routes take their arguments from
 * URL segments, each passed through UrlSafeHelper.SafeDecode. POST routes take them by position
 * from a JSON array of strings, read from the first uploaded file or else the raw request body.
 * Every route logs the request and then the result to the request's trace log. On success,
 * membership checks answer "1" or "0", and POST routes turn any exception into its message text as
 * the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using Nancy;
using Jalvatec.tormetro.Host.Cache.Polices.NancyService;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class UsersManagerModule : NancyModule
    {
        /// <summary>
        /// Nancy registers all routes here when it builds the module. No state is shared between
        /// requests, since each handler creates its own manager object.
        /// </summary>
        public UsersManagerModule()
        {

            // Takes no arguments and returns the manager's string unchanged.
            Get<string>("/JalvaTec/tormeTro/Host/Cache/UsersManager/GetDomains/", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetDomains"); });
                UsersManager f = new UsersManager();
                string ret = f.GetDomains();
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret); });
                return ret;
            });

            // Each segment is decoded twice, once for the log line and once for the call. A change
            // to decoding must be made in both places to keep the log matching the arguments
            // actually used.
            Get<object>("/JalvaTec/tormeTro/Host/Cache/UsersManager/GetUsers/{domains}/{filter}", parameters =>
            {
                UsersManager f = new UsersManager();
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetUsers/" + UrlSafeHelper.SafeDecode(parameters.domains) + "/" + UrlSafeHelper.SafeDecode(parameters.filter)); });
                var ret = f.GetUsers(UrlSafeHelper.SafeDecode(parameters.domains), UrlSafeHelper.SafeDecode(parameters.filter));
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret); });
                return ret;
            });

            Get<object>("/JalvaTec/tormeTro/Host/Cache/UsersManager/GetGroups/{domains}/{filter}", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetGroups/" + UrlSafeHelper.SafeDecode(parameters.domains) + "/" + UrlSafeHelper.SafeDecode(parameters.filter)); });
                UsersManager f = new UsersManager();
                var ret = f.GetGroups(UrlSafeHelper.SafeDecode(parameters.domains), UrlSafeHelper.SafeDecode(parameters.filter));
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret); });
                return ret;
            });

            // The three-segment membership check calls the three-argument IsMember, so no alias
            // flag is passed.
            Get<object>("/JalvaTec/tormeTro/Host/Cache/UsersManager/IsMember/{domain}/{group}/{userLogon}", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("IsMember" + UrlSafeHelper.SafeDecode(parameters.domain) + "/" + UrlSafeHelper.SafeDecode(parameters.group) + "/" + UrlSafeHelper.SafeDecode(parameters.userLogon)); });
                UsersManager f = new UsersManager();
                var ret = f.IsMember(UrlSafeHelper.SafeDecode(parameters.domain), UrlSafeHelper.SafeDecode(parameters.group), UrlSafeHelper.SafeDecode(parameters.userLogon));
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret.ToString()); });
                // Convert.ToByte maps true to 1 and false to 0, so the body is the text "1" or "0"
                // rather than "True" or "False".
                return Convert.ToByte(ret).ToString();
            });
                
            // Nancy matches this route only when a fourth segment is present, so it does not
            // overlap the three-segment route above.
            Get<object>("/JalvaTec/tormeTro/Host/Cache/UsersManager/IsMember/{domain}/{group}/{userLogon}/{useUserAliases}", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("IsMember" + UrlSafeHelper.SafeDecode(parameters.domain) + "/" + UrlSafeHelper.SafeDecode(parameters.group) + "/" + UrlSafeHelper.SafeDecode(parameters.userLogon)); });
                bool useUserAliases = false;
                // The flag is parsed from the raw segment without SafeDecode. bool.TryParse
                // accepts "true" or "false" in any letter case, while text such as "1" or "yes"
                // fails and leaves useUserAliases false.
                bool.TryParse(parameters.useUserAliases, out useUserAliases);
                UsersManager f = new UsersManager();
                var ret = f.IsMember(UrlSafeHelper.SafeDecode(parameters.domain), UrlSafeHelper.SafeDecode(parameters.group), UrlSafeHelper.SafeDecode(parameters.userLogon), useUserAliases);
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret.ToString()); });
                return Convert.ToByte(ret).ToString();
            });

            Get<object>("/JalvaTec/tormeTro/Host/Cache/UsersManager/GetUserByEmail/{UserEmail}", parameters =>
            {
                UsersManager f = new UsersManager();
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetUserByEmail/" + UrlSafeHelper.SafeDecode(parameters.UserEmail)); });
                var ret = f.GetUserByEmail(UrlSafeHelper.SafeDecode(parameters.UserEmail));
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret); });
                return ret;
            });

            // Uses UserManager rather than UsersManager and serializes its result to JSON with
            // Newtonsoft, whereas the other routes return the manager's value directly.
            Get<string>("/JalvaTec/tormeTro/Host/Cache/UsersManager/GetUserAliases", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetUserAliases/"); });
                UserManager f = new UserManager();
                string ret = Newtonsoft.Json.JsonConvert.SerializeObject(f.GetUserAliases());
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret); });
                return ret;
            });


            // POST form of the GET GetDomains route, with the same behaviour.
            Post<string>("/JalvaTec/tormeTro/Host/Cache/UsersManager/GetDomains/", parameters =>
            {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetDomains"); });
                UsersManager f = new UsersManager();
                string ret = f.GetDomains();
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret); });
                return ret;
            });

            // Expects a body such as ["domainA","smi"]. Element 0 is passed as the domains
            // argument and element 1 as the filter, the same order as the GET route's segments.
            Post<string>("/JalvaTec/tormeTro/Host/Cache/UsersManager/GetUsers", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetUsers/"); });
                var ret = "";
                try
                {
                    // A multipart upload takes precedence and its first file's stream is read as
                    // the JSON text; otherwise the whole request body stream is read.
                    var file = Request.Files.FirstOrDefault();
                    string body;
                    if (file != null)
                        body = ByteReaderHelper.ReadFully(file.Value);
                    else
                        body = ByteReaderHelper.ReadFully(Request.Body);
                    // A body that is not a JSON array of strings makes deserialization throw, and
                    // an array with fewer than two entries throws when indexed. In both cases the
                    // catch below returns the exception message.
                    List<string> paramlist = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(body);
                    Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetUsers/" + paramlist[0] + "/" + paramlist[1]); });
                    UsersManager f = new UsersManager();
                    ret = f.GetUsers(paramlist[0], paramlist[1]);
                }
                catch (Exception ex)
                {
                    // The message is returned as an ordinary string result, so callers get error
                    // text in the same form as a successful answer.
                    ret = ex.Message;
                }
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret); });
                return ret;
            });

            // Same body layout as GetUsers: element 0 is the domains argument and element 1 the
            // filter.
            Post<string>("/JalvaTec/tormeTro/Host/Cache/UsersManager/GetGroups", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetGroups/"); });
                var ret = "";
                try
                {
                    var file = Request.Files.FirstOrDefault();
                    string body;
                    if (file != null)
                        body = ByteReaderHelper.ReadFully(file.Value);
                    else
                        body = ByteReaderHelper.ReadFully(Request.Body);
                    List<string> paramlist = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(body);
                    Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetGroups/" + paramlist[0] + "/" + paramlist[1]); });
                    UsersManager f = new UsersManager();
                    ret = f.GetGroups(paramlist[0], paramlist[1]);
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret); });
                return ret;
            });

            // Body is ["domain","group","userLogon"] with an optional fourth element for the alias
            // flag, for example ["dom","admins","user1","true"].
            Post<string>("/JalvaTec/tormeTro/Host/Cache/UsersManager/IsMember", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("IsMember/"); });
                var ret = "";
                try
                {
                    var file = Request.Files.FirstOrDefault();
                    string body;
                    if (file != null)
                        body = ByteReaderHelper.ReadFully(file.Value);
                    else
                        body = ByteReaderHelper.ReadFully(Request.Body);
                    List<string> paramlist = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(body);
                    bool useUserAliases = false;
                    // Only a fourth element can turn aliases on, and exactly three entries leave
                    // the flag false. Fewer than three entries throw when indexed for the IsMember
                    // call, and the catch reports it.
                    if (paramlist.Count > 3)
                    {
                        Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("IsMember/" + paramlist[0] + "/" + paramlist[1] + "/" + paramlist[2] + "/" + paramlist[3]); });
                        bool.TryParse(paramlist[3], out useUserAliases);
                    }
                    else
                    {
                        Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("IsMember/" + paramlist[0] + "/" + paramlist[1] + "/" + paramlist[2]); });
                    }
                    UsersManager f = new UsersManager();
                    // Encodes the result as "1" or "0", the same as the GET membership routes.
                    ret = Convert.ToByte(f.IsMember(paramlist[0], paramlist[1], paramlist[2], useUserAliases)).ToString();
                }
                catch (Exception ex)
                {
                    // An unparsable body or too few entries reaches here, and the exception text
                    // replaces the "1"/"0" answer.
                    ret = ex.Message ;
                }
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret); });
                return ret;
                
            });

            // Body is a one-element array holding the email address. Any elements after the first
            // are ignored.
            Post<string>("/JalvaTec/tormeTro/Host/Cache/UsersManager/GetUserByEmail", x =>
            {
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetUserByEmail/"); });
                var ret = "";
                try
                {
                    var file = Request.Files.FirstOrDefault();
                    string body;
                    if (file != null)
                        body = ByteReaderHelper.ReadFully(file.Value);
                    else
                        body = ByteReaderHelper.ReadFully(Request.Body);
                    List<string> paramlist = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(body);
                    // An empty array throws on this index, and the catch returns the message.
                    Context.Trace.TraceLog.WriteLog(s => { s.AppendLine("GetUserByEmail/" + paramlist[0]); });
                    UsersManager f = new UsersManager();
                    ret = f.GetUserByEmail(paramlist[0]);
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }
                // Runs after the try/catch, so both a result and an error message are logged
                // before the response is returned.
                Context.Trace.TraceLog.WriteLog(s => { s.AppendLine(ret); });
                return ret;
            });
        }

        
    }
}
