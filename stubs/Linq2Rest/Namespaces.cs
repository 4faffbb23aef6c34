// Stand-in for Linq2Rest: 059's Nancy modules import the namespaces Linq2Rest and
// Linq2Rest.Provider but call nothing from them, so this stand-in only declares the two
// namespaces (a using directive needs its namespace to exist) and holds no public members.
namespace Linq2Rest
{
    internal static class NamespaceDeclaration
    {
    }
}

namespace Linq2Rest.Provider
{
    internal static class NamespaceDeclaration
    {
    }
}
