using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Condition of a ZAF quantitation
    /// </summary>
    public class ZafCondition
    {
        /// <summary>Accelerating voltage [kV]</summary>
        public double AccVoltage { get; set; }

        /// <summary>Quantitation method</summary>
        public QuantitizeMethod Method { get; set; }

        /// <summary>Number of oxygen atoms of the oxides</summary>
        public int OxygenCount { get; set; }

        /// <summary>True to take the water content into account</summary>
        public bool WaterInclusion { get; set; }
    }
}
