/*
 * Feeds synthetic spectra through the numeric routines and compares the results with known
 * answers. The spectra are built from straight lines, Gaussian peaks and seeded noise. The
 * routines cover smoothing, background lines, peak search, characteristic-wavelength fitting,
 * current correction, curve approximation, expressions across data sets and resampling. Spectrum
 * builds an array from an index function. Rms measures the distance from the noise-free curve, so
 * tolerances can be stated against the exact input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Calvetix.XB.Epma.MathLib;
using Xunit;

namespace Epma.Tests
{
    public class MathLibTests
    {
        #region Helpers
        private static double Gauss(double x, double center, double sigma, double height)
        {
            // The height is the value at the centre. The full width at half height is about 2.3548
            // * sigma, the factor the peak tests use for their expected widths.
            return height * Math.Exp(-0.5 * (x - center) * (x - center) / (sigma * sigma));
        }

        private static double[] Spectrum(int n, Func<int, double> f)
        {
            double[] y = new double[n];
            for (int i = 0; i < n; i++)
            {
                y[i] = f(i);
            }
            return y;
        }

        private static double Rms(double[] a, double[] b)
        {
            double sum = 0.0;
            for (int i = 0; i < a.Length; i++)
            {
                sum += (a[i] - b[i]) * (a[i] - b[i]);
            }
            // Only a.Length points are compared, so b must be at least as long as a.
            return Math.Sqrt(sum / a.Length);
        }
        #endregion

        [Fact]
        public void Smoothing_KeepsLine_ReducesNoise_Degree0IsMovingAverage()
        {
            double[] line = Spectrum(50, i => 3.0 + 0.7 * i);
            // A straight line must come back unchanged to 9 places for each degree 0 to 3, end
            // points included, so the edge handling may not bend a line either.
            for (int degree = 0; degree <= 3; degree++)
            {
                double[] s = WaveformLib.Smoothing(degree, 7, 2, line);
                Assert.Equal(line.Length, s.Length);
                for (int i = 0; i < line.Length; i++)
                {
                    Assert.Equal(line[i], s[i], 9);
                }
            }

            // The fixed seed keeps the noise the same on every run. The noise is uniform within
            // ±10.
            Random random = new Random(1);
            double[] clean = Spectrum(200, i => 100.0 + Gauss(i, 100, 8, 1000));
            double[] noisy = Spectrum(200, i => clean[i] + 20.0 * (random.NextDouble() - 0.5));
            double[] smoothed = WaveformLib.Smoothing(2, 15, 1, noisy);
            Assert.True(Rms(smoothed, clean) < 0.6 * Rms(noisy, clean));
            // The peak top is 1100 at index 100 and must stay within 10 of it, so heavy smoothing
            // cannot pass by flattening the peak.
            Assert.True(Math.Abs(smoothed[100] - clean[100]) < 10.0);

            double[] average = WaveformLib.Smoothing(0, 5, 1, noisy);
            Assert.Equal((noisy[48] + noisy[49] + noisy[50] + noisy[51] + noisy[52]) / 5.0, average[50], 9);
            // With degree 0 the window shrinks symmetrically near the ends. Index 0 keeps its raw
            // value, index 1 averages 3 points, and index 50 averages the full 5.
            Assert.Equal(noisy[0], average[0], 9);
            Assert.Equal((noisy[0] + noisy[1] + noisy[2]) / 3.0, average[1], 9);
        }

        [Fact]
        public void BGLine_StaysBelowData_FollowsSlopedBackground()
        {
            double[] data = Spectrum(300, i => 200.0 + 0.5 * i + Gauss(i, 150, 4, 2000));
            double[] bg = WaveformLib.GetBGLine(10, 5, data);
            Assert.Equal(data.Length, bg.Length);
            for (int i = 0; i < data.Length; i++)
            {
                // The background may not rise above the data anywhere, and it must stay within 10
                // of 200 + 0.5 i, even under the peak of height 2000 at index 150.
                Assert.True(bg[i] <= data[i] + 1e-9);
                Assert.True(Math.Abs(bg[i] - (200.0 + 0.5 * i)) < 10.0, "index " + i + ": " + bg[i]);
            }
        }

        [Fact]
        public void PeakSearch_FindsTwoPeaks_NoneOnFlatLine()
        {
            double[] data = Spectrum(400, i => 100.0 + 0.1 * i + Gauss(i, 120, 5, 1500) + Gauss(i, 280, 4, 600));
            List<WaveformLib.PeakSearchData1600> peaks = WaveformLib.PeakSearch(19, 0.5, 30, data, data);
            // Peaks come back in order of position. The peak at 120 has height 1500 and sigma 5,
            // and the peak at 280 has height 600 and sigma 4, both on a background of 100 + 0.1 i.
            Assert.Equal(2, peaks.Count);
            int[] centers = { 120, 280 };
            double[] fwhm = { 2.3548 * 5, 2.3548 * 4 };
            for (int k = 0; k < 2; k++)
            {
                WaveformLib.PeakSearchData1600 peak = peaks[k];
                Assert.Equal(centers[k], peak.PeakPos);
                // For the first peak the half-width points are expected near 120 ∓ 5.89, about
                // 114.1 and 125.9, within one index. dBgInt must round to the background at the
                // centre: 112 and 128.
                Assert.True(Math.Abs(centers[k] - fwhm[k] / 2 - peak.HWLPos) <= 1.0);
                Assert.True(Math.Abs(centers[k] + fwhm[k] / 2 - peak.HWRPos) <= 1.0);
                Assert.True(peak.BGPlusPos < peak.HWLPos && peak.BGMinusPos > peak.HWRPos);
                Assert.Equal(100.0 + 0.1 * centers[k], peak.dBgInt, 0);
            }

            // sensitivity 1 keeps only the largest peak
            Assert.Single(WaveformLib.PeakSearch(19, 1.0, 30, data, data));

            double[] flat = Spectrum(400, i => 250.0);
            List<WaveformLib.PeakSearchData1600> none = WaveformLib.PeakSearch(19, 0.0, 30, flat, flat);
            // A flat line may give either null or an empty list; both count as no peaks.
            Assert.True(none == null || none.Count == 0);
        }

        [Fact]
        public void SearchCharacteristicWL_GaussianPositionAndFwhm()
        {
            double[] data = Spectrum(200, i => 50.0 + Gauss(i, 100.3, 6, 800));
            int low = 0, high = 0;
            double halfWidth = 0.0, peakWL = 0.0, bgInt = 0.0;
            // The centre 100.3 lies between samples, so a result correct to one decimal needs
            // interpolation. halfWidth is compared with the full width 2.3548 * 6 ≈ 14.13.
            PeakAnalysis.SearchCharacteristicWL(true, data, 40, 160, 98, 0.5, ref low, ref high, ref halfWidth, ref peakWL, ref bgInt);
            Assert.Equal(100.3, peakWL, 1);
            Assert.True(Math.Abs(halfWidth - 2.3548 * 6) < 0.1);
            Assert.Equal(50.0, bgInt, 1);
            // The half-height crossings fall at 100.3 ∓ 7.06, that is 93.24 and 107.36. These
            // bounds allow only low = 93 and high = 108, the whole indices just outside the
            // crossings.
            Assert.True(low <= 100.3 - 2.3548 * 3 && low >= 100.3 - 2.3548 * 3 - 1);
            Assert.True(high >= 100.3 + 2.3548 * 3 && high <= 100.3 + 2.3548 * 3 + 1);
        }

        [Fact]
        public void LinearCorrection_ScalesToSetCurrent()
        {
            double[] data = { 100.0, 100.0, 100.0 };
            // The expected values fit a current falling linearly from 0.1 at the first point to
            // 0.05 at the last. Each point is scaled by 0.1 over its current, giving factors of 1,
            // 0.1 / 0.075 and 2.
            LinearCorrection.Correct(0.1, 0.1, 0.05, data);
            Assert.Equal(100.0, data[0], 9);
            Assert.Equal(100.0 * 0.1 / 0.075, data[1], 9);
            Assert.Equal(200.0, data[2], 9);
        }

        [Fact]
        public void ApproxCurve_QuadraticThroughThreePoints()
        {
            PointF[] points = { new PointF(1f, 3f), new PointF(2f, 9f), new PointF(4f, 33f) };
            double[] y = new ApproxCurve(0, points).GetCurve(new double[] { 1.0, 2.0, 3.0, 4.0 });
            double[] expected = { 3.0, 9.0, 19.0, 33.0 }; // 2x^2 + 1
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(expected[i], y[i], 3);
            }
            double[] line = new ApproxCurve(0, new PointF[] { new PointF(0f, 1f), new PointF(2f, 5f) }).GetCurve(new double[] { 1.0 });
            Assert.Equal(3.0, line[0], 5);
        }

        [Fact]
        public void DataCalcLib_SumOnBaseAxis_RejectsMalformed_FlagsZeroDivision()
        {
            DataCalcLib lib = new DataCalcLib(DataCalcLib.DataType.XRayProfile);
            lib.SetDataNumber(5);
            lib.SetBaseData(1);
            // Lowercase "p1" is accepted as well as "P2".
            Assert.True(lib.SetExpression("p1 + P2"));
            lib.SetData(1, 3, new double[] { 3.0, 2.0, 1.0 }, new double[] { 10.0, 20.0, 30.0 });
            lib.SetData(2, 4, new double[] { 0.5, 1.5, 2.5, 3.5 }, new double[] { 1.0, 2.0, 3.0, 4.0 });
            lib.StartCalculation();
            int length = 0;
            double[] x = null, y = null;
            // The result uses P1's x axis, and P2 is linearly interpolated onto it. At x = 3, P2
            // lies between (2.5, 3) and (3.5, 4), giving 3.5 and a sum of 13.5. The same gives
            // 22.5 at x = 2 and 31.5 at x = 1. False means no division by zero was flagged.
            Assert.False(lib.GetResultData(ref length, ref x, ref y));
            Assert.Equal(3, length);
            Assert.Equal(new double[] { 3.0, 2.0, 1.0 }, x);
            Assert.Equal(13.5, y[0], 9);
            Assert.Equal(22.5, y[1], 9);
            Assert.Equal(31.5, y[2], 9);

            Assert.True(lib.SetExpression("-(P1 - 2 * P2) / 0.5"));
            // Each string is malformed in its own way: empty, a dangling operator, unbalanced
            // brackets, an operator outside the set, P6 beyond the 5 data sets, two operands with
            // no operator between them, and a bad number.
            foreach (string bad in new[] { "", "P1 +", "(P1 + P2", "P1 + P2)", "P1 % P2", "P6", "P1 P2", "2..5 * P1" })
            {
                Assert.False(lib.SetExpression(bad), bad);
            }

            Assert.True(lib.SetExpression("P1 / P2"));
            // P2 is 0 at x = 2, so P1 / P2 divides by zero at index 1, and GetResultData now
            // returns true.
            lib.SetData(2, 3, new double[] { 3.0, 2.0, 1.0 }, new double[] { 5.0, 0.0, 2.0 });
            lib.StartCalculation();
            Assert.True(lib.GetResultData(ref length, ref x, ref y));
        }

        [Fact]
        public void Resampling_CubicOnFinerEvenAxis()
        {
            double[] wl = Spectrum(41, i => 5.0 - 0.05 * i);
            double[] inten = Spectrum(41, i => Math.Sin(wl[i] * 3.0));
            double[] outWL = null, outInten = null;
            DataCalcLib.Resampling(DataCalcLib.ProfileResamplingType.Cubic, 2, wl, inten, ref outWL, ref outInten);
            // The spacing drops from 0.05 to 0.0125, four times finer. The 40 intervals become
            // 160, giving 161 points with the same ends, 5.0 and 3.0.
            Assert.Equal(161, outWL.Length);
            Assert.Equal(161, outInten.Length);
            for (int i = 0; i < outWL.Length; i++)
            {
                Assert.Equal(5.0 - 0.0125 * i, outWL[i], 9);
                Assert.True(Math.Abs(outInten[i] - Math.Sin(outWL[i] * 3.0)) < 1e-3, "point " + i);
            }
            // Input point 10, at 4.5, falls exactly on output point 40, so the cubic must pass
            // through the original samples.
            Assert.Equal(inten[10], outInten[40], 9);
        }
    }
}
