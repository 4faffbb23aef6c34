/*
 * Reads an XML file, keeps its full text in XmlContent and collects each leaf element outside the
 * top-level fields element as a key/value pair in XmlTags.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public class ScanFlowXmlContent
    {
        public string XmlContent { get; set; }
        public List<ScanFlowXmlTagData> XmlTags { get; set; }

        public ScanFlowXmlContent()
        {
            XmlTags = new List<ScanFlowXmlTagData>();
        }

        public void LoadXmlContent(FileInfo fileInfo)
        {
            XDocument doc = XDocument.Load(fileInfo.FullName);
            // Parsing a copy of the text lets the fields element be removed for tag collection
            // while XmlContent still holds the whole document.
            XElement orig = XElement.Parse(doc.ToString());
            orig.Element("fields").Remove();
            var nodes = orig
                        .DescendantNodes()
                        .OfType<XElement>()
                        .Where(node => node.Elements().Count() < 1);

            XmlContent = doc.ToString();

            foreach (XElement node in nodes)
            {
                XmlTags.Add(new ScanFlowXmlTagData() { Key = node.Name.ToString(), Value = node.Value });
            }

        }
    }

    public class ScanFlowXmlTagData
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
