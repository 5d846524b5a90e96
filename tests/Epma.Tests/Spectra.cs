using System;
using System.Drawing;
using System.IO;
using Calvetix.XB.Epma.Condition;
using Calvetix.XB.Epma.Data;
using Calvetix.XB.Epma.Service;
using Calvetix.XB.Epma.Stubs;
using Calvetix.XB.Epma.Types;
using Xunit;

// The settings of the services are shared by all tests; tests that change them run alone.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Epma.Tests
{
    /// <summary>
    /// Builds data files and measures spectra the way the measurement controller does (test helper)
    /// </summary>
    internal static class Spectra
    {
        /// <summary>
        /// Wavelengths are in angstrom. Fe and Cr lie in the LiF range 1.4 to 2.4, and Ca in the
        /// PET range 2.6 to 5.6.
        /// </summary>
        public const double FeKa = 1.9360;
        public const double CrKa = 2.2897;
        public const double CaKa = 3.3584;

        /// <summary>A new empty folder</summary>
        public static string Folder()
        {
            // A new GUID per call keeps tests apart. The folder is never deleted here.
            string folder = Path.Combine(Path.GetTempPath(), "epma-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>LiF on channel 1 (2.4 - 1.4 A), PET on channel 2 (5.6 - 2.6 A), one sequence</summary>
        public static CondQLProp Condition(string lifName = "LiF")
        {
            CondQLProp condition = new CondQLProp();
            condition.Beam.AccVoltage = new Voltage(15, VoltageUnit.kV);
            condition.Beam.BeamCurrent = new Current(20, CurrentUnit.nA);
            // There is one analysis position.
            condition.Positions.Add(new CondPositionProp());
            // Each range runs from long to short wavelength.
            condition.Crystals.Add(Crystal(1, lifName, CrystalType.LiF, 2.4, 1.4, 0.002));
            condition.Crystals.Add(Crystal(2, "PET", CrystalType.PET, 5.6, 2.6, 0.005));
            CondMeasureSeqProp sequence = new CondMeasureSeqProp();
            sequence[CondMeasureSeqProp.Item.Channel2] = 1;
            sequence[CondMeasureSeqProp.Item.Channel3] = -1;
            sequence[CondMeasureSeqProp.Item.Channel4] = -1;
            sequence[CondMeasureSeqProp.Item.Channel5] = -1;
            condition.Sequences.Add(sequence);
            return condition;
        }

        private static CondQLCrystalProp Crystal(int channel, string name, CrystalType type, double start, double end, double pitch)
        {
            CondQLCrystalProp crystal = new CondQLCrystalProp();
            crystal.Channel = channel;
            crystal.Dir = CrystalDir.Dir1;
            crystal.Name = name;
            crystal.Type = type;
            crystal.StartWL = new Wavelength(start, WavelengthUnit.AA);
            crystal.EndWL = new Wavelength(end, WavelengthUnit.AA);
            crystal.PitchWL = new Wavelength(pitch, WavelengthUnit.AA);
            crystal.Integral = 100;
            crystal.Identification = true;
            return crystal;
        }

        /// <summary>A data file under ...\G\S\Sub\QL001 of a new folder</summary>
        public static DataFile File(CondQLProp condition)
        {
            // The backslashes tie the path to Windows separators.
            return new DataFile(Folder() + "\\G\\S\\Sub\\QL001", condition);
        }

        /// <summary>The stand-in's scan of a channel: LiF with Fe Ka and Cr Ka, PET with Ca Ka</summary>
        public static SpectrometerStub Stub(int channel, bool noise = false)
        {
            // Range and pitch equal those of Crystal for the same channel, so the point counts
            // agree. Any channel other than 1 gets the PET scan.
            SpectrometerStub stub = channel == 1 ? new SpectrometerStub(2.4, 1.4, 0.002, 1) : new SpectrometerStub(5.6, 2.6, 0.005, 2);
            if (channel == 1)
            {
                stub.AddLine(FeKa, 1000, 0.012);
                stub.AddLine(CrKa, 300, 0.014);
            }
            else
            {
                stub.AddLine(CaKa, 800, 0.03);
            }
            stub.Noise = noise;
            return stub;
        }

        /// <summary>Measures a new DataQL of the file: the controller's events over integrals and positions</summary>
        public static DataQL Measure(DataFile file, int channel, SpectrometerStub stub, int integrals = 1, int positions = 1)
        {
            DataQL data = new DataQL();
            // The data joins the file before any measurement event.
            file.Add(data, 1, channel);
            // Sizes come from the stub, so the prepared data and the scan agree in point count.
            data.OnMeasurePrepareData(stub.PointCount, integrals, positions);
            data.OnMeasureBegin();
            // Events nest as the controller sends them: position, then integral, then data packets
            // and the current.
            for (int position = 1; position <= positions; position++)
            {
                data.OnMeasurePositionBegin(position);
                for (int integral = 1; integral <= integrals; integral++)
                {
                    data.OnMeasureIntegralBegin(integral);
                    foreach (DComRecvXrayProfile packet in stub.Scan(64))
                    {
                        data.OnMeasure(DComEvent.GetData, packet);
                    }
                    // The current follows each integral's data and comes before its end event.
                    data.OnMeasureCurrent(stub.SampleCurrent());
                    data.OnMeasureIntegralEnd(integral);
                }
                data.OnMeasurePositionEnd(position);
            }
            data.OnMeasureEnd();
            return data;
        }

        /// <summary>A measured LiF spectrum</summary>
        public static DataQL MeasuredLiF()
        {
            return Measure(File(Condition()), 1, Stub(1));
        }

        /// <summary>Number of pixels of a PNG (within the area, if one is given) that are not transparent, white or near white</summary>
        public static int InkPixels(MemoryStream png, Rectangle area = default(Rectangle))
        {
            int count = 0;
            using (Bitmap bitmap = new Bitmap(png))
            {
                // The default Rectangle is empty and stands for the whole image.
                area = area.IsEmpty ? new Rectangle(Point.Empty, bitmap.Size) : area;
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    for (int x = area.Left; x < area.Right; x++)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        // Transparent pixels, and those whose channels sum to 600 or more out of
                        // 765, count as background.
                        if (c.A > 0 && c.R + c.G + c.B < 600)
                        {
                            count++;
                        }
                    }
                }
            }
            return count;
        }
    }
}
