// Stand-in for Aspose.Pdf (Aspose.PDF for .NET): the Aspose.Pdf.Devices types that 071's
// PdfConverter uses to turn every page of a PDF into one multi-page TIFF. The rendering is handed
// on to Debian's poppler-utils (`pdftoppm -tiff`, one TIFF per page at the given resolution) and
// the pages are joined into the output file by libtiff-tools (`tiffcp`). Unlicensed (see License),
// only the first four pages are rendered, as in the library's evaluation mode.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Aspose.Pdf.Devices
{
    /// <summary>
    /// Compression of the TIFF images.
    /// </summary>
    public enum CompressionType
    {
        /// <summary>Lempel-Ziv-Welch.</summary>
        LZW
    }

    /// <summary>
    /// Bits per pixel of the TIFF images.
    /// </summary>
    public enum ColorDepth
    {
        /// <summary>24-bit RGB.</summary>
        Default
    }

    /// <summary>
    /// Output resolution in dots per inch.
    /// </summary>
    public class Resolution
    {
        public Resolution(int value)
        {
            X = value;
            Y = value;
        }

        public int X { get; set; }

        public int Y { get; set; }
    }

    /// <summary>
    /// Options of the TIFF output.
    /// </summary>
    public class TiffSettings
    {
        public CompressionType Compression { get; set; }

        public ColorDepth Depth { get; set; }
    }

    /// <summary>
    /// A device that turns a whole document into one output file.
    /// </summary>
    public abstract class DocumentDevice
    {
        /// <summary>
        /// Renders <paramref name="document"/> into the file <paramref name="outputFileName"/>.
        /// </summary>
        public abstract void Process(Document document, string outputFileName);
    }

    /// <summary>
    /// Renders every page of a document into one multi-page TIFF file.
    /// </summary>
    public class TiffDevice : DocumentDevice
    {
        private const int EvaluationPageLimit = 4;

        private readonly Resolution _resolution;
        private readonly TiffSettings _settings;

        public TiffDevice(Resolution resolution, TiffSettings settings)
        {
            if (resolution == null)
                throw new ArgumentNullException("resolution");
            if (settings == null)
                throw new ArgumentNullException("settings");
            _resolution = resolution;
            _settings = settings;
        }

        public override void Process(Document document, string outputFileName)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            if (outputFileName == null)
                throw new ArgumentNullException("outputFileName");
            document.ThrowIfDisposed();

            string work = Path.Combine(Path.GetTempPath(), "aspose-tiff-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                List<string> arguments = new List<string> { "-tiff", "-tiffcompression", "lzw", "-rx", _resolution.X.ToString(), "-ry", _resolution.Y.ToString() };
                if (!License.IsLicensed)
                {
                    arguments.Add("-l");
                    arguments.Add(EvaluationPageLimit.ToString());
                }
                arguments.Add(document.FileName);
                arguments.Add(Path.Combine(work, "page"));
                Run("pdftoppm", "poppler-utils", arguments);

                // pdftoppm names the pages page-1.tif, page-2.tif (zero-padded to the page count's width).
                string[] pages = Directory.GetFiles(work, "page-*.tif")
                    .OrderBy(p => int.Parse(Regex.Match(Path.GetFileNameWithoutExtension(p), @"(\d+)$").Value))
                    .ToArray();
                if (pages.Length == 0)
                    throw new InvalidOperationException("The document has no pages to render.");

                string target = Path.GetFullPath(outputFileName);
                if (File.Exists(target))
                    File.Delete(target);

                List<string> join = new List<string> { "-c", "lzw" };
                join.AddRange(pages);
                join.Add(target);
                Run("tiffcp", "libtiff-tools", join);
            }
            finally
            {
                try
                {
                    Directory.Delete(work, true);
                }
                catch (IOException)
                {
                }
            }
        }

        private static void Run(string tool, string package, IEnumerable<string> arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(tool, string.Join(" ", arguments.Select(Quote)))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };

            System.Diagnostics.Process process;
            try
            {
                process = System.Diagnostics.Process.Start(start);
            }
            catch (Win32Exception e)
            {
                throw new InvalidOperationException("'" + tool + "' could not be started (Debian package " + package + ").", e);
            }

            using (process)
            {
                process.StandardOutput.ReadToEndAsync();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("'" + tool + "' failed with exit code " + process.ExitCode + ": " + error.Trim());
            }
        }

        private static string Quote(string argument)
        {
            return "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
