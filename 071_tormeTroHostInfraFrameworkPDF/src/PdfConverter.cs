using Aspose.Pdf;
using Aspose.Pdf.Devices;
using System;
using System.IO;

namespace tormeTro.Host.Infra.Framework.PDF
{
    /// <summary>
    /// Classe responsável pela conversão de PDF.
    /// </summary>
    public class PdfConverter : JalvaTec.tormeTro.Host.Domain.Interfaces.Infra.IPdfConverter
    {
        /// <summary>
        /// Método responsável por converter PDF para TIFF.
        /// </summary>
        /// <param name="inputFile">Arquivo de entrada (PDF).</param>
        /// <param name="outputPath">Diretório de destino (TIFF).</param>
        /// <returns>Objeto que representa o arquivo de saída.</returns>
        public FileInfo ConvertToTiff(string inputFile, string outputPath)
        {
            //Seta a licença para o componente do ASPOSE.
            License license = new License();
            // The license is applied on every call, before the Document is opened, so rendering
            // always runs under it.
            license.SetLicense(AsposeLicense.ASPOSE_LICENSE_FILE);
            //Inicializa o objeto para o arquivo de origem.
            FileInfo fileInfo = new FileInfo(inputFile);
            //Verifica se o arquivo de origem é do formato PDF.
            if (!fileInfo.Extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
            {
                // Only the extension is checked, case-insensitively, so "A.PDF" passes and the
                // file's content is never inspected. This throws before the output name is built
                // or the input is opened.
                throw new FormatException("Arquivo de origem em um formato inválido.");
            }
            //Resolução para a geração do arquivo TIFF.
            int resolution = 300;
            //Concatena o caminho de destino com o novo nome do arquivo TIFF
            //que será gerado.
            string outputFile = Path.Combine(outputPath, Path.ChangeExtension(fileInfo.Name, ".tiff"));
            // The output keeps the input's base name in the destination folder, for example
            // "report.pdf" with "C:\out" gives "C:\out\report.tiff". All pages go into that one
            // file. The using block disposes the Document even if Process throws.
            using (Document pdfDoc = new Document(inputFile))
            {
                //Cria os parâmetros da resolução.
                Resolution resolutionObj = new Resolution(resolution);
                //Cria os parâmetros para geração do arquivo TIFF.
                TiffSettings tiffSettings = new TiffSettings()
                {
                    //Especifica o tipo da compressão.
                    Compression = CompressionType.LZW,
                    //Especifica a quantidade de BITS por pixel.
                    Depth = ColorDepth.Default,
                };
                //Cria o objeto que executa a impressão.
                DocumentDevice device = new TiffDevice(resolutionObj, tiffSettings);
                //Processa o documento PDF.
                device.Process(pdfDoc, outputFile);
            }
            //Retorna um objeto que representa o arquivo de saída.
            return new FileInfo(outputFile);
        }
    }
}
