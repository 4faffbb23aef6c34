/*
 * Nancy serializer that writes any non-string model as JSON through JsonHelper with the invariant
 * culture. For a string model it writes nothing.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Nancy;
using Nancy.Responses.Negotiation;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;

namespace JalvaTec.tormeTro.Host.DS.SyncApi
{
    public class CustomJsonSerializer : ISerializer
    {        
        public bool CanSerialize(MediaRange mediaRange)
        {
            // Accepts every media range, so Nancy can pick it whatever content type is asked for.
            return true;
        }

        public IEnumerable<string> Extensions { get; }

        public void Serialize<TModel>(MediaRange mediaRange, TModel model, Stream outputStream)
        {
            if (model is string)
                return;

            // UTF-8 without a BOM, and leaveOpen set to true, so disposing the writer does not
            // close Nancy's output stream.
            using (var writer = new StreamWriter(outputStream, new UTF8Encoding(false), 1024, true))
            {
                writer.Write(JsonHelper.Serialize(model, CultureInfo.InvariantCulture, true, true));
                writer.Flush();
            }
        }
    }
}
