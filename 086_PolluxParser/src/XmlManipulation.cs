/*
 * Rewrites and queries XML held as text. The insert, update and delete methods only queue actions
 * per element name in hashtables. ProcessXML then streams a document through an XmlTextReader and
 * rebuilds each node into the shared StringBuilder sb, applying the actions queued for that
 * element's name. It finishes by calling InitializeComponent, which empties every queue and
 * XMLBase, so actions must be queued again before each run. The lookup methods (TagSeek,
 * TagSeekWithTagName, SelectTag, GetGroup and others) run regular expressions over the raw text,
 * and in IsSerialized mode several of them resume from the shared FastPoint offset so repeated
 * calls return successive matches. ExecuteXMLReader, Read and XMLResult form a cursor over
 * repeated elements of XMLBase, and UrlPath loads a schema that IsValidSchema and ValidateSchema
 * check documents against.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema; 
using System.Text; 
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
 
namespace Pollux.Parser
{
	public class XmlManipulation
	{
        /// <summary>
        /// Maps an element name to an ArrayList of short action codes that ProcessXML tests with
        /// Contains when it meets that element: "#" text before or after, "$" delete, "%" prefix,
        /// "*" new value, "!At" added attributes, "!A$" removed attributes, and "IG@" and "UP@" for
        /// per-occurrence insert and value.
        /// </summary>
        private Hashtable htTagsAction;
        /// <summary>
        /// Maps an element name to the text queued for it: an XmlData with before, after and
        /// attribute buffers, or an XmlDataGroup whose htValues are keyed by occurrence index for
        /// the group actions.
        /// </summary>
        private Hashtable htTagsXml;
        /// <summary>
        /// Maps an element name to the prefix for the "%" action or to the replacement content for
        /// the "*" action.
        /// </summary>
        private Hashtable htTagsString;
        /// <summary>
        /// Maps an element name to an ArrayList of attribute names that ProcessXML leaves out when
        /// it copies that element's attributes.
        /// </summary>
        private Hashtable htTagsDeleteAttribute;

        /// <summary>
        /// Maps an element name to the zero-based index of the occurrence being processed by the
        /// group actions; it starts at -1 so the first increment yields 0.
        /// </summary>
        private Hashtable htIndex;
        
        /// <summary>
        /// Scratch results of the lookup methods; every lookup overwrites Rg and Mt, so their
        /// values cannot be relied on after another call.
        /// </summary>
        private Match Mt;
        /// <summary>
        /// Cursor state for ExecuteXMLReader, Read and XMLResult, kept apart from Rg and Mt so
        /// lookups made between Read calls leave the cursor where it was.
        /// </summary>
        private Match MtReader;
        
        private Regex Rg;
        private Regex RgReader;

        /// <summary>
        /// Document text behind XMLBase, the reader methods and the one-argument TagSeek overloads;
        /// ProcessXML empties it through InitializeComponent.
        /// </summary>
        private StringBuilder XML;
        /// <summary>
        /// Output buffer of ProcessXML, created on first use and reused afterwards;
        /// ProcessXML(StringBuilder) also passes its input in through it.
        /// </summary>
        private StringBuilder sb = null;

        private string path = "";
        /// <summary>
        /// Messages gathered by ValidationHandler during one ValidateSchema call.
        /// </summary>
        private string errors = "";

        /// <summary>
        /// When true, XMLResult wraps the current match in ResultTag; only the four-argument
        /// ExecuteXMLReader sets it.
        /// </summary>
        private bool ResultWithTag = false;
        /// <summary>
        /// Backing value of IsSerialized; when true, TagSeek, TagSeekWithTagName, TagSeekInGroup
        /// and the three-argument TagSeekAttribute search from FastPoint instead of from the start.
        /// </summary>
        private bool FastRead = false;
        /// <summary>
        /// Makes the first Read after an ExecuteXMLReader call search from offset 0 rather than
        /// from the previous match.
        /// </summary>
        private bool FirstRead = false;

        /// <summary>
        /// Offset where the next FastRead search starts; each such method sets it back to 0 on a
        /// miss, so after the last match the next call starts over from the beginning.
        /// </summary>
        private int FastPoint = 0;
        /// <summary>
        /// Capacity passed to a new builder when XMLBase has to create one.
        /// </summary>
        private int Size = 0;

        /// <summary>
        /// Text written around every attribute value that ProcessXML and InsertTagAttribute
        /// produce; it defaults to a single quote and InitializeComponent does not reset it.
        /// </summary>
        public string AttributeQuote {
            get { return Quote; }
            set { Quote = value; }
        }

        public bool IsSerialized {
            get { return FastRead; }
            set { 
                // Any assignment, even of the current value, moves the FastRead cursor back to the
                // start.
                FastPoint = 0;
                FastRead = value; 
            }
        }

        public string XMLBase {
            get {
                return XML.ToString();
            }
            set {
                // A null builder, as left by XMLSize, is recreated here with capacity Size.
                if (XML == null) {
                    XML = new StringBuilder(Size);
                } else {
                    XML.Remove(0, XML.Length);
                }

                XML.Remove(0, XML.Length);
                XML.Append(value);
            }
        }

        public int XMLSize {
            get {
                return Size;
            }
            set {
                Size = value;
                // Dropping the builder makes the next XMLBase assignment or InitializeComponent
                // allocate a new one; only XMLBase passes Size as its capacity.
                XML = null;
            }
        }
       
       /// <summary>
       /// For the current match of Read, this returns the inner text of the group. With
       /// ResultWithTag set, it puts the ResultTag wrapper back. If a '&gt;' appears before any
       /// '&lt;', the capture began inside the attribute list of the start tag, so only "&lt;Tag "
       /// is added in front.
       /// </summary>
       public string XMLResult {
            get {
                int CountTags;
                bool Open = true;

                // MtReader is assigned only by the ExecuteXMLReader methods and Read, so one of
                // them must have run before this; after a failed match the result is "".
                if (MtReader.Success) {
                    if (!ResultWithTag)
                        return MtReader.Groups[1].Value;

                    // Looks for the first angle bracket in the capture. With ResultTag "Item",
                    // "abc" from "<Item>abc</Item>" has none, so Open stays true and the result is
                    // "<Item>abc</Item>"; " n='1'>abc" from ExecuteXMLReaderWithAttribute meets
                    // '>' first and becomes "<Item  n='1'>abc</Item>".
                    for (CountTags = 0; CountTags < MtReader.Groups[1].Value.Length; CountTags++) {
                        if (MtReader.Groups[1].Value[CountTags] == '>') {
                            Open = false;
                            break;
                        } else if (MtReader.Groups[1].Value[CountTags] == '<') {
                            Open = true;
                            break;
                        }
                    }

                    if (Open) {
                        return "<" + ResultTag + ">" + MtReader.Groups[1].Value + "</" + ResultTag + ">";
                    } else {
                        return "<" + ResultTag + " " + MtReader.Groups[1].Value + "</" + ResultTag + ">";
                    }
                } 

                return "";
            }
        }

        /// <summary>
        /// Setting this loads the schema file at the given path into xmlSchColl under the namespace
        /// in XmlTargetName, so XmlTargetName must be set first; IsValidSchema and ValidateSchema
        /// validate against that collection.
        /// </summary>
        public string UrlPath {
            get {
                return path;
            }
            set {
                try {
                    path = value;

                    if (xmlSchColl == null) {
                        xmlSchColl = new XmlSchemaCollection();
                    }

                    // The check is keyed by the value given here; a value already contained is not
                    // loaded a second time.
                    if (!xmlSchColl.Contains(value)) {
                        xmlSchColl.Add(XmlTargetName, new XmlTextReader(value));
                    }

                } catch (Exception e) {
                    // Any failure, whether reading the file or compiling the schema, is rethrown
                    // as a plain Exception carrying only the caught exception's message, and path
                    // already holds the new value.
                    throw new Exception("Erro ao carrega Caminho/Arquivo de Schema XML! " + e.Message);
                }
            }
        }

        /// <summary>
        /// Namespace prefix, colon included, that ProcessXML writes before every element name while
        /// it is set; the "%" action fills it and the end tag named in TagPrefix clears it.
        /// </summary>
        private string Prefix = "";
        /// <summary>
        /// Name of the element whose end tag clears Prefix; only one name is kept.
        /// </summary>
        private string TagPrefix = "";
        /// <summary>
        /// Element name that XMLResult wraps the current match in.
        /// </summary>
        private string ResultTag = "";
        private string Quote = "'";
        
        /// <summary>
        /// Schemas loaded through UrlPath; created on the first assignment and left alone by
        /// InitializeComponent.
        /// </summary>
        private XmlSchemaCollection xmlSchColl = null;

        /// <summary>
        /// Reader opened by ExecuteXMLScan, then drained and closed by NextTag.
        /// </summary>
        private XmlTextReader XtScan = null;

        /// <summary>
        /// Namespace under which UrlPath registers the schema.
        /// </summary>
        public string XmlTargetName;
        public string TagResult;
        public string[] TagParentResult;
        
        
		public XmlManipulation()
		{ 
			InitializeComponent();			
		}

        /// <summary>
        /// Empties every queue, then loads xml as XMLBase.
        /// </summary>
        public XmlManipulation(string xml)
        {
            InitializeComponent(xml);
        }
      	
        /// <summary>
        /// Empties every action table and the document, and clears the prefix state and
        /// ResultWithTag, reusing the existing objects; Quote, FastRead, FastPoint and the schemas
        /// are kept. ProcessXML calls this at its end, so queued edits apply to a single run and
        /// XMLBase is empty afterwards.
        /// </summary>
        public void InitializeComponent()
        {            
            if (htTagsAction == null)
            {
                htTagsAction = new Hashtable();
            }
            else
            {
                htTagsAction.Clear(); 
            }

            if (htTagsXml == null)
            {
                htTagsXml = new Hashtable();
            }
            else
            {
                htTagsXml.Clear();
            }

            if (htTagsString == null)
            {
                htTagsString = new Hashtable();
            }
            else
            {
                htTagsString.Clear();
            }
            
            if (htTagsDeleteAttribute == null)
            {
                htTagsDeleteAttribute = new Hashtable();
            }
            else
            {
                htTagsDeleteAttribute.Clear();
            }

            if (XML == null)
            {
                XML = new StringBuilder();
            }
            else
            {
                XML.Remove(0, XML.Length);
            }
               
            if (htIndex == null)
            {
                htIndex = new Hashtable();
            }
            else
            {
                htIndex.Clear(); 
            }
               
            Prefix = "";
            TagPrefix = "";

            XMLBase = "";

            ResultWithTag = false;
        }

        public void InitializeComponent(string xml)
        {
            InitializeComponent();
            XMLBase = xml; 
        }

        /// <summary>
        /// True once any action is queued, and false again after ProcessXML has run, since that run
        /// clears the queues.
        /// </summary>
        public bool HasAction()
        {
            return htTagsAction.Count > 0; 
        }

        /// <summary>
        /// Removes tab, line feed and carriage return characters everywhere, inside text and
        /// attribute values too, and copies every other character. Example:
        /// "&lt;a&gt;\r\n\t&lt;b&gt;x y&lt;/b&gt;&lt;/a&gt;" becomes "&lt;a&gt;&lt;b&gt;x
        /// y&lt;/b&gt;&lt;/a&gt;".
        /// </summary>
        public string MakeXmlCanonical(string XML)
        {
            int Count1, Count2;
            StringBuilder sb = new StringBuilder(XML.Length);

            for (Count2 = XML.Length, Count1 = 0; Count1 < Count2; Count1++)
            {
                switch (XML[Count1])
                {
                    case '\t':
                        continue;
                    case '\n':
                        continue;
                    case '\v':
                        break;
                    case '\f':
                        break;
                    case '\r':
                        continue;
                }

                sb.Append(XML[Count1]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Queues a namespace prefix. When ProcessXML meets Tag with no prefix active, it writes
        /// Prefix plus ":" before that element's name and every element name after it until Tag's
        /// own end tag is written. Example with ("Envelope", "soap"):
        /// "&lt;Envelope&gt;&lt;Body/&gt;&lt;/Envelope&gt;" becomes
        /// "&lt;soap:Envelope&gt;&lt;soap:Body&gt;&lt;/soap:Body&gt;&lt;/soap:Envelope&gt;".
        /// </summary>
        public void InsertTagPrefix(string Tag, string Prefix)
        {
            if (!htTagsAction.ContainsKey(Tag))
            {
                htTagsAction.Add(Tag, new ArrayList());
                htTagsString.Add(Tag, null);
            }

            if (!((ArrayList)htTagsAction[Tag]).Contains(""))
            {
                ((ArrayList)htTagsAction[Tag]).Add("%");
            }

            // A later call for the same Tag replaces the prefix.
            htTagsString[Tag] = Prefix;

            // Only the last Tag given is remembered as the one whose end tag clears the prefix.
            TagPrefix = Tag;
        }

        /// <summary>
        /// Queues "&lt;Tag&gt;Value&lt;/Tag&gt;" to be written just before the start tag or just
        /// after the end tag of every RefTag element; Value is written as is. Text accumulates
        /// across calls, so several inserts at the same place come out in call order.
        /// </summary>
        public void InsertTag(string RefTag, string Tag, string Value, bool IsAfter)
        {
            if (!htTagsAction.ContainsKey(RefTag))
            {
                htTagsAction.Add(RefTag, new ArrayList());
            }

            if (!htTagsXml.ContainsKey(RefTag))
            {
                htTagsXml.Add(RefTag, new XmlData());
            }

            if (!((ArrayList)htTagsAction[RefTag]).Contains("#"))
            {
                ((ArrayList)htTagsAction[RefTag]).Add("#");
            }

            // The before and after buffers are shared with InsertXML and InsertGroup for the same
            // RefTag, so mixed calls keep their call order.
            if (IsAfter)
            {
                ((XmlData)htTagsXml[RefTag]).sbAft.Append("<" + Tag + ">" + Value + "</" + Tag + ">");
            }
            else
            {
                ((XmlData)htTagsXml[RefTag]).sbBef.Append("<" + Tag + ">" + Value + "</" + Tag + ">");
            }
        }

        /// <summary>
        /// Each call also queues the removal of an attribute with the same name, so the new value
        /// replaces the old one instead of being added as a duplicate.
        /// </summary>
        public void InsertTagAttribute(string Tag, string Name, string Value)
        {
            if (!htTagsAction.ContainsKey(Tag))
            {
                htTagsAction.Add(Tag, new ArrayList());
            }

            if (!htTagsXml.ContainsKey(Tag))
            {
                htTagsXml.Add(Tag, new XmlData());
            }

            if (!((ArrayList)htTagsAction[Tag]).Contains("!At"))
            {
                ((ArrayList)htTagsAction[Tag]).Add("!At");
            }

            // After the removal is queued, the new pair is appended using the quote in force now,
            // so a later AttributeQuote change does not alter it; ProcessXML writes these pairs
            // right after the element name, ahead of the input attributes.
            DeleteTagAttribute(Tag, Name);

            ((XmlData)htTagsXml[Tag]).sbAttribute.Append(" " + Name + "=" + Quote  + Value + Quote);
        }

        /// <summary>
        /// Queues ValidXml, written unchanged, before the start tag or after the end tag of each
        /// RefTag element.
        /// </summary>
        public void InsertXML(string RefTag, string ValidXml, bool IsAfter)
        {
            if (!htTagsAction.ContainsKey(RefTag))
            {                
                htTagsAction.Add(RefTag, new ArrayList());
            }

            if (!htTagsXml.ContainsKey(RefTag))
            {
                htTagsXml.Add(RefTag, new XmlData());
            }

            if (!((ArrayList)htTagsAction[RefTag]).Contains("#"))
            {
                 ((ArrayList)htTagsAction[RefTag]).Add("#");
            }

            if (IsAfter)
            {
                ((XmlData)htTagsXml[RefTag]).sbAft.Append(ValidXml);
            }
            else
            {
                ((XmlData)htTagsXml[RefTag]).sbBef.Append(ValidXml);
            }
        }

        /// <summary>
        /// Queues new content for the first Tag element ProcessXML meets. It writes NewValue after
        /// the start tag and reads past one node, so an element holding only text loses its old
        /// text. Example: "&lt;a&gt;old&lt;/a&gt;&lt;a&gt;x&lt;/a&gt;" becomes
        /// "&lt;a&gt;new&lt;/a&gt;&lt;a&gt;x&lt;/a&gt;", because the action is removed after its
        /// first use.
        /// </summary>
        public void UpdateTagValue(string Tag, string NewValue)
        {
            if (!htTagsAction.ContainsKey(Tag))
            {                
                htTagsAction.Add(Tag, new ArrayList());
                htTagsString.Add(Tag, null);
            }

            if (!((ArrayList)htTagsAction[Tag]).Contains("*"))
            {
                 ((ArrayList)htTagsAction[Tag]).Add("*");
            }

            // A later call replaces the value; a prefix queued with InsertTagPrefix for the same
            // Tag is overwritten as well, since both use htTagsString.
            htTagsString[Tag] = NewValue;
        }

        /// <summary>
        /// Queues attribute names to drop from every Tag element that ProcessXML rewrites; names
        /// are compared with the reader's qualified name, so an attribute with a prefix must be
        /// given with it.
        /// </summary>
        public void DeleteTagAttribute(string Tag, string Attribute)
        {        
            if (!htTagsAction.ContainsKey(Tag))
            {
                htTagsAction.Add(Tag, new ArrayList());
            }

            if (!((ArrayList)htTagsAction[Tag]).Contains("!A$"))
            {
                ((ArrayList)htTagsAction[Tag]).Add("!A$");
            }

            if (!htTagsDeleteAttribute.ContainsKey(Tag))
            {
                htTagsDeleteAttribute.Add(Tag, new ArrayList());
                ((ArrayList)htTagsDeleteAttribute[Tag]).Add(Attribute);
            }
            else 
            {
                if (!((ArrayList)htTagsDeleteAttribute[Tag]).Contains(Tag))
                {
                    ((ArrayList)htTagsDeleteAttribute[Tag]).Add(Attribute);
                }                
            }
        }

        /// <summary>
        /// Queues removal of every Tag element together with its content; ProcessXML skips ahead to
        /// the first end tag of the same name. Text queued with InsertTag to go before Tag is still
        /// written, because "#" is handled before "$".
        /// </summary>
        public void DeleteTag(string Tag)
        {
            if (!htTagsAction.ContainsKey(Tag))
            {
                htTagsAction.Add(Tag, new ArrayList());
            }

            if (!((ArrayList)htTagsAction[Tag]).Contains("$"))
            {
                ((ArrayList)htTagsAction[Tag]).Add("$");
            }
        }

        /// <summary>
        /// Removes the first "&lt;Tag&gt;...&lt;/Tag&gt;" from XML directly, with no queue; the
        /// lazy match stops at the first closing tag, and a start tag with attributes does not
        /// match. Example: ("&lt;r&gt;&lt;a&gt;1&lt;/a&gt;&lt;a&gt;2&lt;/a&gt;&lt;/r&gt;", "a")
        /// gives "&lt;r&gt;&lt;a&gt;2&lt;/a&gt;&lt;/r&gt;"; with no match XML comes back unchanged.
        /// </summary>
        public string DeleteTag(string XML, string Tag)
        {          
            Rg = new Regex("(.*?)<" + Tag + ">(.*?)</" + Tag + ">(.*)",  RegexOptions.Singleline);
            Mt = Rg.Match(XML);

            if (Mt.Success)
            {
                return Mt.Groups[1].Value + Mt.Groups[3].Value;
            }

            return XML;
        }

        /// <summary>
        /// Queues text for one occurrence of RefTag, counted from 0 in document order. ProcessXML
        /// writes before text right after that occurrence's start tag, and after text right after
        /// its end tag, but only when no "#" is queued for RefTag. The counter reads htValues at
        /// every occurrence until it wraps, so each index from 0 up to the highest one queued needs
        /// an entry, or the null lookup throws.
        /// </summary>
        public void InsertXMLInGroup(string RefTag, string XML, int Index, bool IsAfter)
        {
            if (!htTagsAction.ContainsKey(RefTag))
            {
                htTagsAction.Add(RefTag, new ArrayList());
            }

            if (!htTagsXml.ContainsKey(RefTag))
            {
                htTagsXml.Add(RefTag, new XmlDataGroup());
                ((XmlDataGroup)htTagsXml[RefTag]).Position = 0;
                
                if (htIndex == null)
                {
                    htIndex = new Hashtable();
                }

                if (!htIndex.ContainsKey(RefTag))
                {
                    // The counter starts below 0 so the first occurrence increments it to index 0.
                    htIndex.Add(RefTag, -1);
                }
            }

            if (!((ArrayList)htTagsAction[RefTag]).Contains("IG@"))
            {
                ((ArrayList)htTagsAction[RefTag]).Add("IG@");
            }

            ((XmlDataGroup)htTagsXml[RefTag]).htValues.Add(Index, new XmlData());

            if (!IsAfter)
            {
                ((XmlData)((XmlDataGroup)htTagsXml[RefTag]).htValues[Index]).sbBef.Append(XML);
            }
            else
            {
                ((XmlData)((XmlDataGroup)htTagsXml[RefTag]).htValues[Index]).sbAft.Append(XML);
            }   
        }

        /// <summary>
        /// Wraps Value in a Tag element and queues it like InsertXMLInGroup; Value is not escaped.
        /// </summary>
        public void InsertTagInGroup(string RefTag, string Tag, int Index, string Value, bool IsAfter)
        {            
            InsertXMLInGroup(RefTag, "<" + Tag + ">" + Value + "</" + Tag + ">", Index, IsAfter);
        }

        /// <summary>
        /// Queues the content for one occurrence of Tag, counted from 0, which ProcessXML writes in
        /// place of the old text. Example with entries 0 "x" and 1 "y":
        /// "&lt;i&gt;a&lt;/i&gt;&lt;i&gt;b&lt;/i&gt;" becomes
        /// "&lt;i&gt;x&lt;/i&gt;&lt;i&gt;y&lt;/i&gt;". The string itself goes into htValues rather
        /// than an XmlData, and a repeated Index throws as in InsertXMLInGroup.
        /// </summary>
        public void UpdateTagValueInGroup(string Tag, int Index, string Value)
        {
            if (!htTagsAction.ContainsKey(Tag))
            {
                htTagsAction.Add(Tag, new ArrayList());
            }

            if (!htTagsXml.ContainsKey(Tag))
            {
                htTagsXml.Add(Tag, new XmlDataGroup());
                ((XmlDataGroup)htTagsXml[Tag]).Position = 0;

                if (htIndex == null)
                {
                    htIndex = new Hashtable();
                }

                if (!htIndex.ContainsKey(Tag))
                {
                    htIndex.Add(Tag, -1);
                }
            }

            if (!((ArrayList)htTagsAction[Tag]).Contains("UP@"))
            {
                ((ArrayList)htTagsAction[Tag]).Add("UP@");
            }

            ((XmlDataGroup)htTagsXml[Tag]).htValues.Add(Index, Value);
        }
         
        /// <summary>
        /// Same as InsertXML, with RefGroup as the reference element.
        /// </summary>
        public void InsertGroup(string RefGroup, string Group, bool IsAfter)
        {
          InsertXML(RefGroup, Group, IsAfter);
        }

        /// <summary>
        /// Any exception becomes either a generic Exception without its details or an empty string;
        /// the failed run never reaches InitializeComponent, so the queued actions and XMLBase are
        /// left in place.
        /// </summary>
        public string ProcessXML(string XML, bool ReturnException)
        {
            try
            {
                return ProcessXML(XML);
            }
            catch
            {
                if (ReturnException)
                {
                    throw new Exception("Erro ao processar o XML!");
                }
                else
                {
                    return "";
                }
            }
        }

       /// <summary>
       /// The quote stays in effect for later calls, since InitializeComponent does not reset it.
       /// </summary>
       public string ProcessXML(string XML, string AttributeQuote)
        {
            Quote = AttributeQuote;
            return ProcessXML(XML);
        }

       /// <summary>
       /// Rewrites stringBuilder in place: copies its content into sb, calls ProcessXML(""), which
       /// reads from sb, and copies the result back. The builder is left unchanged when nothing is
       /// queued, when it is empty or holds only whitespace, or when the run writes nothing.
       /// </summary>
       public void ProcessXML(StringBuilder stringBuilder)
       {
           if (htTagsAction.Count == 0)
               return;

           if  (stringBuilder.Length ==0) 
               return; 

        
           if (sb != null) {
               sb.Remove(0, sb.Length);
           }
           else {
               sb = new StringBuilder();
           }

           sb.Append(stringBuilder.ToString());
           ProcessXML("");

           if (sb.Length > 0)
           {
               stringBuilder.Remove(0, stringBuilder.Length);
               stringBuilder.Append(sb.ToString());
           } 
       }

        /// <summary>
        /// Streams XML through an XmlTextReader and rebuilds it in sb, applying the actions queued
        /// for each element name. Only elements, text and end tags are written, so comments, CDATA
        /// sections, processing instructions and whitespace-only nodes are left out, and empty
        /// elements come out as start and end tag pairs.
        /// </summary>
        public string ProcessXML(string XML)
        {
            ArrayList arList = null;
            bool DeleteSb = false;
            string TagName = "";

            // An empty string means the input is already in sb, put there by
            // ProcessXML(StringBuilder); it is trimmed, and the result is left in sb while "" is
            // returned.
            if (XML == "" ) {
                XML = sb.ToString().Trim();
                sb.Remove(0, sb.Length);

                DeleteSb = true;
            }
            else if (sb != null) {
                sb.Remove(0, sb.Length);
            } else {
                sb = new StringBuilder();
            }

            // With nothing queued the input comes back unchanged and, unlike a full run, XMLBase
            // and the other state are not reset.
            if (htTagsAction.Count == 0)
                  return XML;
             
            if (XML.Length < 1)
                    return "";

            // The declaration is copied to the output as is and cut from the input, since the loop
            // below has no case for it.
            if (XML.Length >= 5 && XML.Substring(0, 5).ToLower() == "<?xml")
            {
                // Singleline lets group 2 run across line breaks, so a line ending after the
                // declaration keeps the rest of the input.
                Rg = new Regex("(<?.*?>)(.*)", RegexOptions.Singleline);
                Mt = Rg.Match(XML);

                XML = Mt.Groups[2].Value;

                sb.Append(Mt.Groups[1].Value);
            }

            // A null resolver stops the reader from resolving external resources such as a DTD.
            XmlTextReader XTScan = new XmlTextReader(new StringReader(XML)); 
            XTScan.XmlResolver = null;

            while (XTScan.Read())
            {
                switch (XTScan.NodeType)
                {
                    case XmlNodeType.Element:
                        TagName = XTScan.Name;
                        // Names are looked up as the reader reports them, prefix included.
                        arList = (ArrayList)htTagsAction[TagName];

                        if (arList != null)
                        {
                            // Before text goes ahead of the start tag, and any group counter for
                            // this name is set back to -1.
                            if (arList.Contains("#"))
                            {
                                sb.Append(((XmlData)htTagsXml[TagName]).sbBef.ToString());
                                                                      
                                if (htIndex != null && htIndex.ContainsKey(XTScan.Name))
                                { 
                                    htIndex[XTScan.Name] = -1;
                                }
                            }

                            // For a non-empty element, nodes are read and dropped up to the first
                            // end tag of the same name; a self-closing one has no end node, so
                            // nothing is read.
                            if (arList.Contains("$"))
                            {
                                if (!XTScan.IsEmptyElement)
                                {
                                    while (XTScan.Read())
                                    {
                                        if (XTScan.NodeType == XmlNodeType.EndElement && XTScan.Name == TagName)
                                        {
                                            break;
                                        }
                                    }
                                }
                                
                                if (htIndex != null && htIndex.ContainsKey(XTScan.Name))
                                {
                                    htIndex[XTScan.Name] = -1;
                                }
                            }
                            else
                            {
                                // The prefix is taken only when none is active, so an outer prefix
                                // stays until its element closes.
                                if (arList.Contains("%") && Prefix.Length == 0)
                                {
                                    Prefix = htTagsString[TagName].ToString() + ":";
                                }
                                
                                if (arList.Contains("!At"))
                                {
                                    sb.Append("<" + Prefix + TagName + ((XmlData)htTagsXml[TagName]).sbAttribute.ToString());
                                }
                                else
                                {
                                    sb.Append("<" + Prefix + TagName);
                                }

                                if (XTScan.HasAttributes)
                                {
                                    // Each input attribute is written with Quote around its value
                                    // unless its name is listed for removal.
                                    if (arList.Contains("!A$"))
                                    {
                                        for (int i = 0; i < XTScan.AttributeCount; i++)
                                        {
                                            XTScan.MoveToAttribute(i);
                                            if (!((ArrayList)htTagsDeleteAttribute[TagName]).Contains(XTScan.Name))
                                            {
                                                sb.Append(" " + XTScan.Name + "=" + Quote + XTScan.Value + Quote);
                                            }

                                        }
                                    }
                                    else {

                                        for (int i = 0; i < XTScan.AttributeCount; i++)
                                        {
                                            XTScan.MoveToAttribute(i);
                                            sb.Append(" " + XTScan.Name + "=" + Quote + XTScan.Value + Quote);
                                        }
                                    }

                                    // Without moving back to the element, IsEmptyElement and Name
                                    // below would refer to the last attribute.
                                    XTScan.MoveToElement(); //Moves ke element back.
                                    
                                }

                                sb.Append(">");

                                // After the new content, one node is read; if that is the end tag,
                                // or the element is self-closing, the after text and closing tag
                                // are written here, because the main loop will not see that end
                                // tag.
                                if (arList.Contains("*"))
                                {   
                                    sb.Append(htTagsString[TagName]);

                                    if (!XTScan.IsEmptyElement)
                                    {                                        
                                        XTScan.Read();
                                    }

                                    if (XTScan.NodeType == XmlNodeType.EndElement || XTScan.IsEmptyElement)
                                    {
                                        if (arList.Contains("#"))
                                        {
                                            sb.Append(((XmlData)htTagsXml[TagName]).sbAft.ToString());
                                        }

                                        sb.Append("</" + Prefix + TagName + ">");   
                                    }
                                    if (htIndex != null && htIndex.ContainsKey(XTScan.Name))
                                    {
                                        htIndex[XTScan.Name] = -1;  
                                    }
                                    ((ArrayList)htTagsAction[TagName]).Remove("*");
                                    
                                    // The "*" action was just removed, so only the first element
                                    // of this name gets the new value, and break skips the group
                                    // handling below for it.
                                    break;
                                }

                                // A self-closing element has no end node, so its closing tag is
                                // written at once: "<b/>" becomes "<b></b>".
                                if (XTScan.IsEmptyElement)
                                {
                                    sb.Append("</" + Prefix + TagName + ">");
                                }
                            }

                            // Moves this name's counter to the next occurrence and writes that
                            // occurrence's before text just inside its start tag.
                            if (arList.Contains("IG@"))
                            {
                                // When UP@ is also queued, the UP@ block below does the increment,
                                // so the counter moves once per element.
                                if (!arList.Contains("UP@"))
                                    htIndex[XTScan.Name] = int.Parse(htIndex[XTScan.Name].ToString()) + 1; 
                                sb.Append(((XmlData)((XmlDataGroup)htTagsXml[TagName]).htValues[int.Parse(htIndex[XTScan.Name].ToString())]).sbBef.ToString()); 
                            }

                            // Reads the text node and then the end tag, and writes the queued
                            // value and the closing tag here because the end tag is consumed. With
                            // "<i></i>" the first read already reaches the end tag, so no second
                            // read happens.
                            if (arList.Contains("UP@"))
                            {
                                htIndex[XTScan.Name] =  int.Parse(htIndex[XTScan.Name].ToString()) + 1;

                                XTScan.Read();

                                if (XTScan.NodeType != XmlNodeType.EndElement && !(XTScan.IsEmptyElement))
                                {
                                    XTScan.Read();    
                                }

                                if (XTScan.NodeType == XmlNodeType.EndElement || XTScan.IsEmptyElement)
                                {
                                    if (arList.Contains("UP@"))
                                    {
                                        sb.Append(((XmlDataGroup)htTagsXml[TagName]).htValues[int.Parse(htIndex[XTScan.Name].ToString())].ToString());
                                    }
                                    sb.Append("</" + Prefix + XTScan.Name + ">");
                                }
                            }
                        }
                        else
                        {
                            // Elements with nothing queued are copied with the active prefix, and
                            // every attribute value is requoted using Quote.
                            sb.Append("<" + Prefix + TagName);
                            
                            if (XTScan.HasAttributes)
                            {
                                for (int i = 0; i < XTScan.AttributeCount; i++)
                                {
                                    XTScan.MoveToAttribute(i);
                                    sb.Append(" " + XTScan.Name + "=" + Quote + XTScan.Value + Quote);
                                }

                                XTScan.MoveToElement(); //Moves ke element back.

                            }

                            sb.Append(">");

                            if (XTScan.IsEmptyElement)
                            {
                                sb.Append("</" + Prefix + TagName + ">");
                            }
                        }

                        break;
                    
                    case XmlNodeType.Text:
                        sb.Append(XTScan.Value);
                        break;
                    
                    // The end tag is written before the prefix is cleared, so the element that set
                    // the prefix also closes with it.
                    case XmlNodeType.EndElement:

                        TagName = XTScan.Name;
                        sb.Append("</" + Prefix + TagName + ">");
                        
                        if (TagPrefix == TagName)
                        {
                            TagPrefix = "";
                            Prefix = "";
                        }

                        arList = (ArrayList)htTagsAction[TagName];

                        if (arList != null)
                        {
                            // After text follows the end tag; group after text is used only when
                            // no "#" is queued for this name.
                            if (arList.Contains("#"))
                            {
                                sb.Append(((XmlData)htTagsXml[TagName]).sbAft.ToString());
                            }
                            else if (arList.Contains("IG@"))
                            {
                                sb.Append(((XmlData)((XmlDataGroup)htTagsXml[TagName]).htValues[int.Parse(htIndex[XTScan.Name].ToString())]).sbAft.ToString());
                            }
                        }

                        // When the counter reaches the index of the last queued entry, it is reset
                        // to -1, so a second run of the same repeated group starts again at index 0.
                        if (htIndex != null && htIndex.ContainsKey(XTScan.Name) && 
                                int.Parse(htIndex[XTScan.Name].ToString()) >= -1 &&  
                                (XmlDataGroup)htTagsXml[TagName] != null && 
                                int.Parse(htIndex[XTScan.Name].ToString()) >= ((XmlDataGroup)htTagsXml[TagName]).htValues.Count - 1)
                        {
                            htIndex[XTScan.Name] = -1; 
                        }

                        break;
                    
                    case XmlNodeType.Attribute:
                        break;
                }
            }

            XTScan.Close();

            // Clears every queue and XMLBase but not sb, so the output built above is still there
            // to return.
            InitializeComponent();

            if (!DeleteSb)
                return sb.ToString();
            else
                return "";
        }

        /// <summary>
        /// Returns the text from the first Tag start tag whose Attribute value equals
        /// AttributeValue through the next "&lt;/Tag&gt;", or "" if none does; only double-quoted
        /// values match. Example: ("&lt;p id="1"&gt;a&lt;/p&gt;&lt;p id="2"&gt;b&lt;/p&gt;", "p",
        /// "id", "2") returns "&lt;p id="2"&gt;b&lt;/p&gt;".
        /// </summary>
        public string SelectTag(string XML, string Tag, string Attribute, string AttributeValue)
        {
            Rg = new Regex("<" + Tag + ".*?" + Attribute + "=[ \"](.*?)\"", RegexOptions.Singleline);
            Mt = Rg.Match(XML);

            while (Mt.Success)
            {
                if (Mt.Groups[1].Value == AttributeValue)
                {
                    // The second pattern is run from the matched start tag, so the result spans
                    // from it to the first closing tag after it.
                    Rg = new Regex(".*?</" + Tag + ">", RegexOptions.Singleline);
                    Mt = Rg.Match(XML, Mt.Index);
                    return Mt.Groups[0].Value;
                }

                Mt = Mt.NextMatch();
            }

            return "";
        }

        /// <summary>
        /// Opens XtScan over ValidXml after cutting off any XML declaration; NextTag later drains
        /// and closes it.
        /// </summary>
        public void ExecuteXMLScan(string ValidXml)
        {
            if (ValidXml.Length >= 5 && ValidXml.Substring(0, 5).ToLower() == "<?xml")
            {
                Rg = new Regex("(<?.*?>)(.*)", RegexOptions.Singleline);
                Mt = Rg.Match(ValidXml);

                ValidXml = Mt.Groups[2].Value;
            }

            XtScan = new XmlTextReader(new StringReader(ValidXml));
            XtScan.XmlResolver = null;
        }

        /// <summary>
        /// Reads the scanner to its end in one call and releases it; the result is true in every
        /// case, whether or not a scan was open.
        /// </summary>
        public bool NextTag()
        {
            if (XtScan != null && XtScan.ReadState != ReadState.Closed)
            {
                while (XtScan.Read()) { }

                XtScan.Close();
                XtScan = null;
            }
                
            return true;
        }

        /// <summary>
        /// Prepares Read over the current XMLBase. The first pattern only checks that a TagRepet
        /// element exists, "&lt;TagRepet" followed by a space or '&gt;'; when one does, RgReader is
        /// swapped for the TagGroup pattern, which Read runs over the whole document. If no
        /// TagRepet is found, MtReader is unsuccessful and Read returns false at once.
        /// </summary>
        public void ExecuteXMLReader(string TagRepet, string TagGroup)
        {
            FirstRead = true;

            if (XML.Length > 0)
            {
                ResultWithTag = false;
                RgReader = new Regex("<" + TagRepet + "[ >](.*?)</" + TagRepet + ">", RegexOptions.Singleline);
                MtReader = RgReader.Match(XML.ToString());

                if (MtReader.Success)
                {
                    RgReader = new Regex("<" + TagGroup + "[ >](.*?)</" + TagGroup + ">", RegexOptions.Singleline);
                }
            }
        }

        /// <summary>
        /// Like ExecuteXMLReader, but the TagGroup pattern has no space-or-'&gt;' check, so each
        /// capture starts right after the name and includes the attributes and the '&gt;' closing
        /// the start tag; XMLResult handles that form.
        /// </summary>
        public void ExecuteXMLReaderWithAttribute(string ValidXml, string TagRepet, string TagGroup)
        {
            XMLBase = ValidXml;
        
            if (XML.Length > 0)
            {
                ResultWithTag = false;
                FirstRead = true;
                RgReader = new Regex("<" + TagRepet + "[ >](.*?)</" + TagRepet + ">", RegexOptions.Singleline);
                MtReader = RgReader.Match(XML.ToString());

                if (MtReader.Success)
                {
                    RgReader = new Regex("<" + TagGroup + "(.*?)</" + TagGroup + ">", RegexOptions.Singleline);
                }
            }
        }

        /// <summary>
        /// Loads ValidXml as XMLBase and prepares Read; ResultWithTag is false afterwards.
        /// </summary>
        public void ExecuteXMLReader(string ValidXml, string TagRepet, string TagGroup)
        {
            XMLBase = ValidXml;
            ExecuteXMLReader(TagRepet, TagGroup);
        }

        /// <summary>
        /// Same as the three-argument form, but XMLResult then returns each match wrapped in
        /// TagGroup start and end tags.
        /// </summary>
        public void ExecuteXMLReader(string ValidXml, string TagRepet, string TagGroup, bool CompleteXMLResult)
        {
            ExecuteXMLReader(ValidXml, TagRepet, TagGroup); 
            ResultWithTag = CompleteXMLResult;
            ResultTag = TagGroup;
        }

        /// <summary>
        /// Each call moves to the next TagGroup match. The next search starts from the match index
        /// plus the length of its inner text plus one, which lands inside the match just found, so the same
        /// element is never returned twice.
        /// </summary>
        public bool Read()
        {
            // Once a search fails this stays false until one of the ExecuteXMLReader methods runs
            // again.
            if (MtReader.Success)
            {
                if (FirstRead)
                {
                    FirstRead = false;
                    MtReader = RgReader.Match(XML.ToString(), 0);
                } else {
                    // Example: a match at index 10 with 5 characters of inner text makes the next
                    // search begin at 16.
                    MtReader = RgReader.Match(XML.ToString(), MtReader.Index + MtReader.Groups[1].Value.Length + 1);
                }

                return MtReader.Success;
            }

            return false;
        }

        /// <summary>
        /// Collects the text of each leaf element: every run after a '&gt;' that does not start
        /// with '&lt;' and ends at the next "&lt;/". Example:
        /// "&lt;r&gt;&lt;a&gt;1&lt;/a&gt;&lt;b&gt;2&lt;/b&gt;&lt;/r&gt;" gives "1" and "2". Without
        /// Singleline, such text cannot span a line break.
        /// </summary>
        public StringCollection GetTagArrayValues(string ValidXml)
        {
            StringCollection scTags = new StringCollection();

            Rg = new Regex(">([^<].*?)</");
            Mt = Rg.Match(ValidXml);

            while (Mt.Success)
            {
                scTags.Add(Mt.Groups[1].Value);
                // Searching again one past the match start keeps the same text from being found
                // twice.
                Mt = Rg.Match(ValidXml, Mt.Index + 1);
            }

            return scTags;
        }

        /// <summary>
        /// Returns the first double-quoted value of Attribute anywhere in Xml, allowing whitespace
        /// around '=', or "".
        /// </summary>
        public string TagSeekAttribute(string Xml, string Attribute)
        {
            Rg = new Regex(Attribute + "\\s*=\\s*\"(.*?)\"", RegexOptions.Singleline);
            Mt = Rg.Match(Xml);

            if (Mt.Success)
            {   
                return Mt.Groups[1].Value;
            }

            return "";
        }

        /// <summary>
        /// Returns the double-quoted value of Attribute after the first occurrence of Tag, where
        /// the closing quote must be followed by a space or '&gt;'; Tag need not be preceded by
        /// '&lt;'.
        /// </summary>
        public string TagSeekAttribute(string Xml, string Tag, string Attribute)
        {
            Rg = new Regex(Tag + "(.*?)" + Attribute + "=\"(.*?)\"[ >]", RegexOptions.Singleline);

            if (FastRead)
            {
                Mt = Rg.Match(Xml, FastPoint);

                if (Mt.Success)
                {
                    // The cursor lands inside this match, so the next search cannot start at the
                    // same Tag again. Example: a match at 20 whose value is "abc" moves FastPoint
                    // to 23.
                    FastPoint = Mt.Index + Mt.Groups[2].Value.Length;
                    return Mt.Groups[2].Value;
                }
                else 
                {
                    FastPoint = 0;
                    return "";
                }
            }
            
            Mt = Rg.Match(Xml);

            if (Mt.Success)
            {
                return Mt.Groups[2].Value;
            }
            
            return "";
        }

        /// <summary>
        /// Returns the inner text of the first Tag element, allowing attributes in its start tag; a
        /// blank Tag gives "".
        /// </summary>
        public string TagSeekWithAttribute(string Xml, string Tag)
        {
            if (Tag.Trim() == "")
                return "";
            
            Rg = new Regex("<" + Tag + "(.*?)>(.*?)</" + Tag + ">", RegexOptions.Singleline);
            Mt = Rg.Match(Xml);

            if (Mt.Success)
            {               
                if (Mt.Groups.Count > 2)
                {
                    return Mt.Groups[2].Value;
                }
                else
                {
                    return "";
                }
            }

            return ""; 
        }
        
        public string TagSeekWithTagName(string Tag)
        {
            return TagSeekWithTagName(XMLBase, Tag);
        }
            
        /// <summary>
        /// Returns the whole first Tag element, tags included and attributes allowed; if no
        /// unprefixed one exists, it returns one with any prefix. In FastRead mode FastPoint moves
        /// to the end of the match, so successive calls return successive elements.
        /// </summary>
        public string TagSeekWithTagName(string XML, string Tag)
        {
            if (FastRead)
            {
                Rg = new Regex("<" + Tag + "(.*?)>(.*?)</" + Tag + ">", RegexOptions.Singleline);
                Mt = Rg.Match(XML, FastPoint);

                if (Mt.Success)
                {
                    // Example: a 14-character element starting at 5 moves FastPoint to 19.
                    FastPoint = Mt.Index + Mt.Groups[0].Value.Length;
                    return Mt.Groups[0].Value;
                }
                else
                {    
                    Rg = new Regex("<.*:" + Tag + "(.*?)>(.*?)</.*:" + Tag + ">", RegexOptions.Singleline);
                    Mt = Rg.Match(XML, FastPoint);

                    if (Mt.Success)
                    {
                        FastPoint = Mt.Index + Mt.Groups[0].Value.Length;
                        return Mt.Groups[0].Value;
                    } else {

                        FastPoint = 0;
                        return "";
                    }
                }
            }

            
            if (Tag.Trim() == "" && this.XML.Length < 1)
                return "";

            Rg = new Regex("<" + Tag + "(.*?)>(.*?)</" + Tag + ">", RegexOptions.Singleline);
            Mt = Rg.Match(XML);

            if (Mt.Success)
            {
                return Mt.Groups[0].Value;
            }

                
            // The fallback accepts any text before the colon, so both the start and the end tag
            // must carry some prefix.
            Rg = new Regex("<.*?:" + Tag + "(.*?)>(.*?)</.*?:" + Tag + ">", RegexOptions.Singleline);
            Mt = Rg.Match(XML);

            if (Mt.Success)
            {
                return Mt.Groups[0].Value; 
            }

            return "";
        }

        /// <summary>
        /// Searches XMLBase.
        /// </summary>
        public string TagSeek(string Tag)
        {
            return TagSeek(XMLBase, Tag);
        }

        /// <summary>
        /// Returns the inner text of the first Tag element, written without attributes, that
        /// follows a Group start tag and is followed by a Group end tag, searching XMLBase.
        /// </summary>
        public string TagSeekInGroup(string Tag, string Group)
        {   
            if (FastRead)
            {
                Rg = new Regex("<" + Group + ".*?<" + Tag + ">(.*?)</" + Tag + ">.*?</" + Group + ">", RegexOptions.Singleline);
                Mt = Rg.Match(XMLBase, FastPoint);

                if (Mt.Success)
                {
                    FastPoint = Mt.Index;
                    return Mt.Groups[1].Value;
                }
                else
                {
                    FastPoint = 0;
                    return "";
                }
            }
                      
            Rg = new Regex("<" + Group + ".*?<" + Tag + ">(.*?)</" + Tag + ">.*?</" + Group + ">", RegexOptions.Singleline);
            Mt = Rg.Match(XMLBase); 

            if (Mt.Success)
            {
                return Mt.Groups[1].Value;
            }

            return ""; 
        }

        /// <summary>
        /// Returns the inner text of the first Tag element written without attributes, or of a
        /// prefixed one when no plain one exists. Example with FastRead on
        /// "&lt;a&gt;1&lt;/a&gt;&lt;a&gt;2&lt;/a&gt;": the calls give "1" (FastPoint 1), then "2"
        /// (FastPoint 9), then "" with FastPoint back at 0.
        /// </summary>
        public string TagSeek(string Xml, string Tag)
        {   
            if (FastRead)
            {
                Rg = new Regex("<" + Tag + ">(.*?)</" + Tag + ">", RegexOptions.Singleline);
                Mt = Rg.Match(Xml, FastPoint);

                if (Mt.Success)
                {
                    FastPoint = Mt.Index + Mt.Groups[1].Value.Length;
                    return Mt.Groups[1].Value;
                }
                else
                {
                    Rg = new Regex("<.*:" + Tag + ">(.*?)</.*:" + Tag + ">", RegexOptions.Singleline);
                    Mt = Rg.Match(Xml, FastPoint);

                    if (Mt.Success)
                    {
                        FastPoint = Mt.Index + Mt.Groups[1].Value.Length;
                        return Mt.Groups[1].Value;
                    }
                    else
                    {
                        FastPoint = 0;
                        return "";
                    }

                }

            }
            
            Rg = new Regex("<" + Tag + ">(.*?)</" + Tag + ">", RegexOptions.Singleline);
            Mt = Rg.Match(Xml);

            if (Mt.Success)
            {
                return Mt.Groups[1].Value;
            }

            Rg = new Regex("<.*?:" + Tag + ">(.*?)</.*?:" + Tag + ">", RegexOptions.Singleline);
            Mt = Rg.Match(Xml);

            if (Mt.Success)
            {
                return Mt.Groups[1].Value;
            }
 
            return ""; 
        }

        /// <summary>
        /// Finds the first Node element and returns the inner text of the first Tag element inside
        /// it, neither with attributes; a blank Tag or no match gives "".
        /// </summary>
        public string TagSeek(string Xml, string Tag, string Node)
        {
            if (Tag.Trim() == "")
                return "";

            Rg = new Regex("<" + Node + ">(.*?)</" + Node + ">", RegexOptions.Singleline);
            Mt = Rg.Match(Xml); 
            
            if (Mt.Success)
            { 
                Rg = new Regex("<" + Tag + ">(.*?)</" + Tag + ">", RegexOptions.Singleline);
                Mt = Rg.Match(Mt.Groups[1].Value); 

                if (Mt.Success)
                {
                    return Mt.Groups[1].Value;
                }

                return "";
            }

            return "";
        }
            
        /// <summary>
        /// Returns the inner text of the first Node element; without Singleline, content that spans
        /// a line break does not match.
        /// </summary>
        public string TagSeekNode(string Xml, string Node)
        {
            if (Node.Trim() == "")
                return "";

            Rg = new Regex("<" + Node + ">(.*?)</" + Node + ">");
            Mt = Rg.Match(Xml);

            if (Mt.Success)
            {
                return Mt.Groups[1].Value;
            }

            return "";
        }
 
        /// <summary>
        /// Counts TagGroup elements inside the first TagRepet element, neither with attributes and
        /// each on one line. Example:
        /// ("&lt;l&gt;&lt;i&gt;a&lt;/i&gt;&lt;i&gt;b&lt;/i&gt;&lt;/l&gt;", "l", "i") gives 2; with
        /// no TagRepet the count is 0.
        /// </summary>
        public int GetCountTagsInGroup(string XmlGroups, string TagRepet, string TagGroup)
        {
            int Count = 0;
            Rg = new Regex("<" + TagRepet + ">(.*?)</" + TagRepet + ">");
            Mt = Rg.Match(XmlGroups);

            if (Mt.Success)
            {
                string XmlTagRepet = Mt.Groups[1].Value;
                Rg = new Regex("<" + TagGroup + ">(.*?)</" + TagGroup + ">");
                Mt = Rg.Match(XmlTagRepet);

                while (Mt.Success)
                {
                    Count++;
                    // Restarting one past the match start counts each start tag once.
                    Mt = Rg.Match(XmlTagRepet, Mt.Index + 1);
                }

                return Count;

            } else {
                return 0;
            }
        }

        /// <summary>
        /// Same count, but TagRepet's start tag needs a space after the name, TagGroup may carry
        /// attributes, and Singleline lets both span lines.
        /// </summary>
        public int GetCountTagsInGroupWithAttribute(string XmlGroups, string TagRepet, string TagGroup)
        {
            int Count = 0;
            Rg = new Regex("<" + TagRepet + " (.*?)</" + TagRepet + ">", RegexOptions.Singleline);
            Mt = Rg.Match(XmlGroups);

            if (Mt.Success)
            {
                string XmlTagRepet = Mt.Groups[1].Value;
                Rg = new Regex("<" + TagGroup + "(.*?)</" + TagGroup + ">", RegexOptions.Singleline);
                Mt = Rg.Match(XmlTagRepet);

                while (Mt.Success)
                {
                    Count++;
                    Mt = Rg.Match(XmlTagRepet, Mt.Index + 1);
                }

                return Count;

            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the inner text of the zero-based Index-th TagGroup inside the first TagRepet, or
        /// "" if there are fewer. Example: Index 1 on
        /// "&lt;l&gt;&lt;i&gt;a&lt;/i&gt;&lt;i&gt;b&lt;/i&gt;&lt;/l&gt;" gives "b"; an Index of 0
        /// or less gives the first.
        /// </summary>
        public string GetGroup(string XmlGroups, string TagRepet, string TagGroup, int Index)
        {
            int Count = -1;
            Rg = new Regex("<" + TagRepet + ">(.*?)</" + TagRepet + ">");
            Mt = Rg.Match(XmlGroups);

            // With no TagRepet match this is "", so nothing is found below and "" comes back.
            string XmlTagRepet = Mt.Groups[1].Value;
            Rg = new Regex("<" + TagGroup + ">(.*?)</" + TagGroup + ">");
            Mt = Rg.Match(XmlTagRepet);

            // Count becomes 0 for the first match, so the loop advances Index times.
            Count++;
            while (Count < Index && Mt.Success)
            {
                Count++;
                Mt = Rg.Match(XmlTagRepet, Mt.Index + 1);
            }

            if (Mt.Success)
            {
                return Mt.Groups[1].Value;
            } else {
                return "";
            }
        }

        /// <summary>
        /// Like GetGroup, but both tags may have attributes, and the capture starts right after
        /// TagGroup's name, so "&lt;i n='1'&gt;a&lt;/i&gt;" yields " n='1'&gt;a".
        /// </summary>
        public string GetGroupWithAttribute(string XmlGroups, string TagRepet, string TagGroup, int Index)
        {
            int Count = -1;
            Rg = new Regex("<" + TagRepet + "(.*?)</" + TagRepet + ">");
            Mt = Rg.Match(XmlGroups);

            string XmlTagRepet = Mt.Groups[1].Value;
            Rg = new Regex("<" + TagGroup + "(.*?)</" + TagGroup + ">");
            Mt = Rg.Match(XmlTagRepet);

            Count++;
            while (Count < Index && Mt.Success)
            {
                Count++;
                Mt = Rg.Match(XmlTagRepet, Mt.Index + 1);
            }

            if (Mt.Success)
            {
                return Mt.Groups[1].Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Reports false for any exception, including one raised while setting up validation.
        /// </summary>
        public bool IsValidSchema()
        {
            try
            {
                return IsValidSchema(XMLBase); 
            }
            catch
            {
                return false; 
            }
        }

        /// <summary>
        /// Validates ValidXml against the schemas loaded through UrlPath. With no
        /// ValidationEventHandler attached the reader throws at the first validation error, so any
        /// such error or malformed input returns false.
        /// </summary>
        public bool IsValidSchema(string ValidXml)
        {
            
            XmlValidatingReader reader = null;

            try
            {
                reader = new XmlValidatingReader(ValidXml, XmlNodeType.Document, null);
                reader.XmlResolver = new NoXmlResolver();
                reader.Schemas.Add(xmlSchColl);  

                reader.ValidationType = ValidationType.Schema;

                while (reader.Read()) {}
                    
                return true;

            } catch { return false;

            } finally {

                // The reader is closed on every path, after a failure too.
                if (reader != null && reader.ReadState != ReadState.Closed)
                {
                    reader.Close(); 
                }
            }
        }

        /// <summary>
        /// Collects each validation message on its own line so ValidateSchema can report every
        /// error in a document, not only the first.
        /// </summary>
        private void ValidationHandler(object sender, ValidationEventArgs args)
        {
            errors = errors + args.Message + "\r\n";
        }

        public void ValidateSchema()
        {
            ValidateSchema(XMLBase);
        }

        /// <summary>
        /// Validates ValidXml against the UrlPath schemas and throws if anything fails. The handler
        /// lets reading continue past validation errors, so all messages are gathered and thrown
        /// together once the document has been read.
        /// </summary>
        public void ValidateSchema(string ValidXml)
        {
            XmlValidatingReader reader = null;

            try
            {
                reader = new XmlValidatingReader(ValidXml, XmlNodeType.Document, null);
                reader.XmlResolver = new NoXmlResolver();
                reader.Schemas.Add(xmlSchColl);  
                reader.ValidationType = ValidationType.Schema;
                reader.ValidationEventHandler += new ValidationEventHandler(ValidationHandler);
                // Clearing after the handler is attached and before reading keeps messages from
                // earlier calls out of this report.
                errors = "";
                while (reader.Read()) {}

                if (errors.Length > 0)
                {
                    throw new Exception("Erro ao Validar Schema XML " + errors);
                }

            }
            catch(Exception e) {

                // The exception thrown above for schema errors is caught here too, so its message
                // arrives behind both prefixes.
                throw new Exception("Erro ao validar o XML." + e.Message); 
            
            } finally {

                if (reader != null && reader.ReadState != ReadState.Closed)
                {
                    reader.Close(); 
                }
            }
            
        }
	}
}
