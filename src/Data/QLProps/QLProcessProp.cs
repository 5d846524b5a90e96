/*
 * Gathers the settings and results of one QL process behind the PropsBase indexer keyed by Item:
 * spectra, crystal settings, display switches, nested setting objects for markers, waveform
 * processing, peak search, pickup and spectrum display, and lists of peaks and positions. Every
 * property casts the object held under its Item member; list items are get-only, while single
 * values and nested objects can be replaced through setters. Values that belong together, such as
 * the two wavelength limits or the indexes, are not checked against each other here.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;
using Calvetix.XB.Epma.Condition;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass()]
    public class QLProcessProp : PropsBase
    {
        #region Enum : Item
        [PropsEnum()]
        public enum Item
        {
            /// <summary>
            /// Each SpectrumProp in this list has its own CrystalData string, separate from the
            /// CrystalData item at 1; nothing here keeps the two in step.
            /// </summary>
            [PropList(typeof(SpectrumProp))]
            Spectrum1 = 0,
            [PropItem(typeof(string))]
            CrystalData = 1,
            [PropItem(typeof(WaveTypes))]
            WaveformType = 2,
            [PropItem(typeof(bool))]
            Baseline = 3,
            [PropItem(typeof(bool))]
            Vertical = 4,
            [PropItem(typeof(bool))]
            XRay = 5,
            [PropItem(typeof(bool))]
            ROI = 6,
            [PropItem(typeof(PeakMarkerProp))]
            PeakMarker = 7,
            [PropItem(typeof(KLMMarkerProp))]
            KLMMarker = 8,
            [PropItem(typeof(WaveFormTypeProcessProp))]
            WaveFormProcess = 9,
            [PropItem(typeof(PeakSearchProp))]
            PeakSearch = 10,
            /// <summary>
            /// PeakLists and TypicalPeakList at 25 both hold PeakListProp entries but are separate
            /// list items; nothing here copies entries between them.
            /// </summary>
            [PropList(typeof(PeakListProp))]
            PeakLists = 11,
            [PropList(typeof(CondQLCrystalProp))]
            CrystalProps = 12,
            [PropItem(typeof(bool))]
            IntensityRatioError = 13,
            [PropItem(typeof(double))]
            IntensityError = 14,
            [PropItem(typeof(PickupCondProp))]
            PickupCond = 15,
            [PropItem(typeof(QLSpectrumDispProp))]
            SpectrumDisp = 16,
            [PropList(typeof(PeakIdentifierProp))]
            PeakIdentifier = 17,
            [PropItem(typeof(bool))]
            QualIdentifier = 18,
            [PropItem(typeof(double))]
            SpectralMinWL = 19,
            [PropItem(typeof(double))]
            SpectralMaxWL = 20,
            [PropItem(typeof(string))]
            SavePath = 21,
            /// <summary>
            /// ComboIndex and TypicalPeakIndex are plain ints: no code here relates them to a list
            /// or checks them against a count, and the setters pass any int on without a bounds
            /// check.
            /// </summary>
            [PropItem(typeof(int))]
            ComboIndex = 22,
            [PropList(typeof(PeakPosProp))]
            Peakpos = 23,
            /// <summary>
            /// DrawNoteLablePos holds a single PeakPosProp, unlike Peakpos at 23, which is a list
            /// of them.
            /// </summary>
            [PropItem(typeof(PeakPosProp))]
            DrawNoteLablePos = 24,
            [PropList(typeof(PeakListProp))]
            TypicalPeakList = 25,
            [PropItem(typeof(int))]
            TypicalPeakIndex = 26
        }
        #endregion

        #region プロパティ

        #region リストプロパティ
        public PropsList<SpectrumProp> Spectrum1
        {
            get { return (PropsList<SpectrumProp>)base[Item.Spectrum1]; }
        }
        public PropsList<PeakListProp> PeakLists
        {
            get { return (PropsList<PeakListProp>)base[Item.PeakLists]; }
        }

        public PropsList<CondQLCrystalProp> CrystalProps
        {
            get { return (PropsList<CondQLCrystalProp>)base[Item.CrystalProps]; }
        }

        public PropsList<PeakIdentifierProp> PeakIdentifier
        {
            get { return (PropsList<PeakIdentifierProp>)base[Item.PeakIdentifier]; }
        }

        public PropsList<PeakPosProp> Peakpos
        {
            get { return (PropsList<PeakPosProp>)base[Item.Peakpos]; }
        }

        public PropsList<PeakListProp> TypicalPeakList
        {
            get { return (PropsList<PeakListProp>)base[Item.TypicalPeakList]; }
        }
        #endregion

        public string CrystalData
        {
            get { return (string)base[Item.CrystalData]; }
            set { base[Item.CrystalData] = value; }
        }
        public WaveTypes WaveformType
        {
            get { return (WaveTypes)base[Item.WaveformType]; }
            set { base[Item.WaveformType] = value; }
        }
        public bool Baseline
        {
            get { return (bool)base[Item.Baseline]; }
            set { base[Item.Baseline] = value; }
        }
        public bool Vertical
        {
            get { return (bool)base[Item.Vertical]; }
            set { base[Item.Vertical] = value; }
        }
        public bool XRay
        {
            get { return (bool)base[Item.XRay]; }
            set { base[Item.XRay] = value; }
        }
        public bool ROI
        {
            get { return (bool)base[Item.ROI]; }
            set { base[Item.ROI] = value; }
        }
        /// <summary>
        /// For nested Prop objects the getter's reference cast returns null when the stored value
        /// is null and throws InvalidCastException when it is of another class.
        /// </summary>
        public PeakMarkerProp PeakMarker
        {
            get { return (PeakMarkerProp)base[Item.PeakMarker]; }
            set { base[Item.PeakMarker] = value; }
        }
        public KLMMarkerProp KLMMarker
        {
            get { return (KLMMarkerProp)base[Item.KLMMarker]; }
            set { base[Item.KLMMarker] = value; }
        }
        public WaveFormTypeProcessProp WaveFormProcess
        {
            get { return (WaveFormTypeProcessProp)base[Item.WaveFormProcess]; }
            set { base[Item.WaveFormProcess] = value; }
        }
        public PeakSearchProp PeakSearch
        {
            get { return (PeakSearchProp)base[Item.PeakSearch]; }
            set { base[Item.PeakSearch] = value; }
        }
        public bool IntensityRatioError
        {
            get { return (bool)base[Item.IntensityRatioError]; }
            set { base[Item.IntensityRatioError] = value; }
        }
        /// <summary>
        /// Stored beside the IntensityRatioError flag; the flag does not gate this getter, which
        /// returns the value whatever the flag is.
        /// </summary>
        public double IntensityError
        {
            get { return (double)base[Item.IntensityError]; }
            set { base[Item.IntensityError] = value; }
        }
        public PickupCondProp PickupCond
        {
            get { return (PickupCondProp)base[Item.PickupCond]; }
            set { base[Item.PickupCond] = value; }
        }
        public QLSpectrumDispProp SpectrumDisp
        {
            get { return (QLSpectrumDispProp)base[Item.SpectrumDisp]; }
            set { base[Item.SpectrumDisp] = value; }
        }
        public bool QualIdentifier
        {
            get { return (bool)base[Item.QualIdentifier]; }
            set { base[Item.QualIdentifier] = value; }
        }
        /// <summary>
        /// SpectralMinWL and SpectralMaxWL are separate doubles; neither setter compares them, so a
        /// minimum above the maximum is passed on unchanged.
        /// </summary>
        public double SpectralMinWL
        {
            get { return (double)base[Item.SpectralMinWL]; }
            set { base[Item.SpectralMinWL] = value; }
        }
        public double SpectralMaxWL
        {
            get { return (double)base[Item.SpectralMaxWL]; }
            set { base[Item.SpectralMaxWL] = value; }
        }
        public string SavePath
        {
            get { return (string)base[Item.SavePath]; }
            set { base[Item.SavePath] = value; }
        }
        public int ComboIndex
        {
            get { return (int)base[Item.ComboIndex]; }
            set { base[Item.ComboIndex] = value; }
        }
        public PeakPosProp DrawNoteLablePos
        {
            get { return (PeakPosProp)base[Item.DrawNoteLablePos]; }
            set { base[Item.DrawNoteLablePos] = value; }
        }
        public int TypicalPeakIndex
        {
            get { return (int)base[Item.TypicalPeakIndex]; }
            set { base[Item.TypicalPeakIndex] = value; }
        }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// Passes Item and "1.00" to the base; nested and list items are declared with their types
        /// in Item, and this constructor adds nothing else.
        /// </summary>
        public QLProcessProp() : base(typeof(Item), "1.00")
        {
        }

        #endregion
    }
}
