using System;
using System.Net;
using System.Xml;

namespace Pollux.Parser
{
    /// <summary>
    /// A resolver that fetches nothing: every external entity or DTD is refused. The validating
    /// readers use it where they would set XmlResolver to null, because on Mono a null resolver
    /// also switches off the schema collection, so nothing would be validated.
    /// </summary>
    internal class NoXmlResolver : XmlResolver
    {
        public override ICredentials Credentials
        {
            set { }
        }

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            return null;
        }
    }
}
