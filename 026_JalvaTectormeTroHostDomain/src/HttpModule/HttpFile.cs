using System.IO;

namespace JalvaTec.tormeTro.Host.Domain.HttpModule
{
    /// <summary>
    /// Represents an uploaded file.
    /// </summary>
    public class HttpFile
    {
        /// <summary>
        /// Stream value.
        /// </summary>
        public Stream Value { get; set; }

        /// <summary>
        /// Content type.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// File name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Key;
        /// </summary>
        public string Key { get; set; }
    }
}
