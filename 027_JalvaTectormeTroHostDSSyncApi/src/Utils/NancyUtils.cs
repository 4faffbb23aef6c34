/*
 * Extension method that reads a Nancy request's payload as text. Both the request log and the
 * certificate upload use it.
 */
using System.Linq;
using Nancy;
using Nancy.Extensions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Utils
{
    public static class NancyUtils
    {
        public static string GetRawPostContent(this Request request)
        {
            // The first uploaded file takes precedence over the body and any other files are
            // ignored. With no file, the whole body is converted instead.
            var file = request.Files.FirstOrDefault();
            string content;
            if (file != null)
                content = ByteConversionHelper.WriteToString(file.Value);
            else
                content = ByteConversionHelper.WriteToString(request.Body);
            return content;
        }
    }
}
