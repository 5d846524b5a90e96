/*
 * Tests DataQLList over one data file whose spectra get their counts from SpectrometerStub scans.
 * BegunList places two spectra on sequence and channel slots of a new file and begins the list
 * measurement. Measure then replays each spectrum's measurement events, and OnMeasureEnd on the
 * list is the step that names peaks, fills in quantitation results and sets up the multi-display.
 * The tests check those results and the list settings after a save to the folder and a binary
 * round trip. They also check the multi-display and report images, which they judge by counting
 * inked pixels, and calculations between spectra, where MessageBoxes closes and counts the dialogs
 * shown on refusal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Condition;
using Calvetix.XB.Epma.Data;
using Calvetix.XB.Epma.Data.QLProps;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Stubs;
using Calvetix.XB.Epma.Types;
using Xunit;

namespace Epma.Tests
{
    /// <summary>
    /// The jobs of DataQLList over a data file measured as the example does
    /// </summary>
    public class DataQLListTests
    {
        /// <summary>A list over a file with LiF (Fe Ka, Fe Kb, Cr Ka) and PET (Ca Ka), measured</summary>
        private static DataQLList MeasuredList(CondQLProp condition = null)
        {
            // Both spectra start empty and only get data through Measure; the list reaches them
            // through the file they are added to in BegunList.
            DataQL lif = new DataQL();
            DataQL pet = new DataQL();
            // PET goes on sequence 1, channel 2, beside LiF on channel 1, so a single sequence
            // measures both crystals.
            DataQLList list = BegunList(condition ?? Spectra.Condition(), lif, pet, 1, 2);
            SpectrometerStub lifStub = Spectra.Stub(1);
            // This extra 300-count line at 1.7566 Å is what identification names Fe Kb in the
            // first test, giving Fe two lines and so class 1.
            lifStub.AddLine(1.7566, 300, 0.012);
            Measure(lif, lifStub);
            Measure(pet, Spectra.Stub(2));
            // Each spectrum must have ended its own measurement before this, because ending the
            // list is what identifies, quantifies and fills the display settings.
            list.OnMeasureEnd(list.DataFileList[0]);
            return list;
        }

        /// <summary>A list over a new file of the condition: the first spectrum on sequence 1, channel 1, the second as given; measurement begun</summary>
        private static DataQLList BegunList(CondQLProp condition, DataQL first, DataQL second, int secondSequence, int secondChannel)
        {
            DataFile file = Spectra.File(condition);
            // The first spectrum always takes sequence 1, channel 1, and callers choose only the
            // slot of the second.
            file.Add(first, 1, 1);
            file.Add(second, secondSequence, secondChannel);
            DataQLList list = new DataQLList();
            list.Add(file);
            // Begin is called on the list before any spectrum is measured, and the callers end the
            // list only after every spectrum has ended.
            list.OnMeasureBegin(file);
            return list;
        }

        /// <summary>
        /// Replays one measurement in the order a spectrum expects: prepare, begin, position and
        /// integral begin, the data packets, then the matching ends in reverse. For a 501-point
        /// scan in packets of 100, this means six GetData events, and the last one holds a single
        /// point.
        /// </summary>
        private static void Measure(DataQL data, SpectrometerStub stub)
        {
            data.OnMeasurePrepareData(stub.PointCount, 1, 1);
            data.OnMeasureBegin();
            data.OnMeasurePositionBegin(1);
            data.OnMeasureIntegralBegin(1);
            // Scan yields its packets lazily, so each packet's counts are computed just before it
            // is delivered.
            foreach (Calvetix.XB.Epma.Service.DComRecvXrayProfile packet in stub.Scan(100))
            {
                data.OnMeasure(Calvetix.XB.Epma.Service.DComEvent.GetData, packet);
            }
            data.OnMeasureIntegralEnd(1);
            data.OnMeasurePositionEnd(1);
            data.OnMeasureEnd();
        }

        private static QLDataListProp Props(DataQLList list)
        {
            // The list's properties hold the QL settings, and the cast gives null for any other
            // kind.
            return list.DataListProp as QLDataListProp;
        }

        /// <summary>Runs the action, closing the message boxes it shows at once; returns how many it showed</summary>
        private static int MessageBoxes(Action action)
        {
            // The Tick handler shares count and runs on this thread whenever a modal box pumps
            // messages.
            int count = 0;
            // A WinForms timer ticks only while messages are pumped, and a modal message box pumps
            // them. The timer can therefore close the box the action waits on; without it the call
            // would block.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The forms are copied to a list first so they can be closed while iterating.
                    // Every form open at a tick counts once, and a box closes within about 50 ms
                    // of showing.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        count++;
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            // The timer is disposed by now, so no late tick can add to count.
            return count;
        }

        [Fact]
        public void MeasuringTheList_IdentifiesQuantifiesAndListsTheSpectra()
        {
            DataQLList list = MeasuredList();
            DataQL lif = list[0] as DataQL;
            DataQL pet = list[1] as DataQL;
            // Peaks are listed from long to short wavelength, which is the scan direction. Fe has
            // two lines and class 1, while Cr has a single line and class 2.
            Assert.Equal(new[] { "Cr Ka", "Fe Ka", "Fe Kb" }, lif.PeakList.Select(p => p.PeakName));
            Assert.Equal(new[] { 2, 1, 1 }, lif.PeakList.Select(p => p.Class));
            Assert.Equal("Ca Ka", pet.PeakList.Single().PeakName);

            // The list-end step also builds the multi-display: a 3D overlay with four-point
            // smoothing and one entry per spectrum named crystal/channel.
            MultiDisplaySettingsProp display = Props(list).MultiDispSettings;
            Assert.Equal(WaveDisplayType.Overlay, display.MultiDisplay.Type);
            Assert.True(display.MultiDisplay.ThreeD);
            Assert.Equal(WaveformType.FourPointsSmooth, display.CommonSetting.WaveformType);
            Assert.Equal(new[] { "LiF/CH1", "PET/CH2" }, display.SpectrumDisp.Select(s => s.DataName));

            QNProcessProp qn = Props(list).QNProcess;
            Assert.Equal(QNIntensityType.PeakValue, qn.Calculation.Intensity);
            // There is one result per element in atomic-number order (Ca 20, Cr 24, Fe 26), even
            // though Fe has two peaks.
            Assert.Equal(new List<Element> { Element.Ca, Element.Cr, Element.Fe }, qn.Results.Select(r => r.Element).ToList());
            // Weight ratios are normalized to a total of 100 percent.
            Assert.Equal(100, qn.Results.Sum(r => r.WeightRatioNorm), 6);
            QNResultProp fe = qn.Results.Single(r => r.Element == Element.Fe);
            // Fe's k-ratio is its 1000 net counts over a standard intensity of 1800 × 20 × 0.1 =
            // 3600, about 0.278, compared to two places.
            Assert.Equal(1000 / (1800 * 20 * 0.1), fe.KRatio, 2);

            // two spectra of one crystal type (LiF in sequences 1 and 2) keep their own peaks
            CondQLProp twoLiF = Spectra.Condition();
            // The first LiF range is cut at 1.8 Å, where the second LiF range starts, so the two
            // channel-1 spectra do not overlap.
            twoLiF.Crystals[0].EndWL = new Wavelength(1.8, WavelengthUnit.AA);
            CondQLCrystalProp shortLiF = twoLiF.Crystals[1];
            shortLiF.Channel = 1;
            shortLiF.Type = CrystalType.LiF;
            shortLiF.StartWL = new Wavelength(1.8, WavelengthUnit.AA);
            shortLiF.EndWL = new Wavelength(1.3, WavelengthUnit.AA);
            shortLiF.PitchWL = new Wavelength(0.002, WavelengthUnit.AA);
            // Sequence 1 drops channel 2, so PET is not measured. Sequence 2 is a clone with
            // Channel1 set to 1, and the second spectrum is added on sequence 2, channel 1.
            twoLiF.Sequences[0][CondMeasureSeqProp.Item.Channel2] = -1;
            CondMeasureSeqProp sequence2 = (CondMeasureSeqProp)PropsBase.Clone(twoLiF.Sequences[0]);
            sequence2[CondMeasureSeqProp.Item.Channel1] = 1;
            twoLiF.Sequences.Add(sequence2);
            DataQL first = new DataQL();
            DataQL second = new DataQL();
            DataQLList twoList = BegunList(twoLiF, first, second, 2, 1);
            // Each range gets its own SpectrometerStub at the 0.002 Å pitch of its crystal
            // settings: 2.4 to 1.8 Å with Cr Ka and Fe Ka, and 1.8 to 1.3 Å with a line at 1.6579
            // Å.
            SpectrometerStub firstStub = new SpectrometerStub(2.4, 1.8, 0.002, 1);
            firstStub.AddLine(Spectra.CrKa, 300, 0.014);
            firstStub.AddLine(Spectra.FeKa, 1000, 0.012);
            Measure(first, firstStub);
            SpectrometerStub secondStub = new SpectrometerStub(1.8, 1.3, 0.002, 2);
            secondStub.AddLine(1.6579, 800, 0.012);
            Measure(second, secondStub);
            twoList.OnMeasureEnd(twoList.DataFileList[0]);
            Assert.Equal(new[] { "Cr Ka", "Fe Ka" }, first.PeakList.Select(p => p.PeakName));
            // The second spectrum's single line is named Ni Ka, and quantitation then lists Cr, Fe
            // and Ni (24, 26, 28).
            Assert.Equal("Ni Ka", second.PeakList.Single().PeakName);
            Assert.Equal(new List<Element> { Element.Cr, Element.Fe, Element.Ni }, Props(twoList).QNProcess.Results.Select(r => r.Element).ToList());
        }

        [Fact]
        public void SpectraNotMeasuredOrNotToIdentify_KeepTheirPeaksUnidentified()
        {
            CondQLProp condition = Spectra.Condition();
            // Identification is turned off for the first crystal only.
            condition.Crystals[0].Identification = false;
            DataQL lif = new DataQL();
            DataQL pet = new DataQL();
            DataQLList list = BegunList(condition, lif, pet, 1, 2);
            // LiF is measured as usual, but PET only begins and ends with no data, like a spectrum
            // that was never measured.
            Measure(lif, Spectra.Stub(1));
            pet.OnMeasureBegin();
            pet.OnMeasureEnd();
            list.OnMeasureEnd(list.DataFileList[0]);

            // LiF still gets its two peaks from the search, but neither is named. With no named
            // peak, quantitation has nothing to work on.
            Assert.Equal(2, lif.PeakList.Count);
            Assert.All(lif.PeakList, peak => Assert.Equal(string.Empty, peak.PeakName));
            Assert.Empty(pet.PeakList);
            Assert.Empty(Props(list).QNProcess.Results);
        }

        [Fact]
        public void ListSettings_ComeBackFromTheFolderAndFromBinarySerialization()
        {
            DataQLList list = MeasuredList();
            DataFile file = list.DataFileList[0];
            // A changed setting that the reload has to bring back.
            Props(list).MultiDispSettings.MultiDisplay.Horz = 4;
            // Saving also writes the X-ray entries into the file's condition in peak-list order:
            // LiF's Cr Ka, Fe Ka and Fe Kb, then PET's Ca Ka. It also writes the three distinct
            // elements.
            list.SaveListProps(file, file.FilePath);
            Assert.Equal(new List<Element> { Element.Cr, Element.Fe, Element.Fe, Element.Ca }, (file.Condition as CondQLProp).XRays.Select(x => x.Element).ToList());
            // Each X-ray's peak-search window must run from a smaller to a larger raw wavelength.
            Assert.All((file.Condition as CondQLProp).XRays, x => Assert.True(x.PKSearchWLMax.RawValue > x.PKSearchWLMin.RawValue));
            Assert.Equal(3, file.Props.Elements.Count);

            // A fresh list over the same file reads its settings back from the file's folder.
            DataQLList loaded = new DataQLList();
            loaded.Add(file);
            loaded.LoadListProps(file, file.FilePath);
            Assert.Equal(4, Props(loaded).MultiDispSettings.MultiDisplay.Horz);
            Assert.Equal(3, Props(loaded).QNProcess.Results.Count);

            using (MemoryStream stream = new MemoryStream())
            {
                // The whole list goes through binary serialization. Comparing the XML of both
                // property sets checks every setting in one step.
                new BinaryFormatter().Serialize(stream, list);
                stream.Position = 0;
                DataQLList copy = (DataQLList)new BinaryFormatter().Deserialize(stream);
                Assert.Equal(list.DataListProp.SaveXml(), copy.DataListProp.SaveXml());
                Assert.Equal(list.DrawProps.SaveXml(), copy.DrawProps.SaveXml());
            }
        }

        [Theory]
        [InlineData(WaveDisplayType.Overlay, true, false)]
        [InlineData(WaveDisplayType.Overlay, false, false)]
        [InlineData(WaveDisplayType.Display, false, false)]
        [InlineData(WaveDisplayType.Display, false, true)]
        [InlineData(WaveDisplayType.MultipleElement, false, false)]
        public void MultiDisplay_DrawsEveryLayout(WaveDisplayType type, bool threeD, bool commonXAxis)
        {
            DataQLList list = MeasuredList();
            MultiDisplaySettingsProp display = Props(list).MultiDispSettings;
            display.MultiDisplay.Type = type;
            display.MultiDisplay.ThreeD = threeD;
            display.MultiDisplay.CommonXAxis = commonXAxis;
            // Over 2000 inked pixels in 800 × 600 shows that graphs were drawn, not just a frame.
            // Drawing also copies the settings into DrawProps, as the OverlapX check shows.
            Assert.True(Spectra.InkPixels(list.MakeImage(800, 600, display)) > 2000);
            Assert.Equal(display.MultiDisplay.OverlapX, (list.DrawProps as MultiDisplaySettingsProp).MultiDisplay.OverlapX);
            // The thumbnail is a quarter of the size in each direction, hence the lower bar of 200
            // pixels.
            Assert.True(Spectra.InkPixels(list.MakeThumbnail(200, 150)) > 200);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MultiDisplay_OverlayOfOneSpectrum_DrawsInAnAreaSmallerThanItsTitle(bool threeD)
        {
            DataQLList list = MeasuredList();
            MultiDisplaySettingsProp display = Props(list).MultiDispSettings;
            display.MultiDisplay.Type = WaveDisplayType.Overlay;
            display.MultiDisplay.ThreeD = threeD;
            // With the PET entry removed, one spectrum remains, and a 20-pixel height leaves less
            // room than its title needs. The image must still be made.
            display.SpectrumDisp.RemoveAt(1);
            Assert.NotNull(list.MakeImage(300, 20, display));
        }

        [Fact]
        public void MultiDisplay_CommonXAxis_ShowsTheXValuesUnderTheBottomGraphOfEachColumn()
        {
            DataQLList list = MeasuredList();
            MultiDisplaySettingsProp display = Props(list).MultiDispSettings;
            display.Type = false;
            display.MultiDisplay.Type = WaveDisplayType.Display;
            display.MultiDisplay.CommonXAxis = true;
            // A 3 × 3 grid on 900 × 600 gives 300-pixel columns and 200-pixel rows, filled by nine
            // entries: the LiF one and eight clones.
            display.MultiDisplay.Vert = 3;
            display.MultiDisplay.Horz = 3;
            display.SpectrumDisp.RemoveAt(1);
            for (int i = 0; i < 8; i++)
            {
                display.SpectrumDisp.Add(PropsBase.Clone(display.SpectrumDisp[0]) as SpectrumDispProp);
            }
            MemoryStream image = list.MakeImage(900, 600, display);
            // Ink is counted in the bottom 90 pixels of each column (y 510 to 600), under the last
            // graph. A column without x values would count far below the others.
            int[] bottoms = Enumerable.Range(0, 3).Select(column => Spectra.InkPixels(image, new Rectangle(column * 300, 510, 300, 90))).ToArray();
            Assert.True(bottoms.Max() - bottoms.Min() < 100, string.Join(", ", bottoms));
        }

        [Fact]
        public void Reports_OfferTheMultiGraphAndEachSpectrum_WithTheOptionalTables()
        {
            DataQLList list = MeasuredList();
            ReportDataTypeQL graph = new ReportDataTypeQL();
            graph.Type = ReportDataType.Graph;
            // For a graph request, the list offers one multi-spectrum type and then one single
            // type per spectrum.
            IList<ReportDataTypeBase> types = list.GetAvailableTypes(graph);
            Assert.Equal(new object[] { ReportDataTypeQL.FilterTypes.Multiple, ReportDataTypeQL.FilterTypes.Single, ReportDataTypeQL.FilterTypes.Single }, types.Select(t => t.Filter));
            Assert.All(types, type => Assert.True(list.MatchesType(type)));
            Assert.All(types, type => Assert.True(Spectra.InkPixels(list.MakeImage(type, 800, 600)) > 2000));
            // The crystal names line up with those types: empty for the multi graph, then LiF and
            // PET.
            Assert.Equal(new[] { string.Empty, "LiF", "PET" }, list.GetCrystalName());

            ReportDataTypeQL missing = new ReportDataTypeQL();
            missing.Type = ReportDataType.Graph;
            // No spectrum sits on channel 5, so this type does not match and no image is made.
            missing.SetFilterChannelDir(5, CrystalDir.Dir1);
            Assert.False(list.MatchesType(missing));
            Assert.Null(list.MakeImage(missing, 800, 600));
            ReportDataTypeQL text = new ReportDataTypeQL();
            // Text types match the list but have no image.
            text.Type = ReportDataType.Text;
            Assert.True(list.MatchesType(text));
            Assert.Null(list.MakeImage(text, 800, 600));

            MultiDisplaySettingsProp options = Props(list).MultiDispSettings;
            // This is the multi graph's ink before the identification and quantitation tables are
            // on; the tables must add more than 500 pixels.
            int plain = Spectra.InkPixels(list.MakeImage(types[0], 800, 600));
            options.OptionalInfo.Identification = true;
            options.OptionalInfo.QuantitizeResult = true;
            options.OptionDisplay1.Class1Elements = "Fe";
            options.OptionDisplay1.Class2Elements = "Ca Cr";
            options.OptionDisplay1.QuantitizeHeader = "No.  Element  K-ratio  Wt%";
            Assert.True(Spectra.InkPixels(list.MakeImage(types[0], 800, 600)) > plain + 500);

            // beside the tiles, a class label wider than the option column still lets its elements be drawn
            options.MultiDisplay.Type = WaveDisplayType.Display;
            options.OptionDisplay1.Class1Elements = "Class 1 (main elements, identified by two lines or more):Fe, Cr";
            options.OptionDisplay1.Class2Elements = "Class 2:Ca";
            // The drawing runs as a task with a 30-second limit, so a drawing loop that never ends
            // fails the test rather than hanging it.
            Task<MemoryStream> tiles = Task.Run(() => list.MakeImage(800, 600, options));
            Assert.True(tiles.Wait(TimeSpan.FromSeconds(30)));
        }

        [Fact]
        public void SpectralCalculation_SumSubtractionDivisionAndUserExpression()
        {
            DataQLList list = MeasuredList();
            // This is the index of Fe Ka on the LiF axis, where LiF (P1) holds 1020 counts.
            int fe = (list[0] as DataQL).GetIndex(Spectra.FeKa);
            // the PET spectrum (P2) ends at 2.6 A: on the LiF axis it holds its background of 20 counts
            foreach (Tuple<CalculationTypes, string, double> calculation in new[]
            {
                Tuple.Create(CalculationTypes.Sum, "", 1020.0 + 20),
                Tuple.Create(CalculationTypes.Subtraction, "", 1020.0 - 20),
                Tuple.Create(CalculationTypes.Division, "", 1020.0 / 20),
                Tuple.Create(CalculationTypes.UserDefined, "(p1 - P2) * 2", 2000.0),
            })
            {
                // At Fe Ka with P1 = 1020 and P2 = 20: the sum is 1040, the difference 1000, the
                // quotient 51, and (1020 − 20) × 2 = 2000. Lowercase p1 is read as P1.
                SpectralCalcProp props = CalcProps(calculation.Item1, calculation.Item2);
                Assert.True(list.SpectralCalculation(props));
                Assert.Equal(calculation.Item3, list.CalcIntensity[fe], 6);
            }
            // CheckException is true for an expression that parses and false for one with an
            // unclosed bracket.
            Assert.True(DataQLList.CheckException("P1 * 2"));
            Assert.False(DataQLList.CheckException("P1 * (2"));

            SpectralCalcProp sum = CalcProps(CalculationTypes.Sum, "");
            list.SpectralCalculation(sum);
            Assert.True(Spectra.InkPixels(list.MakeCalcImage(800, 600, sum)) > 2000);
            // Writes the last result, the 1040-count sum, into the first spectrum's raw data.
            list.ApplyChanges(0);
            Assert.Equal(1040.0, (list[0] as DataQL).GetIntensity(WaveTypes.Raw, Spectra.FeKa), 6);

            sum.SectrumPath = "sum.stx";
            // The dot of sum.stx ends up as an underscore in the saved name, which is why the
            // search pattern is sum_stx.
            list.SaveSpectrumCalculation(sum);
            string root = list[0].DataFile.FilePath.Split('\\')[0];
            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(root), Path.GetFileName(root) + "*sum_stx"));

            // a spectrum left out of the display leaves no gap: the first graph shown stands at the top
            SpectralCalcProp shown = CalcProps(CalculationTypes.UserDefined, "P1 * 2");
            // The first row is hidden and unnamed, and the second row is named P1. Ink in the top
            // 280 rows shows that the first graph still drawn moved up.
            shown.SpectrumData[0].DisplayItem = false;
            shown.SpectrumData[0].CalculationItem = string.Empty;
            shown.SpectrumData[1].CalculationItem = "P1";
            Assert.True(list.SpectralCalculation(shown));
            Assert.True(Spectra.InkPixels(list.MakeCalcImage(800, 600, shown), new Rectangle(0, 0, 800, 280)) > 1000);
        }

        [Fact]
        public void SpectralCalculation_RefusesWrongExpressionsAndReportsDivisionByZero()
        {
            DataQLList list = MeasuredList();
            // The three inputs are an empty expression, a reference to a third spectrum the list
            // lacks, and a divisor that is zero at every point.
            foreach (string expression in new[] { "", "P1 + P3", "P1 / (P2 - P2)" })
            {
                bool done = true;
                // Each input must show exactly one message box and return false. done starts true,
                // so a call that never ran would fail the check.
                Assert.Equal(1, MessageBoxes(() => done = list.SpectralCalculation(CalcProps(CalculationTypes.UserDefined, expression))));
                Assert.False(done);
            }
        }

        [Fact]
        public void MakeQNMeasureProp_AndSetDefaultSort()
        {
            DataQLList list = MeasuredList();
            DataQL lif = list[0] as DataQL;
            PeakListProp fe = lif.PeakList.Single(p => p.PeakName == "Fe Ka");
            // Builds one peak's quantitation input: element, crystal/channel name, the peak's net
            // intensity and a standard intensity of 3600.
            QNMeasureProp measure = QLDataListProp.MakeQNMeasureProp(lif, fe);
            Assert.Equal(Element.Fe, measure.Element);
            Assert.Equal("LiF/CH1", measure.CrystalName);
            Assert.Equal(fe.NetIntensity, measure.Intensity);
            Assert.Equal(1800 * 20 * 0.1, measure.StdIntensity, 6);

            QLDataListProp props = Props(list);
            // Non-default values are set first so that SetDefaultSort's reset of each one can be
            // seen.
            props.QNProcess.Calculation.Intensity = QNIntensityType.NMeas;
            props.QNProcess.Calculation.SortOrderByDesc = true;
            props.SetDefaultSort();
            Assert.Equal(QNIntensityType.PeakValue, props.QNProcess.Calculation.Intensity);
            Assert.Equal(QNCalResultSortKey.ByElement, props.QNProcess.Calculation.SortKey);
            Assert.False(props.QNProcess.Calculation.SortOrderByDesc);
            Assert.False(props.QNProcess.Calculation.AdditionalInfo);
        }

        /// <summary>
        /// Builds calculation settings with rows P1, P2 and Result, all displayed; the expression
        /// is used only in the user-defined mode.
        /// </summary>
        private static SpectralCalcProp CalcProps(CalculationTypes mode, string expression)
        {
            SpectralCalcProp props = new SpectralCalcProp();
            props.CalcMode = mode;
            props.UserDefinedRE = expression;
            props.AxisUnit = "counts";
            foreach (string item in new[] { "P1", "P2", "Result" })
            {
                SpectrumDataProp data = new SpectrumDataProp();
                data.CalculationItem = item;
                data.DisplayItem = true;
                props.SpectrumData.Add(data);
            }
            return props;
        }
    }
}
