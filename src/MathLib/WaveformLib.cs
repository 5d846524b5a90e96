using System;
using System.Collections.Generic;

namespace Calvetix.XB.Epma.MathLib
{
    /// <summary>
    /// Waveform processing of a spectrum (intensity per wavelength step):
    /// smoothing, background line and peak search.
    /// </summary>
    public static class WaveformLib
    {
        #region Types
        /// <summary>
        /// One peak found by <see cref="PeakSearch"/> (all positions are indices into the spectrum).
        /// </summary>
        public class PeakSearchData1600
        {
            /// <summary>Index of the peak maximum</summary>
            public int PeakPos;
            /// <summary>Index nearest to the half height on the left (lower index) side</summary>
            public int HWLPos;
            /// <summary>Index nearest to the half height on the right (higher index) side</summary>
            public int HWRPos;
            /// <summary>Background point on the higher index side (the scan end, the shorter wavelength)</summary>
            public int BGMinusPos;
            /// <summary>Background point on the lower index side (the scan start, the longer wavelength)</summary>
            public int BGPlusPos;
            /// <summary>Background intensity under the peak maximum</summary>
            public double dBgInt;
        }
        #endregion

        #region Smoothing
        /// <summary>
        /// Savitzky-Golay smoothing: a polynomial of <paramref name="degree"/> is fitted by least squares
        /// over a window of <paramref name="points"/> (an even count is taken as points + 1) and evaluated at
        /// the centre; repeated <paramref name="counts"/> times (at least once). Degree 0 and 1 give the moving
        /// average. Near the ends the window shrinks symmetrically (the first and last point stay as they are),
        /// so the length is kept and a straight line stays straight.
        /// </summary>
        /// <param name="degree">polynomial degree</param>
        /// <param name="points">window width in points</param>
        /// <param name="counts">number of passes</param>
        /// <param name="data">spectrum</param>
        /// <returns>new smoothed array of the same length</returns>
        public static double[] Smoothing(int degree, int points, int counts, double[] data)
        {
            double[] result = (double[])data.Clone();
            int half = Math.Max(0, points / 2);
            double[][] weights = new double[half + 1][];
            for (int h = 0; h <= half; h++)
            {
                weights[h] = SavitzkyGolayWeights(h, degree);
            }

            int n = data.Length;
            for (int pass = 0; pass < Math.Max(1, counts) && half > 0; pass++)
            {
                double[] source = (double[])result.Clone();
                for (int i = 0; i < n; i++)
                {
                    int h = Math.Min(half, Math.Min(i, n - 1 - i));
                    double sum = 0.0;
                    for (int k = -h; k <= h; k++)
                    {
                        sum += weights[h][k + h] * source[i + k];
                    }
                    result[i] = sum;
                }
            }
            return result;
        }

        /// <summary>
        /// Weights giving the value at the centre of a least-squares polynomial over 2h+1 points.
        /// </summary>
        private static double[] SavitzkyGolayWeights(int h, int degree)
        {
            double[] weights = new double[2 * h + 1];
            if (h == 0)
            {
                weights[0] = 1.0;
                return weights;
            }

            int m = Math.Max(0, Math.Min(degree, 2 * h)) + 1;
            double[,] normal = new double[m, m];
            double[] unit = new double[m];
            unit[0] = 1.0;
            for (int k = -h; k <= h; k++)
            {
                double x = (double)k / h;
                for (int p = 0; p < m; p++)
                {
                    for (int q = 0; q < m; q++)
                    {
                        normal[p, q] += Math.Pow(x, p + q);
                    }
                }
            }

            // value at x = 0 is c0 = e0' (A'A)^-1 A'y, so weight_k = sum_p z_p x_k^p with (A'A) z = e0
            double[] z = Solve(normal, unit);
            for (int k = -h; k <= h; k++)
            {
                double x = (double)k / h;
                for (int p = 0; p < m; p++)
                {
                    weights[k + h] += z[p] * Math.Pow(x, p);
                }
            }
            return weights;
        }
        #endregion

        #region Background
        /// <summary>
        /// Background line under the peaks by iterative peak clipping (SNIP): for each clipping distance
        /// p = pickUpInterval, pickUpInterval - 1, .., 1 every point is lowered to the mean of the points p before
        /// and p after it when that mean is lower (p shrinks near the ends); the whole sweep is repeated
        /// <paramref name="bgCounts"/> times (at least once). Peaks narrower than about 2 pickUpInterval are
        /// removed, a straight (sloped) background is kept as it is and the result is never above the data.
        /// </summary>
        /// <param name="pickUpInterval">largest clipping distance in points (at least 1)</param>
        /// <param name="bgCounts">number of sweeps</param>
        /// <param name="data">spectrum (normally smoothed)</param>
        /// <returns>background of the same length</returns>
        public static double[] GetBGLine(int pickUpInterval, int bgCounts, double[] data)
        {
            int n = data.Length;
            double[] line = (double[])data.Clone();
            for (int pass = 0; pass < Math.Max(1, bgCounts); pass++)
            {
                for (int p = Math.Max(1, pickUpInterval); p >= 1; p--)
                {
                    double[] previous = (double[])line.Clone();
                    for (int i = 1; i < n - 1; i++)
                    {
                        int q = Math.Min(p, Math.Min(i, n - 1 - i));
                        line[i] = Math.Min(previous[i], 0.5 * (previous[i - q] + previous[i + q]));
                    }
                }
            }
            return line;
        }
        #endregion

        #region Peak search
        /// <summary>
        /// Peak search. A candidate is a point of <paramref name="data"/> that is the maximum of the
        /// +-range/2 points around it (strictly above the points before it); candidates closer than range/2
        /// to an end are not reported. Its background points are the minima of <paramref name="data2"/> within
        /// bgSearchRange points on each side (BG+ before it, at the longer wavelength; BG- after it), the
        /// background under the peak is the straight line between them.
        /// Rule: a peak is reported when its net height h = data2[peak] - background satisfies
        /// h &gt; 3 sqrt(background) (counting statistics) and h &gt;= hmax * 10^(-3 (1 - sensitivity)),
        /// hmax being the largest such height: sensitivity 1 keeps only the largest peak, 0.5 keeps peaks down
        /// to 3 % of it, 0 down to 0.1 %.
        /// </summary>
        /// <param name="range">peak window in points</param>
        /// <param name="sensitivity">0 (most sensitive) .. 1</param>
        /// <param name="bgSearchRange">background search range in points (range when not positive)</param>
        /// <param name="data">spectrum used to locate the maxima</param>
        /// <param name="data2">spectrum used for background, height and half width</param>
        /// <returns>peaks in index order (empty when none)</returns>
        public static List<PeakSearchData1600> PeakSearch(int range, double sensitivity, int bgSearchRange, double[] data, double[] data2)
        {
            int n = data.Length;
            int half = Math.Max(1, range / 2);
            int bgRange = bgSearchRange > 0 ? bgSearchRange : range;
            List<PeakSearchData1600> candidates = new List<PeakSearchData1600>();
            List<double> heights = new List<double>();
            double maxHeight = 0.0;

            for (int p = half; p < n - half; p++)
            {
                if (!IsLocalMaximum(data, p, half))
                {
                    continue;
                }
                PeakSearchData1600 peak = new PeakSearchData1600();
                peak.PeakPos = p;
                peak.BGPlusPos = ArgMin(data2, Math.Max(0, p - bgRange), p);
                peak.BGMinusPos = ArgMin(data2, p, Math.Min(n - 1, p + bgRange));
                int left = peak.BGPlusPos, right = peak.BGMinusPos;
                peak.dBgInt = right == left ? data2[left] : data2[left] + (data2[right] - data2[left]) * (p - left) / (right - left);

                double height = data2[p] - peak.dBgInt;
                if (height <= 0.0 || height <= 3.0 * Math.Sqrt(Math.Max(0.0, peak.dBgInt)))
                {
                    continue;
                }
                double level = peak.dBgInt + 0.5 * height;
                peak.HWLPos = (int)Math.Round(Crossing(data2, p, -1, level, left));
                peak.HWRPos = (int)Math.Round(Crossing(data2, p, 1, level, right));
                candidates.Add(peak);
                heights.Add(height);
                maxHeight = Math.Max(maxHeight, height);
            }

            double threshold = maxHeight * Math.Pow(10.0, -3.0 * (1.0 - sensitivity));
            List<PeakSearchData1600> found = new List<PeakSearchData1600>();
            for (int i = 0; i < candidates.Count; i++)
            {
                if (heights[i] >= threshold)
                {
                    found.Add(candidates[i]);
                }
            }
            return found;
        }

        /// <summary>
        /// True when data[p] is above the half points before it and not below the half points after it.
        /// </summary>
        private static bool IsLocalMaximum(double[] data, int p, int half)
        {
            for (int j = p - half; j < p; j++)
            {
                if (data[j] >= data[p])
                {
                    return false;
                }
            }
            for (int j = p + 1; j <= p + half; j++)
            {
                if (data[j] > data[p])
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Index of the smallest value in data[from..to] (both inclusive).
        /// </summary>
        internal static int ArgMin(double[] data, int from, int to)
        {
            int index = from;
            for (int i = from + 1; i <= to; i++)
            {
                if (data[i] < data[index])
                {
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Fractional index where the curve, followed from <paramref name="peak"/> in direction
        /// <paramref name="dir"/> (+1 / -1), first drops below <paramref name="level"/> (linear interpolation);
        /// <paramref name="limit"/> when it does not before that index.
        /// </summary>
        internal static double Crossing(double[] data, int peak, int dir, double level, int limit)
        {
            int i = peak;
            while (i != limit && data[i + dir] >= level)
            {
                i += dir;
            }
            if (i == limit)
            {
                return limit;
            }
            double drop = data[i] - data[i + dir];
            return drop <= 0.0 ? i : i + dir * Math.Max(0.0, data[i] - level) / drop;
        }

        /// <summary>
        /// Solves a x = b by Gaussian elimination with partial pivoting (a and b are overwritten).
        /// </summary>
        /// <returns>x, or null when the matrix is singular</returns>
        internal static double[] Solve(double[,] a, double[] b)
        {
            int m = b.Length;
            double scale = 0.0;
            foreach (double v in a)
            {
                scale = Math.Max(scale, Math.Abs(v));
            }
            for (int col = 0; col < m; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < m; row++)
                {
                    if (Math.Abs(a[row, col]) > Math.Abs(a[pivot, col]))
                    {
                        pivot = row;
                    }
                }
                if (Math.Abs(a[pivot, col]) <= 1e-12 * scale || scale == 0.0)
                {
                    return null;
                }
                for (int k = 0; k < m; k++)
                {
                    double t = a[col, k];
                    a[col, k] = a[pivot, k];
                    a[pivot, k] = t;
                }
                double tb = b[col];
                b[col] = b[pivot];
                b[pivot] = tb;
                for (int row = col + 1; row < m; row++)
                {
                    double f = a[row, col] / a[col, col];
                    for (int k = col; k < m; k++)
                    {
                        a[row, k] -= f * a[col, k];
                    }
                    b[row] -= f * b[col];
                }
            }
            double[] x = new double[m];
            for (int row = m - 1; row >= 0; row--)
            {
                double sum = b[row];
                for (int k = row + 1; k < m; k++)
                {
                    sum -= a[row, k] * x[k];
                }
                x[row] = sum / a[row, row];
            }
            return x;
        }
        #endregion
    }
}
