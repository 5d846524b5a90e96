using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.MathLib;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// Qualitative identification: the peaks found in the spectra are matched to the nearest characteristic
    /// X-ray line of the table Settings/XRayLines.txt within a tolerance of precision / 10 times the peak's
    /// width at half height; a line of an element is class 1 when another line of the element is found too,
    /// class 2 when it is a main line (Ka, La, Ma) found alone, class 3 otherwise
    /// </summary>
    public class QualService : ServiceBase<QualService>
    {
        #region Nested types
        /// <summary>
        /// A characteristic line
        /// </summary>
        private class Line
        {
            public Element Element;
            public XRayType XRayType;
            public double Wavelength;
        }

        /// <summary>
        /// A found peak and the line it was identified as
        /// </summary>
        private class FoundPeak
        {
            public double Wavelength;
            public double Tolerance;
            public Line Line;
        }
        #endregion

        #region Fields
        private readonly List<Line> lines = File.ReadAllLines(ConfigService.SettingsPath("XRayLines.txt"))
            .Where(text => !text.StartsWith("#"))
            .Select(text => text.Split('\t'))
            .Select(cells => new Line
            {
                Element = (Element)Enum.Parse(typeof(Element), cells[0]),
                XRayType = (XRayType)Enum.Parse(typeof(XRayType), cells[1]),
                Wavelength = Wavelength.ConvertTo(double.Parse(cells[2], CultureInfo.InvariantCulture), WavelengthUnit.EV, WavelengthUnit.AA),
            })
            .ToList();

        private readonly List<KeyValuePair<CrystalType, List<FoundPeak>>> found = new List<KeyValuePair<CrystalType, List<FoundPeak>>>();
        private readonly Dictionary<CrystalType, int> handedOut = new Dictionary<CrystalType, int>();
        private double precision;
        #endregion

        #region Methods
        /// <summary>
        /// Starts an identification: forgets the peaks added before and sets the precision
        /// (the identification of the 1600 format, whatever the flag and mode)
        /// </summary>
        public void SetIdentifyCondition(bool flag, int mode, double precision)
        {
            this.precision = precision;
            found.Clear();
        }

        /// <summary>
        /// Adds the peaks found in the spectrum of a crystal (the spectra of one crystal type in the order added)
        /// </summary>
        public void AddFoundPeaks(CrystalType crystal, double[] wavelength, double[] intensity, List<WaveformLib.PeakSearchData1600> foundPeaks)
        {
            found.Add(new KeyValuePair<CrystalType, List<FoundPeak>>(crystal, foundPeaks.ConvertAll(peak => new FoundPeak
            {
                Wavelength = wavelength[peak.PeakPos],
                Tolerance = precision / 10 * Math.Abs(wavelength[peak.HWLPos] - wavelength[peak.HWRPos]),
            })));
        }

        /// <summary>
        /// Identifies the peaks added; false when there are none
        /// </summary>
        public bool Identify()
        {
            handedOut.Clear();
            foreach (FoundPeak peak in found.SelectMany(entry => entry.Value))
            {
                peak.Line = lines.Where(line => Math.Abs(line.Wavelength - peak.Wavelength) <= peak.Tolerance)
                    .OrderBy(line => Math.Abs(line.Wavelength - peak.Wavelength))
                    .FirstOrDefault();
            }
            return found.Count > 0;
        }

        /// <summary>
        /// The lines the peaks of the next spectrum of a crystal type were identified as (null: not identified)
        /// and their classes, in the order of the peaks added
        /// </summary>
        public void GetIdentifiedPeaks(CrystalType crystal, ref List<PeakProp> peaks, ref List<int> classes)
        {
            int count;
            handedOut.TryGetValue(crystal, out count);
            List<FoundPeak> crystalPeaks = found.Where(entry => entry.Key == crystal).Select(entry => entry.Value).Skip(count).FirstOrDefault();
            if (crystalPeaks == null)
            {
                return;
            }
            handedOut[crystal] = count + 1;
            List<Line> identified = found.SelectMany(entry => entry.Value).Where(peak => peak.Line != null).Select(peak => peak.Line).ToList();
            foreach (FoundPeak peak in crystalPeaks)
            {
                if (peak.Line == null)
                {
                    peaks.Add(null);
                    classes.Add(0);
                    continue;
                }
                peaks.Add(new PeakProp { Element = peak.Line.Element, XRayType = peak.Line.XRayType, XRayName = peak.Line.XRayType.ToString(), PeakType = XRayPeakType.Main });
                bool otherLine = identified.Any(line => line.Element == peak.Line.Element && line.XRayType != peak.Line.XRayType);
                bool mainLine = peak.Line.XRayType == XRayType.Ka || peak.Line.XRayType == XRayType.La || peak.Line.XRayType == XRayType.Ma;
                classes.Add(otherLine ? 1 : mainLine ? 2 : 3);
            }
        }
        #endregion
    }
}
