using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// One element of a ZAF quantitation: its measured and standard intensities in, its results out
    /// </summary>
    public class ZafQLParam
    {
        #region Input
        /// <summary>Element</summary>
        public Element Element { get; set; }

        /// <summary>X-ray line</summary>
        public XRayType XRayType { get; set; }

        /// <summary>Compound the element is calculated as (null: the element)</summary>
        public string Compound { get; set; }

        /// <summary>Net intensity of the sample</summary>
        public double Intensity { get; set; }

        /// <summary>Intensity of the standard under the same condition</summary>
        public double StdIntensity { get; set; }
        #endregion

        #region Output
        /// <summary>Element or compound calculated</summary>
        public string ElementCompound { get; set; }

        /// <summary>k-ratio: intensity over standard intensity</summary>
        public double KValue { get; set; }

        /// <summary>Atomic number correction</summary>
        public double GZ { get; set; }

        /// <summary>Absorption correction</summary>
        public double GA { get; set; }

        /// <summary>Fluorescence correction</summary>
        public double GF { get; set; }

        /// <summary>ZAF correction factor</summary>
        public double Zaf { get; set; }

        /// <summary>Weight ratio</summary>
        public double WeightRatio { get; set; }

        /// <summary>Weight ratio normalised to a total of 1</summary>
        public double WeightRatioNorm { get; set; }

        /// <summary>Atomic ratio</summary>
        public double AtomicRatio { get; set; }

        /// <summary>Molar ratio</summary>
        public double MolRatio { get; set; }

        /// <summary>Cation ratio</summary>
        public double CationRatio { get; set; }
        #endregion
    }
}
