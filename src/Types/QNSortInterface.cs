namespace Calvetix.XB.Epma.Types
{
    /// <summary>
    /// A quantitation result that <see cref="QNSortBy"/> can sort
    /// </summary>
    public interface QNSortInterface
    {
        /// <summary>Element</summary>
        Element GetElement();

        /// <summary>Weight ratio</summary>
        double GetWt();

        /// <summary>k-ratio</summary>
        double GetKRatio();

        /// <summary>Molar ratio</summary>
        double GetMol();

        /// <summary>Atomic ratio</summary>
        double GetAt();
    }
}
