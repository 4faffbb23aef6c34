// Stand-in for Aspose.Pdf (Aspose.PDF for .NET): the PDF document that 071's PdfConverter opens
// and hands to a TiffDevice. The pages are rendered by Debian's poppler-utils (see TiffDevice).
using System;
using System.IO;

namespace Aspose.Pdf
{
    /// <summary>
    /// A PDF document opened from a file.
    /// </summary>
    public sealed class Document : IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// Opens the PDF file <paramref name="filename"/>.
        /// </summary>
        public Document(string filename)
        {
            if (filename == null)
                throw new ArgumentNullException("filename");
            if (!File.Exists(filename))
                throw new FileNotFoundException("Could not find file '" + filename + "'.", filename);

            byte[] head = new byte[5];
            using (FileStream stream = File.OpenRead(filename))
            {
                if (stream.Read(head, 0, head.Length) != head.Length ||
                    head[0] != '%' || head[1] != 'P' || head[2] != 'D' || head[3] != 'F' || head[4] != '-')
                {
                    throw new InvalidDataException("'" + filename + "' is not a PDF file.");
                }
            }
            FileName = Path.GetFullPath(filename);
        }

        internal string FileName { get; private set; }

        internal void ThrowIfDisposed()
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().FullName);
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }
}
