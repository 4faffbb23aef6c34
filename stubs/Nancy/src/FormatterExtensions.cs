// Stand-in for Nancy 2.x: IResponseFormatter (the module's Response property) and its AsJson /
// AsText helpers. AsJson writes through the serializer picked for application/json, so an
// application's own ISerializer (or its Newtonsoft JsonSerializer) is the one used.
using System;
using System.Text;
using Nancy.Configuration;
using Nancy.Responses;

namespace Nancy
{
    public interface IResponseFormatter
    {
        NancyContext Context { get; }

        ISerializerFactory SerializerFactory { get; }

        INancyEnvironment Environment { get; }

        string RootPath { get; }
    }

    public class DefaultResponseFormatter : IResponseFormatter
    {
        public DefaultResponseFormatter(string rootPath, NancyContext context, ISerializerFactory serializerFactory,
            INancyEnvironment environment)
        {
            RootPath = rootPath;
            Context = context;
            SerializerFactory = serializerFactory;
            Environment = environment;
        }

        public NancyContext Context { get; private set; }

        public ISerializerFactory SerializerFactory { get; private set; }

        public INancyEnvironment Environment { get; private set; }

        public string RootPath { get; private set; }
    }

    public static class FormatterExtensions
    {
        public static Response AsJson<TModel>(this IResponseFormatter formatter, TModel model, HttpStatusCode statusCode = HttpStatusCode.OK)
        {
            var serializer = formatter.SerializerFactory.GetSerializer("application/json");
            if (serializer == null)
                throw new InvalidOperationException("No serializer writes application/json.");
            return new JsonResponse<TModel>(model, serializer, formatter.Environment) { StatusCode = statusCode };
        }

        public static Response AsText(this IResponseFormatter formatter, string contents, string contentType)
        {
            return new TextResponse(contents, contentType);
        }

        public static Response AsText(this IResponseFormatter formatter, string contents, Encoding encoding)
        {
            return new TextResponse(contents, encoding: encoding);
        }

        public static Response AsText(this IResponseFormatter formatter, string contents)
        {
            return new TextResponse(contents);
        }
    }
}
