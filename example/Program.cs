/*
 * Runs a complete measurement of one QL data file outside the instrument. Main builds a
 * two-crystal condition, attaches one DataQL per channel to a DataFile inside a DataQLList, and
 * feeds each DataQL the measurement events from a SpectrometerStub set to the same scan range as
 * its crystal. After the run it writes the list's combined pictures and sum spectrum. It then
 * saves each spectrum to a CH folder, reads it back into a fresh DataQL and reports that copy, so
 * the reported pictures and peaks come from the saved files.
 */
using System;
using System.Drawing;
using System.IO;
using Calvetix.XB.Epma.Condition;
using Calvetix.XB.Epma.Data;
using Calvetix.XB.Epma.Data.QLProps;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Service;
using Calvetix.XB.Epma.Stubs;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Example
{
    /// <summary>
    /// Does the measurement controller's part for a QL data file with two crystals, measured by the
    /// spectrometer stand-in, then saves, reloads, draws and exports each spectrum.
    /// Usage: Example OUTPUT-FOLDER
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Expects the output folder as the first argument; with no arguments args[0] throws before
        /// anything is written. A relative path is resolved against the working directory.
        /// </summary>
        public static void Main(string[] args)
        {
            string output = Path.GetFullPath(args[0]);
            Directory.CreateDirectory(output);

            CondQLProp condition = MakeCondition();
            // The data file path is built with backslashes below the output folder; the CH folders
            // and the list settings are placed later under file.FilePath.
            DataFile file = new DataFile(output + "\\Group\\Sample\\Subset\\QL001", condition);
            // Start 2.4, end 1.4 and pitch 0.002 match the LiF crystal from MakeCondition, and the
            // last argument matches its channel, so the stub scans the range the condition
            // describes.
            SpectrometerStub lif = new SpectrometerStub(2.4, 1.4, 0.002, 1);
            // Each line's first value lies inside 1.4 to 2.4, the LiF scan range; the first values
            // of the PET lines below all lie inside 2.6 to 5.6.
            lif.AddLine(1.9360, 3000, 0.012);   // Fe Ka
            lif.AddLine(1.7566, 450, 0.012);    // Fe Kb
            lif.AddLine(2.2897, 800, 0.014);    // Cr Ka
            lif.AddLine(1.6579, 300, 0.011);    // Ni Ka
            SpectrometerStub pet = new SpectrometerStub(5.6, 2.6, 0.005, 2);
            pet.AddLine(3.3584, 2500, 0.03);    // Ca Ka
            pet.AddLine(5.3722, 600, 0.045);    // S Ka
            pet.AddLine(2.7497, 400, 0.025);    // Ti Ka
            SpectrometerStub[] spectrometers = { lif, pet };

            DataQL[] spectra = { new DataQL(), new DataQL() };
            // The third argument is the channel, the same value Main passes later when
            // re-attaching a loaded spectrum: spectra[0] goes to channel 1 and spectra[1] to
            // channel 2.
            file.Add(spectra[0], 1, 1);
            file.Add(spectra[1], 1, 2);
            DataQLList list = new DataQLList();
            list.Add(file);
            // The list's begin and end calls bracket the measurement of every channel of the file.
            list.OnMeasureBegin(file);
            for (int channel = 1; channel <= 2; channel++)
            {
                // Channel numbers are 1-based and the arrays 0-based, so channel 1 pairs
                // spectra[0] with the LiF stub.
                Measure(spectra[channel - 1], spectrometers[channel - 1]);
            }
            list.OnMeasureEnd(file);
            ReportList(list, file, output);

            for (int channel = 1; channel <= 2; channel++)
            {
                DataQL data = spectra[channel - 1];
                // Each channel is saved into its own CH folder below the data file, e.g. CH2 for
                // the PET spectrum.
                string folder = file.FilePath + "\\CH" + channel;
                data.SaveAs(folder);

                DataQL loaded = new DataQL();
                // The empty DataQL is attached to the same channel of a DataFile with the same
                // path and condition before Load reads the folder.
                new DataFile(file.FilePath, condition).Add(loaded, 1, channel);
                loaded.Load(folder);
                // The report prefix is output\CH1 or output\CH2, giving files such as
                // CH1_viewlist.png beside the list pictures.
                Report(loaded, Path.Combine(output, "CH" + channel));
            }
        }

        /// <summary>
        /// The condition: LiF on channel 1, PET on channel 2, one sequence measuring both
        /// </summary>
        private static CondQLProp MakeCondition()
        {
            CondQLProp condition = new CondQLProp();
            condition.Beam.AccVoltage = new Voltage(15, VoltageUnit.kV);
            condition.Beam.BeamCurrent = new Current(20, CurrentUnit.nA);
            condition.BeamMonitor = true;
            // One position is added, matching the single OnMeasurePositionBegin(1) in Measure.
            condition.Positions.Add(new CondPositionProp());
            // Crystals are added in channel order; the sequence below refers to them by index, so
            // index 0 is LiF and index 1 is PET.
            condition.Crystals.Add(MakeCrystal(1, "LiF", CrystalType.LiF, 2.4, 1.4, 0.002));
            condition.Crystals.Add(MakeCrystal(2, "PET", CrystalType.PET, 5.6, 2.6, 0.005));
            CondMeasureSeqProp sequence = new CondMeasureSeqProp();
            // Channels 1 and 2 measure crystals 0 and 1; -1 marks channels 3 to 5 as unused.
            sequence[CondMeasureSeqProp.Item.Channel1] = 0;
            sequence[CondMeasureSeqProp.Item.Channel2] = 1;
            sequence[CondMeasureSeqProp.Item.Channel3] = -1;
            sequence[CondMeasureSeqProp.Item.Channel4] = -1;
            sequence[CondMeasureSeqProp.Item.Channel5] = -1;
            condition.Sequences.Add(sequence);
            return condition;
        }

        private static CondQLCrystalProp MakeCrystal(int channel, string name, CrystalType type, double start, double end, double pitch)
        {
            CondQLCrystalProp crystal = new CondQLCrystalProp();
            crystal.Channel = channel;
            crystal.Dir = CrystalDir.Dir1;
            crystal.Name = name;
            crystal.Type = type;
            // All three wavelengths are given in Å; Main hands the same numbers to the matching
            // SpectrometerStub.
            crystal.StartWL = new Wavelength(start, WavelengthUnit.AA);
            crystal.EndWL = new Wavelength(end, WavelengthUnit.AA);
            crystal.PitchWL = new Wavelength(pitch, WavelengthUnit.AA);
            crystal.Integral = 100;
            crystal.Identification = true;
            return crystal;
        }

        /// <summary>
        /// The measurement events in the controller's order: two integrals at one position,
        /// the beam current drifting down by 5 % during each scan
        /// </summary>
        private static void Measure(DataQL data, SpectrometerStub spectrometer)
        {
            spectrometer.EndCurrent = 0.019;
            // The 2 and the 1 match the two integrals and the single position measured below; the
            // point count comes from the stub's scan range.
            data.OnMeasurePrepareData(spectrometer.PointCount, 2, 1);
            data.OnMeasureBegin();
            data.OnMeasurePositionBegin(1);
            for (int integral = 1; integral <= 2; integral++)
            {
                data.OnMeasureIntegralBegin(integral);
                // Every packet of the scan is passed as a GetData event before the integral's
                // current is recorded and the integral ends.
                foreach (DComRecvXrayProfile packet in spectrometer.Scan(50))
                {
                    data.OnMeasure(DComEvent.GetData, packet);
                }
                data.OnMeasureCurrent(spectrometer.SampleCurrent());
                data.OnMeasureIntegralEnd(integral);
            }
            data.OnMeasurePositionEnd(1);
            data.OnMeasureEnd();
        }

        /// <summary>
        /// Writes the multi display of the list in three layouts, saves and reloads the list settings,
        /// and writes the sum of the two spectra
        /// </summary>
        private static void ReportList(DataQLList list, DataFile file, string output)
        {
            // The list settings are cast to the QL type to reach its multi display settings and
            // quantitative results.
            QLDataListProp listProps = list.DataListProp as QLDataListProp;
            MultiDisplaySettingsProp display = listProps.MultiDispSettings;
            display.OptionalInfo.Cond = true;
            display.OptionalInfo.Identification = true;
            display.OptionalInfo.QuantitizeResult = true;
            // The overlay layout is drawn twice, in 3D to overlay3d.png and flat to overlay2d.png.
            foreach (bool threeD in new[] { true, false })
            {
                display.MultiDisplay.Type = WaveDisplayType.Overlay;
                display.MultiDisplay.ThreeD = threeD;
                File.WriteAllBytes(Path.Combine(output, threeD ? "overlay3d.png" : "overlay2d.png"), list.MakeImage(1000, 700, display).ToArray());
            }
            // The tile image is drawn with the Display type and ThreeD off.
            display.MultiDisplay.Type = WaveDisplayType.Display;
            display.MultiDisplay.ThreeD = false;
            File.WriteAllBytes(Path.Combine(output, "tile.png"), list.MakeImage(1000, 700, display).ToArray());

            // Saves the list settings below the data file and reads them straight back into the
            // list.
            list.SaveListProps(file, file.FilePath);
            list.LoadListProps(file, file.FilePath);

            SpectralCalcProp calculation = new SpectralCalcProp();
            calculation.CalcMode = CalculationTypes.Sum;
            calculation.AxisUnit = "counts";
            // Three items are drawn: P1 and the sum P1 + P2 in blue, P2 in red.
            foreach (string item in new[] { "P1", "P2", "P1 + P2" })
            {
                SpectrumDataProp data = new SpectrumDataProp();
                data.CalculationItem = item;
                data.DisplayItem = true;
                data.LineColor = item == "P2" ? Color.Red : Color.Blue;
                calculation.SpectrumData.Add(data);
            }
            // sum.png is written only when SpectralCalculation returns true.
            if (list.SpectralCalculation(calculation))
            {
                File.WriteAllBytes(Path.Combine(output, "sum.png"), list.MakeCalcImage(1000, 700, calculation).ToArray());
            }
            // Prints one row per quantitative result: element, k-ratio to four places and
            // normalised weight percent to two.
            foreach (QNResultProp result in listProps.QNProcess.Results)
            {
                Console.WriteLine("{0,-3} k {1,8:F4}  {2,7:F2} wt%", result.Element, result.KRatio, result.WeightRatioNorm);
            }
        }

        /// <summary>
        /// Writes the pictures and the raw-data export of a spectrum and prints its peaks
        /// </summary>
        private static void Report(DataQL data, string name)
        {
            const int width = 800;
            const int height = 500;
            DrawParams param;
            // The bitmap and graphics serve only to build the draw parameters and are disposed
            // before any image is made; param outlives them.
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                param = data.CreateViewListDrawParams(graphics, width, height);
            }
            File.WriteAllBytes(name + "_viewlist.png", data.MakeImage(width, height, param).ToArray());
            // The same parameters, switched to the QL view, draw the second picture together with
            // the spectrum's QL process settings.
            param.ViewType = ViewType.ViewQL;
            QLProcessProp process = (data.DataProp as QLDataProcProp).QLProcess;
            File.WriteAllBytes(name + "_ql.png", data.MakeSpecificImage(width, height, param, process).ToArray());
            // The exported pieces are joined with no separator into one text file.
            File.WriteAllText(name + "_rawdata.txt", string.Concat(data.ExportRawData("Wavelength", "Intensity")));

            // Prints the crystal name, the report prefix and the peak count, then one line per
            // peak.
            Console.WriteLine("{0} ({1}): {2} peaks", data.GetCrystal().Name, name, data.PeakList.Count);
            foreach (PeakListProp peak in data.PeakList)
            {
                Console.WriteLine("  {0,9:F4} A  net {1,9:F1}  {2} (class {3})", peak.PeakWL, peak.NetIntensity, peak.PeakName, peak.Class);
            }
        }
    }
}
