// A stand-in for the CAD host's API: the support namespaces. The symbols only import them.

namespace Valnovex.SP3D.Support.Middle
{
    /// <summary>Only the namespace is used by the code.</summary>
    public interface ISupportMiddleNamespace { }
}

namespace Valnovex.SP3D.Content.Support.Middle
{
    /// <summary>Only the namespace is used by the code.</summary>
    public interface IContentSupportMiddleNamespace { }
}

namespace Valnovex.SP3D.Content.Support.Symbols
{
    /// <summary>Only the namespace is used by the code.</summary>
    public interface IContentSupportSymbolsNamespace { }
}

namespace Valnovex.SP3D.Content.Support.Symbols.Services
{
    /// <summary>Only the namespace is used by the code.</summary>
    public interface IContentSupportSymbolsServicesNamespace { }
}
