/*
 * Round-trips a populated settings object through a file and through XML, and follows its dirty
 * flag through nested children and list items. It also checks that copies and clones share no
 * state and that wavelengths convert between units. MakeProcProp fills the object with non-default
 * values in several nested parts. AssertSame checks selected fields, then compares the whole
 * SaveXml output, so any field lost in the round trip shows up.
 */
using System.Drawing;
using System.IO;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Data.QLProps;
using Calvetix.XB.Epma.Types;
using Xunit;

namespace Epma.Tests
{
    /// <summary>
    /// The property framework through the project's own settings classes
    /// </summary>
    public class PropsTests
    {
        private static QLDataProcProp MakeProcProp()
        {
            QLDataProcProp prop = new QLDataProcProp();
            prop.Spectrum.SpectrumLineColor = Color.FromArgb(128, 10, 20, 30);
            prop.Spectrum.PeakLabelColor = Color.Red;
            prop.Spectrum.WavelengthStart = new Wavelength(1.5, WavelengthUnit.AA);
            prop.Spectrum.CrystalType = CrystalType.PET;
            prop.QLProcess.WaveformType = WaveTypes.BGRemoval;
            prop.QLProcess.WaveFormProcess.Mode = SmoothingMethod.AVERAGE;
            // 0.1 + 0.2 has no short decimal form, so the exact equality checked later holds only
            // if saving keeps full double precision.
            prop.QLProcess.SpectralMinWL = 0.1 + 0.2;
            foreach (Element element in new[] { Element.Fe, Element.O })
            {
                PeakListProp peak = new PeakListProp();
                peak.Element = element;
                peak.XRayType = XRayType.Ka;
                peak.XRayName = "Ka";
                peak.PeakWL = 1.93735;
                prop.QLProcess.PeakLists.Add(peak);
            }
            return prop;
        }

        private static void AssertSame(QLDataProcProp expected, QLDataProcProp actual)
        {
            Assert.Equal(expected.Spectrum.SpectrumLineColor, actual.Spectrum.SpectrumLineColor);
            Assert.Equal(Color.Red, actual.Spectrum.PeakLabelColor);
            Assert.Equal(1.5, actual.Spectrum.WavelengthStart.RawValue);
            Assert.Equal(CrystalType.PET, actual.Spectrum.CrystalType);
            Assert.Equal(WaveTypes.BGRemoval, actual.QLProcess.WaveformType);
            Assert.Equal(SmoothingMethod.Random, actual.QLProcess.WaveFormProcess.Mode);
            Assert.Equal(0.1 + 0.2, actual.QLProcess.SpectralMinWL);
            Assert.Equal(2, actual.QLProcess.PeakLists.Count);
            // PeakName is expected to join the element and XRayName, so O with "Ka" gives "O Ka".
            Assert.Equal("O Ka", actual.QLProcess.PeakLists[1].PeakName);
            Assert.Equal(expected.SaveXml(), actual.SaveXml());
        }

        [Fact]
        public void SettingsComeBackFromFileAndXml()
        {
            QLDataProcProp prop = MakeProcProp();
            // GetTempFileName creates the file. It is deleted after loading, and the same path is
            // then loaded again to check the missing-file case.
            string path = Path.GetTempFileName();
            prop.SaveAs(path);
            QLDataProcProp fromFile = new QLDataProcProp();
            fromFile.Load(path);
            File.Delete(path);
            AssertSame(prop, fromFile);
            Assert.False(fromFile.Dirty);

            QLDataProcProp fromXml = new QLDataProcProp();
            fromXml.LoadXml(prop.SaveXml());
            AssertSame(prop, fromXml);
            Assert.Contains("version=\"1.00\"", prop.SaveXml());

            QLDataProcProp missing = new QLDataProcProp();
            missing.Load(path);
            // Loading a path that no longer exists must not throw and must leave every setting at
            // its default.
            Assert.Equal(new QLDataProcProp().SaveXml(), missing.SaveXml());
        }

        [Fact]
        public void DirtyFollowsChangesDeepInChildrenAndLists()
        {
            QLDataProcProp prop = MakeProcProp();
            prop.ClearDirty();
            Assert.False(prop.Dirty);

            // A change to a field of a list item two levels down must mark the root dirty.
            prop.QLProcess.PeakLists[0].Class = 2;
            Assert.True(prop.Dirty);
            prop.ClearDirty();
            Assert.False(prop.Dirty);

            // Removing an item the list does not contain returns false and must not mark anything
            // dirty.
            Assert.False(prop.QLProcess.PeakLists.Remove(new PeakListProp()));
            Assert.False(prop.Dirty);
            prop.QLProcess.PeakLists.RemoveAt(0);
            Assert.True(prop.Dirty);
        }

        [Fact]
        public void CopyToAndCloneAreIndependentDeepCopies()
        {
            QLDataProcProp prop = MakeProcProp();
            QLDataProcProp copy = new QLDataProcProp();
            prop.CopyTo(copy);
            QLDataProcProp clone = PropsBase.Clone(prop) as QLDataProcProp;
            // Copying an object onto itself must leave it intact; AssertSame below checks this.
            prop.CopyTo(prop);
            AssertSame(prop, copy);
            AssertSame(prop, clone);

            // The copy's list, the clone's list item and the clone's wavelength are all changed.
            // The original must keep every value, so none of these objects may be shared.
            copy.QLProcess.PeakLists.Clear();
            clone.QLProcess.PeakLists[0].Element = Element.Si;
            clone.Spectrum.WavelengthStart.SetValue(2, WavelengthUnit.AA);
            Assert.Equal(2, prop.QLProcess.PeakLists.Count);
            Assert.Equal(Element.Fe, prop.QLProcess.PeakLists[0].Element);
            Assert.Equal(1.5, prop.Spectrum.WavelengthStart.RawValue);
        }

        [Fact]
        public void WavelengthConvertsBetweenAngstromNanometreAndKiloElectronVolt()
        {
            Wavelength feKa = new Wavelength(1.93604, WavelengthUnit.AA);
            // 1.93604 Å is 0.193604 nm. EV gives energy in kilo-electron-volts, which falls as
            // wavelength rises.
            Assert.Equal(0.193604, feKa.GetValue(WavelengthUnit.NM), 9);
            Assert.Equal(6.40388, feKa.GetValue(WavelengthUnit.EV), 4);
            Assert.Equal(1.93604, Wavelength.ConvertTo(6.403884, WavelengthUnit.EV, WavelengthUnit.AA), 5);
            // AKR reads on the same scale as AA here: 0.193735 nm becomes 1.93735.
            Assert.Equal(1.93735, Wavelength.ConvertTo(0.193735, WavelengthUnit.nm, WavelengthUnit.AKR), 9);

            feKa.SetValue(0.2, WavelengthUnit.NM);
            // RawValue is kept in Å, so 0.2 nm is stored as 2.0.
            Assert.Equal(2.0, feKa.RawValue, 9);
            // The clone keeps the value, and the string form has four decimals.
            Assert.Equal("2.0000", feKa.Clone().ToValueString(WavelengthUnit.AA));
        }
    }
}
