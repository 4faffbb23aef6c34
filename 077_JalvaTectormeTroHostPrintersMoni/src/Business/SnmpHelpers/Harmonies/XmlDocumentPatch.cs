/*
 * Harmony prefix that replaces HPXmlHelper.GetXMl, building an XmlDocument from one of three
 * stored byte arrays picked by a case-insensitive match on the requested path. The bytes are
 * decoded as Latin-1 and assigned to InnerXml, so the selected array must hold well-formed XML.
 */
using HarmonyLib;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Text;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies
{
    [HarmonyPatch(typeof(HPXmlHelper), "GetXMl")]
    public class XmlDocumentPatch
    {
        public static byte[] ProductUsageDyn;
        public static byte[] ConsumableConfigDyn;
        public static byte[] ProductConfigDyn;
        static bool Prefix(ref XmlDocument __result, string xnmlPath)
        {
            var xmlDocument = new XmlDocument();
            // Checks run in order and the first match wins; for example, a path ending in
            // ProductConfigDyn.xml fails the first two tests and takes ProductConfigDyn.
            if (xnmlPath.ToLower().Contains("productusagedyn"))
            {
                xmlDocument.InnerXml = Encoding.GetEncoding(28591).GetString(ProductUsageDyn);
            }
            else if (xnmlPath.ToLower().Contains("consumableconfigdyn"))
            {
                xmlDocument.InnerXml = Encoding.GetEncoding(28591).GetString(ConsumableConfigDyn);
            }
            else if (xnmlPath.ToLower().Contains("productconfigdyn"))
            {
                xmlDocument.InnerXml = Encoding.GetEncoding(28591).GetString(ProductConfigDyn);
            }

            // A path matching none of the three names yields an empty XmlDocument, not null.
            __result = xmlDocument;
            return false;
        }
    }
}
