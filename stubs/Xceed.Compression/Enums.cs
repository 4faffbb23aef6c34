// Stand-in for Xceed.Compression (Xceed Compression for .NET): the method and level that 040's
// Manager passes to XceedCompressedStream.Compress.
namespace Xceed.Compression
{
    /// <summary>
    /// Compression method of a compressed block.
    /// </summary>
    public enum CompressionMethod
    {
        /// <summary>Deflate (RFC 1951).</summary>
        Deflated = 8
    }

    /// <summary>
    /// Compression level, from fastest to smallest output.
    /// </summary>
    public enum CompressionLevel
    {
        /// <summary>Smallest output.</summary>
        Highest = 9
    }
}
