/*
 * These tests drive XmlManipulation on short XML strings and files. Edits such as a new tag value
 * or attribute are first recorded on the instance, and a later ProcessXML call applies all of them
 * to the text it is given. IsValidSchema checks text against the schema file named by UrlPath, so
 * UrlPath has to be set first. The other tests cover DeleteTag, the Read loop that
 * ExecuteXMLReader sets up, and XML that starts with a declaration.
 */
using System.Collections.Generic;
using System.IO;
using Pollux.Parser;
using Xunit;

namespace Metadata.Tests
{
    public class PolluxParserTests
    {
        /// <summary>
        /// Quantity is an xs:positiveInteger, whose smallest value is 1, so the document with 0
        /// fails validation and the one with 3 passes.
        /// </summary>
        private const string Schema =
            "<?xml version=\"1.0\"?><xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"Order\"><xs:complexType><xs:sequence>" +
            "<xs:element name=\"Item\" type=\"xs:string\"/><xs:element name=\"Quantity\" type=\"xs:positiveInteger\"/>" +
            "</xs:sequence></xs:complexType></xs:element></xs:schema>";

        [Fact]
        public void ProcessXML_UpdatesAValueInAnXmlFile_AndTheResultValidatesAgainstTheSchema()
        {
            string folder = TestFolder.Create();
            string xsd = Path.Combine(folder, "order.xsd");
            string xml = Path.Combine(folder, "order.xml");
            File.WriteAllText(xsd, Schema);
            File.WriteAllText(xml, "<Order><Item>Toner</Item><Quantity>0</Quantity></Order>");

            var xman = new XmlManipulation();
            xman.UrlPath = xsd;
            Assert.False(xman.IsValidSchema(File.ReadAllText(xml)));

            // This only records the change; nothing in the file changes until ProcessXML runs on
            // its text.
            xman.UpdateTagValue("Quantity", "3");
            File.WriteAllText(xml, xman.ProcessXML(File.ReadAllText(xml)));

            string edited = File.ReadAllText(xml);
            Assert.Equal("<Order><Item>Toner</Item><Quantity>3</Quantity></Order>", edited);
            Assert.True(xman.IsValidSchema(edited));
        }

        [Fact]
        public void Read_StepsPastAGroupElementWithNoText()
        {
            var xman = new XmlManipulation();
            xman.ExecuteXMLReader("<List><Item></Item><Item>b</Item></List>", "List", "Item");

            var read = new List<string>();
            // The cap of five ends the loop even if Read never returns false, so a reader that
            // keeps returning the same item fails the assertion instead of hanging.
            while (read.Count < 5 && xman.Read())
                read.Add(xman.XMLResult);

            // The empty first Item must yield "" as its own entry, rather than being skipped or
            // joined to the "b" after it.
            Assert.Equal(new[] { "", "b" }, read);
        }

        [Fact]
        public void DeleteTag_KeepsTheTextAfterTheDeletedElement()
        {
            var xman = new XmlManipulation();

            // Only Item's start tag, text and end tag go; the Quantity element that follows must
            // stay whole.
            Assert.Equal("<Order><Quantity>3</Quantity></Order>", xman.DeleteTag("<Order><Item>Toner</Item><Quantity>3</Quantity></Order>", "Item"));
        }

        [Fact]
        public void ProcessXML_ReplacesEachExistingAttributeThatInsertTagAttributeNames()
        {
            var xman = new XmlManipulation();
            xman.InsertTagAttribute("Item", "code", "T2");
            xman.InsertTagAttribute("Item", "unit", "box");

            // Each recorded attribute replaces the value already on the element in place, and the
            // single quotes and attribute order are kept.
            Assert.Equal("<Order><Item code='T2' unit='box'>Toner</Item></Order>",
                         xman.ProcessXML("<Order><Item code='T1' unit='each'>Toner</Item></Order>"));
        }

        [Fact]
        public void ProcessXML_KeepsTheDocumentAfterADeclarationOnItsOwnLine()
        {
            var xman = new XmlManipulation();
            xman.UpdateTagValue("Quantity", "3");

            // The expected output has no line break, so the CRLF after the declaration is dropped
            // while everything after it is kept.
            Assert.Equal("<?xml version=\"1.0\"?><Order><Item>Toner</Item><Quantity>3</Quantity></Order>",
                         xman.ProcessXML("<?xml version=\"1.0\"?>\r\n<Order><Item>Toner</Item><Quantity>0</Quantity></Order>"));
        }
    }
}
