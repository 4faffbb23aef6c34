/*
 * Holds the license file name that PdfConverter.ConvertToTiff passes to Aspose before each
 * conversion.
 */
namespace tormeTro.Host.Infra.Framework.PDF
{
    public class AsposeLicense
    {
        internal const string ASPOSE_LICENSE_FILE = "Aspose.Total.lic";
    }
}
