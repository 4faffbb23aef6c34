// Stand-in for System.DirectoryServices.Protocols (over Mono's Novell.Directory.Ldap): the search
// response and its entries and attributes as 009, 022, 055 and 056 read them. As in the
// framework, attribute names are matched ignoring case and a missing attribute reads as null; an
// attribute value reads as a string when it is valid UTF-8 and as byte[] otherwise, while
// enumerating a DirectoryAttribute gives the raw byte[] values.
using System.Collections;
using System.Text;

namespace System.DirectoryServices.Protocols
{
    /// <summary>
    /// The server's answer to a DirectoryRequest.
    /// </summary>
    public abstract class DirectoryResponse
    {
        internal DirectoryResponse(ResultCode resultCode, string errorMessage, string matchedDN, DirectoryControl[] controls)
        {
            ResultCode = resultCode;
            ErrorMessage = errorMessage;
            MatchedDN = matchedDN;
            _controls = controls ?? new DirectoryControl[0];
        }

        private readonly DirectoryControl[] _controls;

        public ResultCode ResultCode { get; private set; }

        public string ErrorMessage { get; private set; }

        public string MatchedDN { get; private set; }

        /// <summary>The controls the server returned, in the order it sent them.</summary>
        public DirectoryControl[] Controls
        {
            get { return (DirectoryControl[])_controls.Clone(); }
        }
    }

    /// <summary>
    /// The entries a search returned.
    /// </summary>
    public class SearchResponse : DirectoryResponse
    {
        internal SearchResponse(SearchResultEntryCollection entries, ResultCode resultCode, string errorMessage, string matchedDN, DirectoryControl[] controls)
            : base(resultCode, errorMessage, matchedDN, controls)
        {
            Entries = entries;
        }

        public SearchResultEntryCollection Entries { get; private set; }
    }

    /// <summary>
    /// The entries of a search response.
    /// </summary>
    public class SearchResultEntryCollection : ReadOnlyCollectionBase
    {
        internal SearchResultEntryCollection()
        {
        }

        public SearchResultEntry this[int index]
        {
            get { return (SearchResultEntry)InnerList[index]; }
        }

        internal void Add(SearchResultEntry entry)
        {
            InnerList.Add(entry);
        }
    }

    /// <summary>
    /// One entry a search returned.
    /// </summary>
    public class SearchResultEntry
    {
        internal SearchResultEntry(string distinguishedName, SearchResultAttributeCollection attributes)
        {
            DistinguishedName = distinguishedName;
            Attributes = attributes;
        }

        public string DistinguishedName { get; private set; }

        public SearchResultAttributeCollection Attributes { get; private set; }
    }

    /// <summary>
    /// The attributes of a search result entry, by name (ignoring case).
    /// </summary>
    public class SearchResultAttributeCollection : DictionaryBase
    {
        internal SearchResultAttributeCollection()
        {
        }

        /// <summary>
        /// The attribute named <paramref name="attributeName"/>, or null when the entry has none.
        /// </summary>
        public DirectoryAttribute this[string attributeName]
        {
            get
            {
                if (attributeName == null)
                    throw new ArgumentNullException("attributeName");
                return (DirectoryAttribute)Dictionary[attributeName.ToLowerInvariant()];
            }
        }

        /// <summary>
        /// Whether the entry has an attribute named <paramref name="attributeName"/> (ignoring case).
        /// </summary>
        public bool Contains(string attributeName)
        {
            if (attributeName == null)
                throw new ArgumentNullException("attributeName");
            return Dictionary.Contains(attributeName.ToLowerInvariant());
        }

        internal void Add(DirectoryAttribute attribute)
        {
            Dictionary[attribute.Name.ToLowerInvariant()] = attribute;
        }
    }

    /// <summary>
    /// An attribute of a search result entry with its values.
    /// </summary>
    public class DirectoryAttribute : CollectionBase
    {
        private static readonly UTF8Encoding Utf8WithErrorDetection = new UTF8Encoding(false, true);

        internal DirectoryAttribute(string name, byte[][] values)
        {
            Name = name;
            foreach (byte[] value in values)
                InnerList.Add(value);
        }

        public string Name { get; private set; }

        /// <summary>
        /// The value at <paramref name="index"/>: a string when it is valid UTF-8, else byte[].
        /// </summary>
        public object this[int index]
        {
            get
            {
                byte[] value = (byte[])InnerList[index];
                try
                {
                    return Utf8WithErrorDetection.GetString(value);
                }
                catch (ArgumentException)
                {
                    return value;
                }
            }
        }
    }
}
