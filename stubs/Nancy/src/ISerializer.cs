// Stand-in for Nancy 2.x: ISerializer, the body serializers Nancy picks by media range, and the
// factory that picks them.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nancy.Responses.Negotiation;

namespace Nancy
{
    public interface ISerializer
    {
        /// <summary>
        /// Whether this serializer writes the given media range.
        /// </summary>
        bool CanSerialize(MediaRange mediaRange);

        /// <summary>
        /// File extensions this serializer answers for.
        /// </summary>
        IEnumerable<string> Extensions { get; }

        void Serialize<TModel>(MediaRange mediaRange, TModel model, Stream outputStream);
    }

    public interface ISerializerFactory
    {
        /// <summary>
        /// The serializer for the media range, or null when none writes it.
        /// </summary>
        ISerializer GetSerializer(MediaRange mediaRange);
    }

    /// <summary>
    /// Picks the first serializer that writes a media range. The application's own serializers
    /// (those registered in its container or found in its assemblies) come before Nancy's.
    /// </summary>
    public class DefaultSerializerFactory : ISerializerFactory
    {
        private readonly IList<ISerializer> _serializers;

        public DefaultSerializerFactory(IEnumerable<ISerializer> serializers)
        {
            _serializers = serializers.Where(s => s != null).ToList();
        }

        public ISerializer GetSerializer(MediaRange mediaRange)
        {
            return _serializers.FirstOrDefault(s => s.CanSerialize(mediaRange));
        }
    }
}
