using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Data.QLProps;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// The user's graph settings of the multi display: the same items as the multi display's own <see cref="GraphDisplayProp"/>
    /// </summary>
    [PropsClass]
    public class AppQLMultiDisplayProp : GraphDisplayProp
    {
    }
}
