using System;

namespace Calvetix.XB.Epma.Types
{
    /// <summary>
    /// Ascending orders of quantitation results
    /// </summary>
    public static class QNSortBy
    {
        /// <summary>By atomic number</summary>
        public static readonly Comparison<QNSortInterface> Element = (x, y) => ((int)x.GetElement()).CompareTo((int)y.GetElement());

        /// <summary>By weight ratio</summary>
        public static readonly Comparison<QNSortInterface> Wt = (x, y) => x.GetWt().CompareTo(y.GetWt());

        /// <summary>By k-ratio</summary>
        public static readonly Comparison<QNSortInterface> KRatio = (x, y) => x.GetKRatio().CompareTo(y.GetKRatio());

        /// <summary>By molar ratio</summary>
        public static readonly Comparison<QNSortInterface> Mol = (x, y) => x.GetMol().CompareTo(y.GetMol());

        /// <summary>By atomic ratio</summary>
        public static readonly Comparison<QNSortInterface> At = (x, y) => x.GetAt().CompareTo(y.GetAt());
    }
}
