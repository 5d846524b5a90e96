/*
 * Tests one DataQL spectrum: measurement and beam-current correction, smoothing per waveform type,
 * background removal and peak search. It also covers lookups by wavelength, drawing, export,
 * extraction to new files, saving, loading and error cases. Most tests start from a measured LiF
 * spectrum, whose values the assertions pin down. It has 501 points from 2.4 to 1.4 Å at 0.002 Å
 * over a 20-count background, with Fe Ka at index 232 holding 1020 counts. Tests that change the
 * shared analyzer configuration restore it, and Tolerance lets sequence assertions compare doubles
 * loosely.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Condition;
using Calvetix.XB.Epma.Data;
using Calvetix.XB.Epma.Data.QLProps;
using Calvetix.XB.Epma.DrawLib;
using Calvetix.XB.Epma.MathLib;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Service;
using Calvetix.XB.Epma.Stubs;
using Calvetix.XB.Epma.Types;
using Xunit;

namespace Epma.Tests
{
    /// <summary>
    /// The jobs of DataQL, measured through the spectrometer stand-in as the example does
    /// </summary>
    public class DataQLTests
    {
        private static AppQLConfigProp Config
        {
            // This is the analyzer configuration shared by the tests here. A test that changes it
            // has to put it back, because the smoothing test reads its values.
            get { return ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp; }
        }

        private static QLDataProcProp Props(DataQL data)
        {
            return data.DataProp as QLDataProcProp;
        }

        [Fact]
        public void Measurement_AddsIntegralsAndPositions_ProcessesAndFindsThePeaks()
        {
            // Two integrals at each of two positions are summed, so Fe Ka holds 4 × 1020 counts
            // and the dwell time is 4 × 0.1 s.
            DataQL data = Spectra.Measure(Spectra.File(Spectra.Condition()), 1, Spectra.Stub(1), 2, 2);

            int fe = data.GetIndex(Spectra.FeKa);
            Assert.Equal(4 * 1020.0, data.GetIntensityArray(WaveformType.SRAW, "LiF")[fe], 6);
            Assert.Equal(0.4, data.DwellTime(), 9);
            Assert.True(data.IsMeasureComplete);
            // Peaks are matched to the line wavelengths within 0.0011 Å, just over half the 0.002
            // Å pitch.
            Assert.Equal(new[] { Spectra.CrKa, Spectra.FeKa }, data.PeakList.Select(p => p.PeakWL).ToArray(), new Tolerance(0.0011));
            Assert.Equal(data.PeakList.Count, Props(data).QLProcess.Peakpos.Count);
            // With automatic smoothing off, the waveform process uses 5 points.
            Assert.Equal(5, Props(data).QLProcess.WaveFormProcess.Points);
        }

        [Fact]
        public void BeamCurrentDrift_IsCorrectedOnlyWhenTheBeamMonitorIsOn()
        {
            foreach (bool monitor in new[] { true, false })
            {
                CondQLProp condition = Spectra.Condition();
                condition.BeamMonitor = monitor;
                SpectrometerStub stub = Spectra.Stub(1);
                // SpectrometerStub lowers the current linearly from 0.02 to 0.018 µA across the
                // scan and scales each point's counts by current / 0.02.
                stub.EndCurrent = 0.018;
                DataQL data = Spectra.Measure(Spectra.File(condition), 1, stub);
                double fe = data.GetIntensity(WaveTypes.Raw, Spectra.FeKa);
                if (monitor)
                {
                    // With the monitor on, the drift is undone and Fe Ka reads 1020 counts again.
                    Assert.Equal(1020.0, fe, 6);
                }
                else
                {
                    // Left uncorrected, Fe Ka at index 232 of 501 was scaled by 1 − 0.1 × 232 /
                    // 500 ≈ 0.954, giving about 973 counts.
                    Assert.InRange(fe, 900, 1000);
                }
            }
        }

        [Fact]
        public void AutomaticSmoothingPoints_AreSearchedWhenTheSettingsAskForThem()
        {
            // With both settings on, processing searches for the smoothing point count instead of
            // taking a fixed one.
            Config.ApplicationDispSettings.SmoothingIntensity = SmoothingType.AUTOP;
            Config.SmoothingPointAutoCalculation = true;
            try
            {
                int points = Props(Spectra.MeasuredLiF()).QLProcess.WaveFormProcess.Points;
                // The count found must be odd and between 7 and 29.
                Assert.InRange(points, 7, 29);
                Assert.Equal(1, points % 2);
            }
            finally
            {
                // Restored so that later tests run without automatic smoothing.
                Config.ApplicationDispSettings.SmoothingIntensity = SmoothingType.LOW;
                Config.SmoothingPointAutoCalculation = false;
            }
        }

        [Fact]
        public void SaveAndLoad_GiveBackTheSpectrumAndItsSettings()
        {
            DataQL data = Spectra.MeasuredLiF();
            Props(data).Spectrum.SpectrumLineColor = Color.Teal;
            string folder = Path.Combine(Spectra.Folder(), "CH1");
            // Writes the spectrum and its settings into a CH1 subfolder of the test folder.
            data.SaveAs(folder);

            DataQL loaded = new DataQL();
            // Load needs the spectrum to sit in a data file with the same path and condition.
            new DataFile(data.DataFile.FilePath, data.DataFile.Condition).Add(loaded, 1, 1);
            loaded.Load(folder);
            Assert.Equal(data.GetWavelengthArray(), loaded.GetWavelengthArray());
            Assert.Equal(data.GetIntensityArray(WaveformType.SRAW, "LiF"), loaded.GetIntensityArray(WaveformType.SRAW, "LiF"));
            Assert.Equal(data.DwellTime(), loaded.DwellTime());
            Assert.Equal(data.PeakList.Select(p => p.PeakWL), loaded.PeakList.Select(p => p.PeakWL));
            Assert.Equal(Color.Teal, Props(loaded).Spectrum.SpectrumLineColor);
            // The saved full-scale intensity comes back as the loaded spectrum's maximum
            // intensity.
            Assert.Equal(Props(data).Spectrum.IntensityFS, loaded.MaxIntensity);

            DataQL other = Spectra.MeasuredLiF();
            // Its peaks are cleared, then the saved process and spectrum settings are applied. The
            // two peaks, their positions and the teal line come back from those settings.
            Props(other).QLProcess.PeakLists.Clear();
            other.SetQLProcessProp(Props(data).QLProcess);
            other.SetSpectrumProp(Props(loaded).Spectrum);
            Assert.Equal(2, other.PeakList.Count);
            Assert.Equal(2, Props(other).QLProcess.Peakpos.Count);
            Assert.Equal(Color.Teal, Props(other).Spectrum.SpectrumLineColor);

            // a raw-data file that holds anything but raw data is not read into objects
            using (FileStream stream = File.Create(folder + "\\rawdata"))
            {
                // Overwrites the raw data with a serialized string list, which Load must refuse
                // with a SerializationException.
                new BinaryFormatter().Serialize(stream, new List<string> { "LiF" });
            }
            Assert.Throws<SerializationException>(() => new DataQL().Load(folder));
        }

        [Fact]
        public void IntensityArrays_FollowTheSmoothingLevelOfEachWaveformType()
        {
            DataQL data = Spectra.MeasuredLiF();
            // The first smoothing entry supplies the degree, grade and repeat count used for each
            // level.
            AppQLSmoothingProp s = Config.ApplicationDispSettings.Smoothings[0];
            double[] raw = data.GetIntensityArray(WaveformType.SRAW, "LiF");
            // A fresh Stub(1) scanned in one packet gives the same counts as the measured
            // spectrum, so the raw array holds them unchanged.
            Assert.Equal(Spectra.Stub(1).Scan(1000).First().FstXray, raw);
            Assert.Equal(WaveformLib.Smoothing(s.DegreeLow, s.GradeLow, s.NumberofTimesLow, raw), data.GetIntensityArray(WaveformType.SSP, "LiF"));
            Assert.Equal(WaveformLib.Smoothing(s.DegreeMid, s.GradeMid, s.NumberofTimesMid, raw), data.GetIntensityArray(WaveformType.MSP, "LiF"));
            Assert.Equal(WaveformLib.Smoothing(s.DegreeHigh, s.GradeHigh, s.NumberofTimesHigh, raw), data.GetIntensityArray(WaveformType.HSP, "LiF"));
            Assert.Equal(WaveformLib.Smoothing(s.DegreeAuto, s.GradeMaxAuto, s.NumberofTimesAuto, raw), data.GetIntensityArray(WaveformType.AUTOP, "LiF"));
            // Before any processing change, the processed waveform LSPMOD equals the low-smoothing
            // SSP one.
            Assert.Equal(data.GetIntensityArray(WaveformType.SSP, "LiF"), data.GetIntensityArray(WaveformType.LSPMOD, "LiF"));
        }

        [Fact]
        public void ProcessWaveform_RemovesTheBackgroundLineOrTheUserBaseline()
        {
            DataQL data = Spectra.MeasuredLiF();
            QLProcessProp process = Props(data).QLProcess;
            int fe = data.GetIndex(Spectra.FeKa);
            // 2.1 Å lies away from both lines, so the point shows only background.
            int flat = data.GetIndex(2.1);

            // A fitted background line is removed: the flat point drops to between 0 and 1, and Fe
            // Ka keeps most of its 1000-count line.
            process.WaveFormProcess.BaseLineCalc = true;
            process.WaveFormProcess.BaseLineCalcType = true;
            data.ProcessWaveform(process);
            double[] removed = data.GetIntensityArray(WaveformType.LSPMOD, "LiF");
            Assert.InRange(removed[flat], 0, 1);
            Assert.InRange(removed[fe], 950, 1000);

            // False switches to the user baseline through the three points added below.
            process.WaveFormProcess.BaseLineCalcType = false;
            foreach (double[] point in new[] { new[] { 2.4, 15.0 }, new[] { 1.9, 10.0 }, new[] { 1.4, 5.0 } })
            {
                SpectralGraphSettingProp setting = new SpectralGraphSettingProp();
                setting.WaveLength = point[0];
                setting.Intensity = point[1];
                process.WaveFormProcess.SpectralGraphSetting.Add(setting);
            }
            data.ProcessWaveform(process);
            // At 2.1 Å the baseline between (2.4, 15) and (1.9, 10) is 15 − 10 × 0.3 = 12, which
            // leaves 20 − 12 = 8.
            Assert.Equal(20 - 12, data.GetIntensity(WaveTypes.BGRemoval, 2.1), 4);
        }

        [Fact]
        public void PeakSearch_ReplacesOnlyThePeaksInTheDisplayRangeUnlessAskedForAll()
        {
            DataQL data = Spectra.MeasuredLiF();
            QLProcessProp process = Props(data).QLProcess;
            // Both peaks are named so the search shows which ones it replaced, because a newly
            // found peak has no element.
            process.PeakLists[0].Element = Element.Cr;
            process.PeakLists[1].Element = Element.Fe;
            process.PeakSearch.PeakSearchRange = false;
            // The range 2.0 to 1.8 Å holds Fe Ka at 1.936 Å, while Cr stays out of it, as its kept
            // name shows.
            process.SpectrumDisp.StrtWL = 2.0;
            process.SpectrumDisp.EndWL = 1.8;

            PropsList<PeakListProp> inRange = data.PeakSearch(process);
            Assert.Equal(new List<Element> { Element.Cr, Element.None }, inRange.Select(p => p.Element).ToList());
            // The new peak lies at Fe Ka, its half margin brackets the 0.012 Å line width, and its
            // background is 20.
            Assert.Equal(Spectra.FeKa, inRange[1].PeakWL, 3);
            Assert.InRange(inRange[1].HalfMargin, 0.008, 0.016);
            Assert.Equal(20, inRange[1].BGIntensity, 0);

            process.PeakSearch.PeakSearchRange = true;
            // Searching the whole spectrum replaces both peaks.
            Assert.Equal(new List<Element> { Element.None, Element.None }, data.PeakSearch(process).Select(p => p.Element).ToList());
        }

        [Fact]
        public void ValuesOffTheSpectrum()
        {
            DataQL data = Spectra.MeasuredLiF();
            double[] raw = data.GetIntensityArray(WaveformType.SRAW, "LiF");
            int fe = data.GetIndex(Spectra.FeKa);
            // Fe Ka at 1.936 Å lies (2.4 − 1.936) / 0.002 = 232 points from the start.
            Assert.Equal(232, fe);
            Assert.Equal(raw[fe], data.GetIntensity(WaveTypes.Raw, Spectra.FeKa));
            Assert.Equal(raw[fe], data.GetMaxIntensity(WaveTypes.Raw, 1.8, 2.0));
            Assert.Equal(raw[fe], data.GetMaxIntensity(new Wavelength(2.0, WavelengthUnit.AA), new Wavelength(1.8, WavelengthUnit.AA)));
            // The result holds both wavelengths, the intensities at indexes 200 and 300 for 2.0
            // and 1.8 Å, the peak's intensity and its index.
            Assert.Equal(new[] { 2.0, 1.8, raw[200], raw[300], raw[fe], fe }, data.GetBGvals(WaveTypes.Raw, 2.0, 1.8, Spectra.FeKa), new Tolerance(1e-9));

            List<double> characteristics = data.WaveCharacteristics(WaveTypes.Raw, true, 2.0, 1.8, fe);
            // In order: width in points (0.012 / 0.002 = 6), peak index, background level, and two
            // edges on either side of the peak.
            Assert.Equal(0.012 / 0.002, characteristics[0], 1);
            Assert.Equal(fe, characteristics[1], 1);
            Assert.Equal(20, characteristics[2], 1);
            Assert.True(characteristics[3] < fe && characteristics[4] > fe);

            Assert.Equal(2.4, data.GetStartWavelength().RawValue);
            Assert.Equal(1.4, data.GetEndWavelength().RawValue);
            // One integral at one position gives 0.1 s, a quarter of the 2 × 2 measurement.
            Assert.Equal(0.1, data.DwellTime(), 9);
        }

        [Theory]
        [InlineData(WavelengthUnit.AA)]
        [InlineData(WavelengthUnit.NM)]
        [InlineData(WavelengthUnit.EV)]
        public void MakeImage_DrawsTheSpectrumInEachUnit(WavelengthUnit unit)
        {
            DataQL data = Spectra.MeasuredLiF();
            DrawParams param = ViewListParams(data);
            param.WLUnit = unit.ToString();
            // In keV the conversion reverses the order, so XMin (about 8.86) exceeds XMax (about
            // 5.17).
            param.XMin = Wavelength.ConvertTo(1.4, WavelengthUnit.AA, unit);
            param.XMax = Wavelength.ConvertTo(2.4, WavelengthUnit.AA, unit);
            using (Bitmap image = new Bitmap(data.MakeImage(600, 400, param)))
            {
                int line = 0;
                // Counts opaque bluish pixels in every second column, and the line must give more
                // than 150 in every unit.
                for (int x = 0; x < image.Width; x += 2)
                {
                    for (int y = 0; y < image.Height; y++)
                    {
                        Color c = image.GetPixel(x, y);
                        line += c.A > 0 && c.B > 150 && c.R < 120 && c.G < 120 ? 1 : 0;
                    }
                }
                Assert.True(line > 150, unit + ": " + line);
            }
        }

        [Theory]
        [InlineData(ViewType.ViewList)]
        [InlineData(ViewType.ViewQL)]
        [InlineData(ViewType.SpectrumExtract)]
        public void MakeSpecificImage_DrawsTheViewsWithThePeakNames(ViewType view)
        {
            DataQL data = Spectra.MeasuredLiF();
            DrawParams param = ViewListParams(data);
            param.ViewType = view;
            QLProcessProp process = Props(data).QLProcess;
            // This is the ink with no peak named; naming peak 2 Fe Ka must add more than 20 pixels
            // of label.
            int unnamed = Spectra.InkPixels(data.MakeSpecificImage(600, 400, param, process));
            process.PeakLists[1].Element = Element.Fe;
            process.PeakLists[1].XRayName = "Ka";
            Assert.True(Spectra.InkPixels(data.MakeSpecificImage(600, 400, param, process)) > unnamed + 20);
        }

        [Fact]
        public void DrawGraph_DrawsTheSpectrumOfAMultiDisplayArea()
        {
            DataQL data = Spectra.MeasuredLiF();
            MultiDisplaySettingsProp settings = new MultiDisplaySettingsProp();
            // The area starts at (50, 20) and measures 400 × 200, and only pixels inside it are
            // searched for the bluish line.
            settings.CoordinateProp.X = 50;
            settings.CoordinateProp.Y = 20;
            settings.CoordinateProp.Width = 400;
            settings.CoordinateProp.Height = 200;
            settings.SpectrumDisp.Add(PropsBase.Clone(Props(data).Spectrum) as SpectrumDispProp);
            using (Bitmap bitmap = new Bitmap(500, 250))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    data.DrawGraph(g, 500, 250, settings);
                }
                Assert.Contains(Enumerable.Range(50, 400), x => Enumerable.Range(20, 200).Any(y => bitmap.GetPixel(x, y).B > 150 && bitmap.GetPixel(x, y).R < 120));
            }
        }

        [Fact]
        public void ExportRawData_TabulatesWavelengthAndIntensity()
        {
            DataQL data = Spectra.MeasuredLiF();
            // The header row comes first, then one newline-ended row per point: 501 rows for 2.4
            // to 1.4 Å at 0.002 Å.
            List<string> rows = data.ExportRawData("Wavelength", "Intensity");
            Assert.StartsWith("  Wavelength\t  Intensity", rows[0]);
            string[] fe = rows.Single(row => row.Contains("1.9360")).Split('\t');
            Assert.Equal("1.9360", fe[0].Trim());
            Assert.Equal("1020.00", fe[1].Trim());
            // The column width is that of the widest intensity, 1020.00000, plus two spaces.
            Assert.Equal("  1020.00000".Length, fe[1].TrimEnd('\n').Length); // the widest intensity padded by two
            Assert.Equal(501, rows.Count(row => row.EndsWith("\n") && !row.Contains("Wavelength")));
        }

        [Fact]
        public void SaveSpectralExtracted_WritesTheRangeAsANewSTFile_PlainAndResampled()
        {
            DataQL data = Spectra.MeasuredLiF();
            QLProcessProp process = Props(data).QLProcess;
            process.SpectralMaxWL = 2.0;
            process.SpectralMinWL = 1.8;
            // the code joins paths with '\\', an ordinary file-name character on Linux: the files land beside the root folder
            string root = data.DataFile.FilePath.Split('\\')[0];
            // Combo 0 keeps the 0.002 Å pitch, so 2.0 to 1.8 Å gives 101 points; combo 1 gives 201
            // points, a 0.001 Å step.
            foreach (int combo in new[] { 0, 1 })
            {
                process.SavePath = "extract" + combo;
                process.ComboIndex = combo;
                data.SaveSpectralExtracted(process);
                string stx = Directory.GetFiles(Path.GetDirectoryName(root), Path.GetFileName(root) + "*extract" + combo + "_*_stx").Single();
                Assert.Equal(combo == 0 ? 101 : 201, XElement.Parse(File.ReadAllText(stx)).Descendants("Point").Count());
                // Each extracted spectrum is written with a matching _conf file.
                Assert.True(File.Exists(stx.Substring(0, stx.Length - 4) + "_conf"));
            }
        }

        [Fact]
        public void IdentificationElements_AreSortedIntoClassesWithoutRepeats_AndStdIntensitiesRenewed()
        {
            DataFile file = Spectra.File(Spectra.Condition());
            DataQL lif = Spectra.Measure(file, 1, Spectra.Stub(1));
            DataQL pet = Spectra.Measure(file, 2, Spectra.Stub(2));
            SetPeak(lif, 0, Element.Cr, 3);
            SetPeak(lif, 1, Element.Fe, 1);
            SetPeak(pet, 0, Element.Ca, 2);
            // This adds a second Cr entry: class 2 on PET, against class 3 on LiF.
            pet.PeakList.Add(new PeakListProp { Element = Element.Cr, Class = 2 });
            List<Element> class1 = new List<Element>(), class2 = new List<Element>(), class3 = new List<Element>();
            // Each element lands in a single class list, sorted by atomic number; Cr, seen in
            // classes 2 and 3, stays only in class 2.
            DataQL.MakeIdentificationElements(class1, class2, class3, file.DataList);
            Assert.Equal(new List<Element> { Element.Fe }, class1);
            Assert.Equal(new List<Element> { Element.Ca, Element.Cr }, class2);
            Assert.Empty(class3);

            Props(lif).StdIntensities.Clear();
            lif.UpdateStdIntensities();
            // Renewing the cleared standard intensities rebuilds them, 8 entries here.
            Assert.Equal(8, Props(lif).StdIntensities.Count);
        }

        [Fact]
        public void ErrorPaths_NoData_UnlistedCrystal_MissingDrawConfig()
        {
            DataQL empty = new DataQL();
            Spectra.File(Spectra.Condition()).Add(empty, 1, 1);
            // An unmeasured spectrum has no intensity array.
            Assert.Null(empty.GetIntensityArray(WaveformType.SSP, "LiF"));
            // Ending a measurement that never got data leaves the spectrum incomplete and without
            // peaks.
            empty.OnMeasureEnd();
            Assert.False(empty.IsMeasureComplete);
            Assert.Empty(empty.PeakList);

            DataQL unlisted = Spectra.Measure(Spectra.File(Spectra.Condition("LiFH")), 1, Spectra.Stub(1));
            // LiFH is not in the smoothing settings, and its high smoothing gives back the raw
            // counts.
            Assert.Equal(unlisted.GetIntensityArray(WaveformType.SRAW, "LiFH"), unlisted.GetIntensityArray(WaveformType.HSP, "LiFH"));
            // drawing it in cps on a log scale leaves the measured counts as they are
            double[] counts = (double[])unlisted.GetIntensityArray(WaveformType.SRAW, "LiFH").Clone();
            DrawParams cps = ViewListParams(unlisted);
            cps.IntUnit = IntensityType.cps.ToString();
            cps.ScaleType = IntensityScaleTypes.LOG;
            // Drawing in cps on a log scale must leave the stored counts as measured.
            unlisted.MakeImage(600, 400, cps);
            Assert.Equal(counts, unlisted.GetIntensityArray(WaveformType.SRAW, "LiFH"));
            // For this crystal the background search range is 20.
            Assert.Equal(20, Props(unlisted).QLProcess.PeakSearch.BGSearchRange);

            DataQL data = Spectra.MeasuredLiF();
            Props(data).Spectrum.SpectrumLineColor = Color.Teal;
            string folder = Path.Combine(Spectra.Folder(), "CH1");
            data.SaveAs(folder);
            // Without Draw.config the loaded spectrum gets a blue line and no peaks, yet its
            // wavelengths still load.
            File.Delete(folder + "\\Draw.config");
            DataQL loaded = new DataQL();
            new DataFile(data.DataFile.FilePath, data.DataFile.Condition).Add(loaded, 1, 1);
            loaded.Load(folder);
            Assert.Equal(Color.Blue, Props(loaded).Spectrum.SpectrumLineColor);
            Assert.Empty(loaded.PeakList);
            Assert.Equal(data.GetWavelengthArray(), loaded.GetWavelengthArray());
        }

        private static DrawParams ViewListParams(DataQL data)
        {
            using (Bitmap bitmap = new Bitmap(600, 400))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // The draw parameters are made against a 600 × 400 bitmap's graphics that is
                // disposed on return.
                return data.CreateViewListDrawParams(g, 600, 400);
            }
        }

        private static void SetPeak(DataQL data, int index, Element element, int cls)
        {
            data.PeakList[index].Element = element;
            data.PeakList[index].Class = cls;
        }

        /// <summary>Compares doubles within a tolerance</summary>
        private class Tolerance : IEqualityComparer<double>
        {
            private readonly double tolerance;

            public Tolerance(double tolerance)
            {
                this.tolerance = tolerance;
            }

            public bool Equals(double x, double y)
            {
                // The bound is inclusive: values exactly the tolerance apart count as equal.
                return System.Math.Abs(x - y) <= tolerance;
            }

            public int GetHashCode(double obj)
            {
                // Every value hashes to 0, so every comparison falls through to Equals. This is
                // the one hash that stays consistent with a tolerance, since equal values may
                // differ slightly.
                return 0;
            }
        }
    }
}
