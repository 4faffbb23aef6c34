/*
 * Builds a minimal two-page PDF by hand and checks that converting it to TIFF fails with
 * FileNotFoundException when no component licence file is present. No TIFF is left behind.
 */
using System.IO;
using System.Text;
using Antares.Tests;
using tormeTro.Host.Infra.Framework.PDF;
using Xunit;

namespace HostServices.Tests
{
    public class PdfConverterTests
    {
        /// <summary>
        /// A PDF of two empty A4 pages.
        /// </summary>
        private static string TwoPagePdf(string folder)
        {
            // Objects are numbered from their index plus one: catalog 1, page tree 2, pages 3 and
            // 4, which the references inside them use.
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R 4 0 R] /Count 2 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new StringBuilder();
            for (int i = 0; i < objects.Length; i++)
            {
                // Each cross-reference entry is exactly 20 bytes (10-digit offset, space, 5-digit
                // generation, space, n, space, newline). The offset is taken before the object is
                // appended, so object 1 gets 0000000009, the length of "%PDF-1.4\n".
                offsets.AppendFormat("{0:D10} 00000 n \n", pdf.Length);
                pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
            }
            // Start of the xref table, written after startxref.
            int xref = pdf.Length;
            // Size is 5, the four objects plus the free entry 0 that heads the table.
            pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n{1}trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{2}\n%%EOF\n",
                objects.Length + 1, offsets, xref);
            string file = Path.Combine(folder, "two-pages.pdf");
            // ASCII keeps character counts equal to byte offsets, which the xref entries rely on.
            File.WriteAllText(file, pdf.ToString(), Encoding.ASCII);
            return file;
        }

        [Fact]
        public void ConversionStopsWithoutTheComponentLicence()
        {
            string folder = Path.Combine(HostEnvironment.WorkFolder, "pdf");
            Directory.CreateDirectory(folder);

            // No Aspose.Total.lic is installed, so the licence the converter applies first is refused.
            Assert.Throws<FileNotFoundException>(() => new PdfConverter().ConvertToTiff(TwoPagePdf(folder), folder));
            // The failure must come before any page is written.
            Assert.Empty(Directory.GetFiles(folder, "*.tiff"));
        }
    }
}
