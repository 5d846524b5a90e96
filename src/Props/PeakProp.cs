using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Data.QLProps;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// An identified peak: the element, line and peak type of a spectrum's peak (<see cref="PeakListProp"/>)
    /// </summary>
    [PropsClass]
    public class PeakProp : PeakListProp
    {
    }
}
