using System.IO;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.Infra
{
    /// <summary>
    /// Converts a PDF file to TIFF and returns the output file.
    /// </summary>
    public interface IPdfConverter
    {
        FileInfo ConvertToTiff(string inputFile, string outputPath);
    }
}
