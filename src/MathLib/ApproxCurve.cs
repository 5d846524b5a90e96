using System;
using System.Drawing;

namespace Calvetix.XB.Epma.MathLib
{
    /// <summary>
    /// Approximation curve: least-squares quadratic y = c0 + c1 (x - xm) + c2 (x - xm)^2 through a set of points
    /// (xm = mean x). With fewer than three distinct x values the degree drops to a line or a constant.
    /// </summary>
    public class ApproxCurve
    {
        #region Fields
        private readonly double center;
        private readonly double[] coefficients;
        #endregion

        #region Constructor
        /// <summary>
        /// Fits the curve.
        /// </summary>
        /// <param name="mode">curve type; only 0 (quadratic) exists</param>
        /// <param name="points">points (X = wavelength, Y = intensity)</param>
        public ApproxCurve(int mode, PointF[] points)
        {
            int n = points.Length;
            foreach (PointF point in points)
            {
                center += point.X / (double)n;
            }
            for (int degree = Math.Min(2, n - 1); degree >= 0 && coefficients == null; degree--)
            {
                int m = degree + 1;
                double[,] normal = new double[m, m];
                double[] right = new double[m];
                foreach (PointF point in points)
                {
                    double x = point.X - center;
                    for (int p = 0; p < m; p++)
                    {
                        right[p] += point.Y * Math.Pow(x, p);
                        for (int q = 0; q < m; q++)
                        {
                            normal[p, q] += Math.Pow(x, p + q);
                        }
                    }
                }
                coefficients = WaveformLib.Solve(normal, right);
            }
            if (coefficients == null)
            {
                coefficients = new double[] { 0.0 };
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Evaluates the curve at every x.
        /// </summary>
        /// <param name="x">x values</param>
        /// <returns>curve values, same length as x</returns>
        public double[] GetCurve(double[] x)
        {
            double[] y = new double[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                double u = x[i] - center;
                for (int p = coefficients.Length - 1; p >= 0; p--)
                {
                    y[i] = y[i] * u + coefficients[p];
                }
            }
            return y;
        }
        #endregion
    }
}
