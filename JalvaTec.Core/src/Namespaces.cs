// Namespaces of this library that the parts import without using any of their types. Each holds
// one empty type so that the namespace exists and those using directives compile.

namespace JalvaTec.Core.Cache
{
    /// <summary>Cache helpers.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Classes
{
    /// <summary>Common classes.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Collections
{
    /// <summary>Collection helpers.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Data
{
    /// <summary>Data helpers.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Exceptions
{
    /// <summary>Exceptions.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Extensions
{
    /// <summary>Extension methods.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Extensions.String
{
    /// <summary>String extension methods.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Helpers.i18n
{
    /// <summary>Internationalization helpers.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Net.Http
{
    /// <summary>HTTP helpers.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Net.Protocols.Http
{
    /// <summary>HTTP protocol helpers.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Protocols
{
    /// <summary>Protocol helpers.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Session
{
    /// <summary>Session helpers.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.Types.String
{
    /// <summary>String types.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.Core.UI
{
    /// <summary>User interface helpers.</summary>
    public static class NamespaceDoc { }
}
