using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Scale arithmetic shared by the drawing classes: nice tick steps, value to pixel mapping, tick texts and fonts.
    /// Nice steps are 1, 2, 2.5 and 5 x 10^n; a full scale is divided into at most 10 steps.
    /// </summary>
    public static class DrawUtility
    {
        #region Constants
        /// <summary>
        /// Font size [pt] used when a size of 0 or less (not set) is given
        /// </summary>
        internal const float DefaultFontSize = 9f;

        /// <summary>
        /// Length of a tick mark [px]
        /// </summary>
        internal const float TickLength = 4f;

        /// <summary>
        /// Pixel coordinates are kept within +-Limit so that GDI+ never sees overflowing values
        /// </summary>
        private const float Limit = 1e6f;

        private static readonly double[] Mantissas = { 1.0, 2.0, 2.5, 5.0 };
        #endregion

        #region Public methods
        /// <summary>
        /// Rounds a full scale up, in place, to the smallest multiple of a nice step (1, 2, 2.5, 5 x 10^n) that divides
        /// it into at most 10 steps, and returns that step: 734 becomes 800 (step 100), 1000 stays 1000 (step 100),
        /// 1001 becomes 1200 (step 200). A nice full scale is kept as it is. A value of 0 or less (or not finite)
        /// is left unchanged and the step returned is 0.
        /// </summary>
        /// <param name="maxValue">full scale, rounded up in place</param>
        /// <returns>tick step of the new full scale</returns>
        public static double ModifyStepValue(ref double maxValue)
        {
            double step = NiceStep(maxValue, 10);
            if (step > 0.0)
            {
                maxValue = Clean(Math.Ceiling(maxValue / step - 1e-9) * step);
            }
            return step;
        }
        #endregion

        #region Internal helpers
        /// <summary>
        /// Smallest nice step (1, 2, 2.5, 5 x 10^n) that divides span into at most maxDivisions steps; 0 when span is not a positive finite number.
        /// </summary>
        internal static double NiceStep(double span, int maxDivisions)
        {
            if (!(span > 0.0) || double.IsInfinity(span))
            {
                return 0.0;
            }
            maxDivisions = Math.Max(1, maxDivisions);
            int exponent = (int)Math.Floor(Math.Log10(span / maxDivisions));
            for (int e = exponent; ; e++)
            {
                foreach (double mantissa in Mantissas)
                {
                    double step = Clean(mantissa * Math.Pow(10.0, e));
                    if (span / step <= maxDivisions * (1.0 + 1e-9))
                    {
                        return step;
                    }
                }
            }
        }

        /// <summary>
        /// The multiples of step between the two values (either order), ascending.
        /// </summary>
        internal static List<double> Ticks(double a, double b, double step)
        {
            List<double> ticks = new List<double>();
            if (step > 0.0)
            {
                double low = Math.Min(a, b);
                double high = Math.Max(a, b);
                double first = Math.Ceiling(low / step - 1e-9);
                for (int i = 0; first + i <= Math.Floor(high / step + 1e-9); i++)
                {
                    ticks.Add(Clean((first + i) * step));
                }
            }
            return ticks;
        }

        /// <summary>
        /// Formats a tick value with as many decimals as the step needs (invariant culture).
        /// </summary>
        internal static string Format(double value, double step)
        {
            int decimals = 0;
            while (decimals < 10 && step > 0.0 && Math.Abs(step * Math.Pow(10.0, decimals) - Math.Round(step * Math.Pow(10.0, decimals))) > 1e-6)
            {
                decimals++;
            }
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Linear mapping of value from [v0, v1] onto [p0, p1]; p0 when the range is empty, NaN when value is not finite.
        /// </summary>
        internal static float Map(double value, double v0, double v1, float p0, float p1)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return float.NaN;
            }
            double p = v1 == v0 ? p0 : p0 + (value - v0) / (v1 - v0) * (p1 - p0);
            return (float)Math.Max(-Limit, Math.Min(Limit, p));
        }

        /// <summary>
        /// X pixel of a value: NORMAL puts the larger range end at left, Left2Right the smaller one.
        /// </summary>
        internal static float MapX(double value, double xMin, double xMax, DrawDirection direction, float left, float right)
        {
            double low = Math.Min(xMin, xMax);
            double high = Math.Max(xMin, xMax);
            return direction == DrawDirection.Left2Right
                ? Map(value, low, high, left, right)
                : Map(value, high, low, left, right);
        }

        /// <summary>
        /// Y pixel of a value: the smaller range end at bottom, the larger one at top.
        /// </summary>
        internal static float MapY(double value, double yMin, double yMax, float bottom, float top)
        {
            return Map(value, Math.Min(yMin, yMax), Math.Max(yMin, yMax), bottom, top);
        }

        /// <summary>
        /// A font that always exists: an empty or unknown name gives the generic sans-serif family,
        /// a size of 0 or less gives DefaultFontSize, other sizes are at least 1 pt.
        /// </summary>
        internal static Font CreateFont(string name, float size)
        {
            size = size > 0f ? Math.Max(1f, size) : DefaultFontSize;
            if (!string.IsNullOrEmpty(name))
            {
                try
                {
                    return new Font(name, size);
                }
                catch (ArgumentException)
                {
                }
            }
            return new Font(FontFamily.GenericSansSerif, size);
        }
        #endregion

        #region Private helpers
        private static double Clean(double value)
        {
            return double.Parse(value.ToString("G14", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
