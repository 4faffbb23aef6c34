// Stand-in for Microsoft.Web.Services2 (WSE 2.0): the namespaces that 054's and 064's proxies and
// senders import but call nothing from (Attachments, Messaging, Security.X509). A using directive
// needs its namespace to exist, so each is declared here with no public members.
namespace Microsoft.Web.Services2.Attachments
{
    internal static class NamespaceDeclaration
    {
    }
}

namespace Microsoft.Web.Services2.Messaging
{
    internal static class NamespaceDeclaration
    {
    }
}

namespace Microsoft.Web.Services2.Security.X509
{
    internal static class NamespaceDeclaration
    {
    }
}
