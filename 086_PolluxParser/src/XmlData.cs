using System.Collections;
using System.Text;

namespace Pollux.Parser
{
    /// <summary>
    /// Text queued for one tag by XmlManipulation: what goes before the element, after it, and the
    /// attributes added to its start tag.
    /// </summary>
    internal class XmlData
    {
        public StringBuilder sbBef = new StringBuilder();
        public StringBuilder sbAft = new StringBuilder();
        public StringBuilder sbAttribute = new StringBuilder();
    }

    /// <summary>
    /// Values queued for the repeated occurrences of one tag, keyed by the zero-based occurrence
    /// index: an XmlData for inserted XML, or the new text for value updates.
    /// </summary>
    internal class XmlDataGroup
    {
        public int Position;
        public Hashtable htValues = new Hashtable();
    }
}
