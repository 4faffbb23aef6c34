// Stand-in for Microsoft.Web.Services2 (WSE 2.0): WebServicesClientProtocol, the base of the SOAP
// proxies of 044, 045, 054 and 064 (FilesTransfer, Policies, Credentials, Quotas, ...). It is a
// SoapHttpClientProtocol whose requests carry RequestSoapContext.Attachments and whose responses
// fill ResponseSoapContext.Attachments, framed as DIME (see Dime/DimeMessage.cs for the wire form).
// The attachments stay on RequestSoapContext after a call, so they go out again with the next call
// until the caller clears them. WS-Addressing and WS-Security headers are not added.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using Microsoft.Web.Services2.Dime;

namespace Microsoft.Web.Services2
{
    /// <summary>
    /// A SOAP client over HTTP that sends and receives DIME attachments.
    /// </summary>
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        private readonly SoapContext _requestSoapContext = new SoapContext();

        /// <summary>The context of the next request; its attachments are sent with every call.</summary>
        public SoapContext RequestSoapContext
        {
            get { return _requestSoapContext; }
        }

        /// <summary>The context of the last response received; null before the first one.</summary>
        public SoapContext ResponseSoapContext { get; private set; }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest request = base.GetWebRequest(uri);
            HttpWebRequest http = request as HttpWebRequest;
            return http == null ? request : new SoapWebRequest(http, this);
        }

        internal void SetResponseContext(SoapContext context)
        {
            ResponseSoapContext = context;
        }

        // Buffers the SOAP envelope the protocol writes, then sends it (with the attachments as
        // DIME when there are any) through the real HTTP request.
        private sealed class SoapWebRequest : WebRequest
        {
            private readonly HttpWebRequest _inner;
            private readonly WebServicesClientProtocol _protocol;
            private readonly MemoryStream _envelope = new MemoryStream();

            internal SoapWebRequest(HttpWebRequest inner, WebServicesClientProtocol protocol)
            {
                _inner = inner;
                _protocol = protocol;
            }

            public override string Method
            {
                get { return _inner.Method; }
                set { _inner.Method = value; }
            }

            public override Uri RequestUri
            {
                get { return _inner.RequestUri; }
            }

            public override WebHeaderCollection Headers
            {
                get { return _inner.Headers; }
                set { _inner.Headers = value; }
            }

            public override string ContentType
            {
                get { return _inner.ContentType; }
                set { _inner.ContentType = value; }
            }

            public override long ContentLength
            {
                get { return _envelope.Length; }
                // Unlike HttpWebRequest, which keeps the length it is given, this setter ignores
                // it and the getter reports the size of the buffered envelope. GetResponse then
                // sets the inner request's length from the body it actually sends, which is the
                // DIME message when there are attachments.
                set { }
            }

            public override ICredentials Credentials
            {
                get { return _inner.Credentials; }
                set { _inner.Credentials = value; }
            }

            public override bool UseDefaultCredentials
            {
                get { return _inner.UseDefaultCredentials; }
                set { _inner.UseDefaultCredentials = value; }
            }

            public override bool PreAuthenticate
            {
                get { return _inner.PreAuthenticate; }
                set { _inner.PreAuthenticate = value; }
            }

            public override IWebProxy Proxy
            {
                get { return _inner.Proxy; }
                set { _inner.Proxy = value; }
            }

            public override int Timeout
            {
                get { return _inner.Timeout; }
                set { _inner.Timeout = value; }
            }

            public override string ConnectionGroupName
            {
                get { return _inner.ConnectionGroupName; }
                set { _inner.ConnectionGroupName = value; }
            }

            public override Stream GetRequestStream()
            {
                return new NonClosingStream(_envelope);
            }

            public override IAsyncResult BeginGetRequestStream(AsyncCallback callback, object state)
            {
                return Complete(GetRequestStream(), callback, state);
            }

            public override Stream EndGetRequestStream(IAsyncResult asyncResult)
            {
                return ((System.Threading.Tasks.Task<Stream>)asyncResult).Result;
            }

            public override WebResponse GetResponse()
            {
                List<DimeRecord> records = new List<DimeRecord>();
                foreach (DimeAttachment attachment in _protocol.RequestSoapContext.Attachments)
                {
                    records.Add(new DimeRecord
                    {
                        Id = attachment.Id,
                        Type = attachment.Type,
                        TypeFormat = (int)attachment.TypeFormat,
                        Data = attachment.ReadContent()
                    });
                }

                byte[] body;
                if (records.Count == 0)
                {
                    body = _envelope.ToArray();
                }
                else
                {
                    records.Insert(0, new DimeRecord
                    {
                        Id = "uuid:" + Guid.NewGuid().ToString("D"),
                        Type = DimeRecord.SoapEnvelopeType,
                        TypeFormat = (int)TypeFormat.AbsoluteUri,
                        Data = _envelope.ToArray()
                    });
                    using (MemoryStream dime = new MemoryStream())
                    {
                        DimeMessage.Write(dime, records);
                        body = dime.ToArray();
                    }
                    _inner.ContentType = DimeMessage.ContentType;
                }

                _inner.ContentLength = body.Length;
                using (Stream stream = _inner.GetRequestStream())
                    stream.Write(body, 0, body.Length);

                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)_inner.GetResponse();
                }
                catch (WebException e)
                {
                    HttpWebResponse failed = e.Response as HttpWebResponse;
                    if (failed == null)
                        throw;
                    throw new WebException(e.Message, e.InnerException, e.Status, Receive(failed));
                }
                return Receive(response);
            }

            public override IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
            {
                System.Threading.Tasks.Task<WebResponse> task = System.Threading.Tasks.Task.Run(() => GetResponse());
                System.Threading.Tasks.TaskCompletionSource<WebResponse> completion = new System.Threading.Tasks.TaskCompletionSource<WebResponse>(state);
                task.ContinueWith(t =>
                {
                    if (t.IsFaulted)
                        completion.TrySetException(t.Exception.InnerExceptions);
                    else
                        completion.TrySetResult(t.Result);
                    if (callback != null)
                        callback(completion.Task);
                });
                return completion.Task;
            }

            public override WebResponse EndGetResponse(IAsyncResult asyncResult)
            {
                try
                {
                    return ((System.Threading.Tasks.Task<WebResponse>)asyncResult).Result;
                }
                catch (AggregateException e)
                {
                    throw e.InnerException;
                }
            }

            public override void Abort()
            {
                _inner.Abort();
            }

            private WebResponse Receive(HttpWebResponse response)
            {
                SoapContext context = new SoapContext();
                string contentType = response.ContentType ?? string.Empty;
                if (!contentType.StartsWith(DimeMessage.ContentType, StringComparison.OrdinalIgnoreCase))
                {
                    _protocol.SetResponseContext(context);
                    return response;
                }

                List<DimeRecord> records;
                using (Stream stream = response.GetResponseStream())
                    records = DimeMessage.Read(stream);
                if (records.Count == 0 || records[0].Type != DimeRecord.SoapEnvelopeType)
                    throw new InvalidOperationException("The DIME response does not start with a SOAP envelope.");
                for (int i = 1; i < records.Count; i++)
                    context.Attachments.Add(new DimeAttachment(records[i].Id, records[i].Type, (TypeFormat)records[i].TypeFormat, records[i].Data));
                _protocol.SetResponseContext(context);
                return new SoapWebResponse(response, records[0].Data);
            }

            private static IAsyncResult Complete(Stream stream, AsyncCallback callback, object state)
            {
                System.Threading.Tasks.TaskCompletionSource<Stream> completion = new System.Threading.Tasks.TaskCompletionSource<Stream>(state);
                completion.SetResult(stream);
                if (callback != null)
                    callback(completion.Task);
                return completion.Task;
            }
        }

        // The HTTP response of a DIME message, shown to the protocol as the SOAP envelope alone.
        private sealed class SoapWebResponse : WebResponse
        {
            private readonly HttpWebResponse _inner;
            private readonly byte[] _envelope;
            private readonly WebHeaderCollection _headers = new WebHeaderCollection();

            internal SoapWebResponse(HttpWebResponse inner, byte[] envelope)
            {
                _inner = inner;
                _envelope = envelope;
                foreach (string name in inner.Headers.AllKeys)
                    _headers[name] = inner.Headers[name];
                _headers[HttpResponseHeader.ContentType] = ContentType;
                _headers[HttpResponseHeader.ContentLength] = envelope.Length.ToString();
            }

            public override string ContentType
            {
                // Unlike HttpWebResponse, which reports the server's Content-Type header, this
                // always reports text/xml, even when the server answered application/dime. The
                // protocol therefore parses the extracted envelope as plain SOAP, and the setter
                // ignores any value it is given.
                get { return "text/xml; charset=utf-8"; }
                set { }
            }

            public override long ContentLength
            {
                get { return _envelope.Length; }
                set { }
            }

            public override WebHeaderCollection Headers
            {
                get { return _headers; }
            }

            public override Uri ResponseUri
            {
                get { return _inner.ResponseUri; }
            }

            public override Stream GetResponseStream()
            {
                return new MemoryStream(_envelope, false);
            }

            public override void Close()
            {
                _inner.Close();
            }
        }

        // The protocol closes the request stream after writing the envelope; the buffer must
        // outlive that.
        private sealed class NonClosingStream : Stream
        {
            private readonly Stream _inner;

            internal NonClosingStream(Stream inner)
            {
                _inner = inner;
            }

            public override bool CanRead
            {
                get { return false; }
            }

            public override bool CanSeek
            {
                get { return false; }
            }

            public override bool CanWrite
            {
                get { return true; }
            }

            public override long Length
            {
                get { return _inner.Length; }
            }

            public override long Position
            {
                get { return _inner.Position; }
                set { throw new NotSupportedException(); }
            }

            public override void Flush()
            {
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                throw new NotSupportedException();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                _inner.Write(buffer, offset, count);
            }
        }
    }
}
