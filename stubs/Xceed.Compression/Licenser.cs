// Stand-in for Xceed.Compression (Xceed Compression for .NET): the licence-key holders that 040's
// Manager sets before every compress/decompress call. The key the code gives (a placeholder) is
// kept as given; this stand-in neither accepts nor rejects any key.
namespace Xceed.Compression
{
    /// <summary>
    /// Holds the licence key of the compression component.
    /// </summary>
    public static class Licenser
    {
        /// <summary>
        /// The licence key set by the caller, kept as it was given.
        /// </summary>
        public static string LicenseKey { get; set; }
    }
}

namespace Xceed.Compression.Formats
{
    /// <summary>
    /// Holds the licence key of the compression-formats component.
    /// </summary>
    public static class Licenser
    {
        /// <summary>
        /// The licence key set by the caller, kept as it was given.
        /// </summary>
        public static string LicenseKey { get; set; }
    }
}
