// STAND-IN for the EPMA's X-ray spectrometer and its measurement link. It is not the instrument:
// for a crystal scan it computes the counts of a few Gaussian lines on a flat background with
// Poisson-like noise, drifted by the beam current, and hands them out the way the measurement
// controller receives them (DComRecvXrayProfile packets and DComSamplingCurrent samples).
using System;
using System.Collections.Generic;
using Calvetix.XB.Epma.Service;

namespace Calvetix.XB.Epma.Stubs
{
    /// <summary>
    /// Simulated crystal scan of one spectrometer channel
    /// </summary>
    public class SpectrometerStub
    {
        #region Fields
        /// <summary>Background counts per point and integral</summary>
        private const double Background = 20;

        /// <summary>Set beam current [µA]: the counts are those at this current, and the current a scan starts at</summary>
        private const double SetCurrent = 0.02;

        private readonly List<double[]> lines = new List<double[]>();
        private readonly Random random;
        private readonly double[] wavelengths;
        #endregion

        #region Constructor
        /// <summary>
        /// A scan from the start to the end wavelength (start &gt; end) at the pitch [Å]
        /// </summary>
        public SpectrometerStub(double startWL, double endWL, double pitch, int seed)
        {
            int count = (int)Math.Round((startWL - endWL) / pitch) + 1;
            wavelengths = new double[count];
            for (int i = 0; i < count; i++)
            {
                wavelengths[i] = startWL - i * pitch;
            }
            random = new Random(seed);
            EndCurrent = SetCurrent;
            Noise = true;
        }
        #endregion

        #region Properties
        /// <summary>Number of points of the scan</summary>
        public int PointCount
        {
            get { return wavelengths.Length; }
        }

        /// <summary>Beam current at the end of a scan [µA]</summary>
        public double EndCurrent { get; set; }

        /// <summary>Noise on (the default) or off</summary>
        public bool Noise { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a Gaussian line: peak wavelength, height in counts per integral and FWHM [Å]
        /// </summary>
        public void AddLine(double wavelength, double height, double fwhm)
        {
            lines.Add(new[] { wavelength, height, fwhm / 2.3548 });
        }

        /// <summary>
        /// One integral of the scan in packets of the given number of points
        /// </summary>
        public IEnumerable<DComRecvXrayProfile> Scan(int packetSize)
        {
            for (int start = 0; start < wavelengths.Length; start += packetSize)
            {
                int count = Math.Min(packetSize, wavelengths.Length - start);
                DComRecvXrayProfile packet = new DComRecvXrayProfile { FstXray = new double[count], WaveLength = new double[count] };
                for (int i = 0; i < count; i++)
                {
                    int index = start + i;
                    double current = SetCurrent + (EndCurrent - SetCurrent) * index / Math.Max(1, wavelengths.Length - 1);
                    packet.WaveLength[i] = wavelengths[index];
                    packet.FstXray[i] = Counts(wavelengths[index]) * current / SetCurrent;
                }
                yield return packet;
            }
        }

        /// <summary>
        /// The beam current sampled at the start and the end of the scan
        /// </summary>
        public DComSamplingCurrent SampleCurrent()
        {
            return new DComSamplingCurrent { StartBC = SetCurrent, EndBC = EndCurrent };
        }

        private double Counts(double wavelength)
        {
            double mean = Background;
            foreach (double[] line in lines)
            {
                double d = (wavelength - line[0]) / line[2];
                mean += line[1] * Math.Exp(-0.5 * d * d);
            }
            if (!Noise)
            {
                return mean;
            }
            // normal approximation of the Poisson noise, from two uniform numbers (Box-Muller)
            double gauss = Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
            return Math.Max(0, Math.Round(mean + gauss * Math.Sqrt(mean)));
        }
        #endregion
    }
}
