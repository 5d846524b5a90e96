using System;

namespace Calvetix.XB.Epma.MathLib
{
    /// <summary>
    /// Characteristics of a single peak of a spectrum.
    /// </summary>
    public static class PeakAnalysis
    {
        #region Methods
        /// <summary>
        /// Width, position and background of the peak at <paramref name="peakPos"/> inside the window
        /// start..end (indices, either order). The peak index is moved uphill to the local maximum (the window
        /// maximum when peakPos lies outside the window). With <paramref name="searchBG"/> the background is the
        /// straight line between the minima left and right of the peak inside the window, otherwise the value
        /// passed in <paramref name="bgInt"/> (0 for a background-removed spectrum) is used.
        /// </summary>
        /// <param name="searchBG">search the background in the window</param>
        /// <param name="intensity">spectrum</param>
        /// <param name="start">window start index</param>
        /// <param name="end">window end index</param>
        /// <param name="peakPos">peak index</param>
        /// <param name="ratio">height ratio of the width (0.5 = FWHM)</param>
        /// <param name="low">out: index at or below the lower crossing</param>
        /// <param name="high">out: index at or above the upper crossing</param>
        /// <param name="halfWidth">out: width at ratio of the net height, in points (interpolated)</param>
        /// <param name="peakWL">out: peak position as a FRACTIONAL INDEX into intensity (midpoint of the two
        /// interpolated crossings); the caller converts it to a wavelength with its wavelength array</param>
        /// <param name="bgInt">in/out: background intensity under the peak</param>
        public static void SearchCharacteristicWL(bool searchBG, double[] intensity, int start, int end, int peakPos, double ratio,
            ref int low, ref int high, ref double halfWidth, ref double peakWL, ref double bgInt)
        {
            int lo = Math.Max(0, Math.Min(start, end));
            int hi = Math.Min(intensity.Length - 1, Math.Max(start, end));
            int p = peakPos;
            if (p < lo || p > hi)
            {
                p = lo;
                for (int i = lo + 1; i <= hi; i++)
                {
                    if (intensity[i] > intensity[p])
                    {
                        p = i;
                    }
                }
            }
            while (p > lo && intensity[p - 1] > intensity[p])
            {
                p--;
            }
            while (p < hi && intensity[p + 1] > intensity[p])
            {
                p++;
            }

            if (searchBG)
            {
                int left = WaveformLib.ArgMin(intensity, lo, p);
                int right = WaveformLib.ArgMin(intensity, p, hi);
                bgInt = right == left ? intensity[left]
                    : intensity[left] + (intensity[right] - intensity[left]) * (p - left) / (right - left);
            }

            double level = bgInt + ratio * (intensity[p] - bgInt);
            double lower = WaveformLib.Crossing(intensity, p, -1, level, lo);
            double upper = WaveformLib.Crossing(intensity, p, 1, level, hi);
            halfWidth = upper - lower;
            peakWL = 0.5 * (lower + upper);
            low = (int)Math.Floor(lower);
            high = (int)Math.Ceiling(upper);
        }
        #endregion
    }
}
