// Namespaces that the sources name in using directives only: a namespace exists for C#
// once it holds a type, so each gets its documentation class (the NamespaceDoc convention).

namespace Calvetix.XB.Epma.Base.Util
{
    /// <summary>
    /// Utilities of the base layer.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Calvetix.XB.Epma.Props.Data
{
    /// <summary>
    /// Settings of the data classes.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Calvetix.XB.Epma.Base.Gui
{
    /// <summary>
    /// User interface parts of the base layer.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Calvetix.XB.Epma.Base.Data
{
    /// <summary>
    /// Data parts of the base layer.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Calvetix.XB.Epma.Base.Render
{
    /// <summary>
    /// Rendering parts of the base layer.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Calvetix.XB.Epma.CalcLib
{
    /// <summary>
    /// Calculation library.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Calvetix.XB.Epma.CoreLib
{
    /// <summary>
    /// Core library.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
