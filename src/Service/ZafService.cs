// STAND-IN for the ZAF matrix correction of the quantitation. The real calculation needs the
// physics and absorption tables of the instrument maker; this one takes the ZAF factor as 1 for
// every element, so the concentrations are the normalised k-ratios, and fills every output.
using System.Collections.Generic;
using System.Linq;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// Quantitation from the k-ratios (stand-in: ZAF = 1)
    /// </summary>
    public class ZafService : ServiceBase<ZafService>
    {
        #region Fields
        /// <summary>Standard atomic weights of H (index 1) to U (index 92)</summary>
        private static readonly double[] AtomicWeights =
        {
            0, 1.008, 4.0026, 6.94, 9.0122, 10.81, 12.011, 14.007, 15.999, 18.998, 20.180,
            22.990, 24.305, 26.982, 28.085, 30.974, 32.06, 35.45, 39.948, 39.098, 40.078,
            44.956, 47.867, 50.942, 51.996, 54.938, 55.845, 58.933, 58.693, 63.546, 65.38,
            69.723, 72.630, 74.922, 78.971, 79.904, 83.798, 85.468, 87.62, 88.906, 91.224,
            92.906, 95.95, 98, 101.07, 102.91, 106.42, 107.87, 112.41, 114.82, 118.71,
            121.76, 127.60, 126.90, 131.29, 132.91, 137.33, 138.91, 140.12, 140.91, 144.24,
            145, 150.36, 151.96, 157.25, 158.93, 162.50, 164.93, 167.26, 168.93, 173.05,
            174.97, 178.49, 180.95, 183.84, 186.21, 190.23, 192.22, 195.08, 196.97, 200.59,
            204.38, 207.2, 208.98, 209, 210, 222, 223, 226, 227, 232.04,
            231.04, 238.03,
        };
        #endregion

        #region Methods
        /// <summary>
        /// Quantifies the elements: k-ratio = intensity / standard intensity, ZAF = 1, weight ratio = k,
        /// normalised to a total of 1, atomic (and molar and cation) ratios from the atomic weights;
        /// false when there is no element or no intensity
        /// </summary>
        public bool CalculateQLZaf(ZafCondition condition, ref List<ZafQLParam> parameters)
        {
            foreach (ZafQLParam param in parameters)
            {
                param.KValue = param.StdIntensity > 0 ? param.Intensity / param.StdIntensity : 0;
                param.GZ = 1;
                param.GA = 1;
                param.GF = 1;
                param.Zaf = 1;
                param.WeightRatio = param.KValue * param.Zaf;
                param.ElementCompound = param.Compound ?? param.Element.ToString();
            }
            double weightTotal = parameters.Sum(param => param.WeightRatio);
            double atomTotal = parameters.Sum(param => param.WeightRatio / AtomicWeights[(int)param.Element]);
            if (weightTotal <= 0)
            {
                return false;
            }
            foreach (ZafQLParam param in parameters)
            {
                param.WeightRatioNorm = param.WeightRatio / weightTotal;
                param.AtomicRatio = param.WeightRatio / AtomicWeights[(int)param.Element] / atomTotal;
                param.MolRatio = param.AtomicRatio;
                param.CationRatio = param.AtomicRatio;
            }
            return true;
        }
        #endregion
    }
}
