/*
 * Wraps any exception in a caller-chosen exception type T, prefixing the API class and method
 * names, and, for a WebException carrying a response, appending the server's response body.
 */
using System;
using System.IO;
using System.Net;

namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    public static class WebExceptionHandler
    {
        public static T GetHandledApiException<T>(Exception e, string apiClassName, string apiMethodName) where T : Exception
        {
            var message = "Error in " + apiClassName + " " + apiMethodName + ": " + e.Message;

            if(e is WebException webException && webException.Response != null)
            {
                string serverResponseText = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                message += "\r\n Server response: " + serverResponseText;
            }

            var parameters = new object[] { message, e };
            // T needs a public constructor taking (string, Exception); otherwise
            // Activator.CreateInstance throws.
            return (T)Activator.CreateInstance(typeof(T), parameters);
        }
    }
}
