/*
 * Performs one HTTP request against a fixed URL and returns the response body as a string. The
 * constructors set the URL and optional user, password and cookies. RawPostVars decides the
 * method: GET when empty, otherwise a POST with an XML body. RequestHTML attaches the cookies, the
 * body and Basic credentials, then reads the whole response.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    public class HttpInspector
    {
        private string _url;
        private string _user;
        private string _pass;
        private string _rawPostVars;
        /// <summary>
        /// Each cookie's Domain is overwritten with the request host at send time, so the Cookie
        /// objects passed in are changed.
        /// </summary>
        public Cookie[] Cookies { get; set; }
        public HttpInspector(string url, string user, string pass)
        {
            this._pass = pass;
            this._url = url;
            this._user = user;
            // An empty string here keeps the request a GET until RawPostVars is set.
            this._rawPostVars = "";
        }

        public HttpInspector(string url)
        {
            this._url = url;
            this._pass = "";
            this._user = "";
            this._rawPostVars = "";
        }

        public HttpInspector(string url, params Cookie[] cookies)
            : this(url)
        {
            Cookies = cookies;
        }

        public string Url
        {
            get { return _url; }
        }

        public string User
        {
            get { return _user; }
        }

        public string Password
        {
            get { return _pass; }
        }

        public string RawPostVars
        {
            get { return _rawPostVars; }
            set { _rawPostVars = value; }
        }

        public string RequestHTML()
        {
            // Create the web request  
            HttpWebRequest request;
            try
            {
                request = WebRequest.Create(_url) as HttpWebRequest;
            }
            catch (Exception ex)
            {
                // Creation failures are rethrown as a plain Exception that carries only the
                // original message.
                throw new Exception("Erro ao criar URL. Description: " + ex.Message);
            }

            request.AllowAutoRedirect = true;
            request.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/msword, application/vnd.ms-powerpoint, application/vnd.ms-excel, */*";

            // Get or set any cookies before request  
            if (Cookies != null)
            {
                request.CookieContainer = new CookieContainer();
                
                foreach (var a in Cookies)
                {
                    a.Domain = request.RequestUri.Host;
                    request.CookieContainer.Add(a);
                }
                
            }

            // Processo de envio de XML
            if (_rawPostVars.Length > 0)
            {
                request.Method = "POST";
                request.ContentType = "text/xml; charset=us-ascii";

                byte[] streamrequest = System.Text.Encoding.ASCII.GetBytes(_rawPostVars);
        
                request.ContentLength = streamrequest.Length;
                Stream newStream = request.GetRequestStream();
                newStream.Write(streamrequest, 0, streamrequest.Length);

                newStream.Close();
            }
            
            CredentialCache credentialCache = new CredentialCache();
            // Basic credentials are registered for this URL only. Without a user, an empty
            // NetworkCredential is used.
            if (!string.IsNullOrEmpty(_user))
                credentialCache.Add(new Uri(_url), "Basic", new NetworkCredential(_user, _pass));
            else
                credentialCache.Add(new Uri(_url), "Basic", new NetworkCredential());

            request.Credentials = credentialCache;

            // Get response  
            HttpWebResponse response;
            try
            {
                response = request.GetResponse() as HttpWebResponse;
            }
            catch (Exception ex)
            {
                // Failures and HTTP error statuses from GetResponse are rethrown as a plain
                // Exception with the original message.
                throw new Exception("Erro ao criar HttpWebResponse. Description: " + ex.Message);
            }
            // Get the response stream
            Stream RStream = response.GetResponseStream();
            byte[] bbb = new byte[256];
            int rt;
            string sss = "";
            do
            {
                // Reads 256-byte chunks until Read returns 0 and decodes each chunk as UTF-8
                // before appending it.
                rt = RStream.Read(bbb, 0, 256);
                sss += System.Text.Encoding.UTF8.GetString(bbb, 0, rt);
            } while (rt > 0);
            RStream.Close();
            return sss;
        }
    }
}
