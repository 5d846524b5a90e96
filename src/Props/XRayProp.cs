/*
 * Holds the measurement condition of one analysis line as typed items in a PropsBase store. The
 * items cover the spectrometer channel and crystal, the element and line, the peak and background
 * wavelengths, dwell times, peak-search settings, detector high voltage and pulse-height analyser
 * settings. Each enum member carries a PropItem attribute naming its value type, and each property
 * reads and writes the base indexer under that member, casting on read. CrystalParameterProp has
 * items of the same names (PKSearchSamplingPitch, BGDeltaLambda, DetectorHV, PhaBaseline), not all
 * of the same type.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// X-ray (analysis line) condition
    /// </summary>
    [PropsClass]
    public class XRayProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public XRayProp()
            : base(typeof(Item), "1.00")
        {
        }
        #endregion

        #region Item
        /// <summary>
        /// Items
        /// </summary>
        [PropsEnum]
        public enum Item
        {
            /// <summary>
            /// The type in each PropItem attribute must match the type its property casts to below.
            /// For example, Channel is declared int here and read back with (int), so changing one
            /// without the other makes the getter's cast fail.
            /// </summary>
            [PropItem(typeof(int))]
            Channel,
            /// <summary>
            /// Together with Channel this selects a crystal position, and
            /// ConfigService.ChannelCrystals is keyed the same way: channel first, then CrystalDir.
            /// </summary>
            [PropItem(typeof(CrystalDir))]
            CrystalDir,
            [PropItem(typeof(string))]
            CrystalName,
            /// <summary>
            /// CrystalType is the key of ConfigService.Crystals, which keeps only the first crystal
            /// of each type.
            /// </summary>
            [PropItem(typeof(CrystalType))]
            CrystalType,
            [PropItem(typeof(Element))]
            Element,
            [PropItem(typeof(XRayType))]
            XRayType,
            /// <summary>
            /// XRayName is a free string stored apart from XRayType, so setting one does not update
            /// the other.
            /// </summary>
            [PropItem(typeof(string))]
            XRayName,
            [PropItem(typeof(double))]
            NetIntensity,
            /// <summary>
            /// The peak and both background positions are Wavelength values, while StdIntensityProp
            /// keeps its PeakWL as a plain double in Å. ConfigService.GetStandardIntensity bridges
            /// the two by comparing a Wavelength's RawValue with those doubles.
            /// </summary>
            [PropItem(typeof(Wavelength))]
            PeakWL,
            /// <summary>
            /// The peak, plus-background and minus-background wavelengths are each followed by
            /// their own WLReference item; BGDeltaLambda and the search wavelengths have none.
            /// </summary>
            [PropItem(typeof(WLReference))]
            PeakReference,
            [PropItem(typeof(Wavelength))]
            BGPlusWL,
            [PropItem(typeof(WLReference))]
            BGPlusReference,
            [PropItem(typeof(Wavelength))]
            BGMinusWL,
            [PropItem(typeof(WLReference))]
            BGMinusReference,
            [PropItem(typeof(Wavelength))]
            BGDeltaLambda,
            /// <summary>
            /// Integral is an int in ms, whereas PeaKSearchDwell is a double in seconds and
            /// PKSearchUDefDwell an int in ms. A value copied between them needs converting: for
            /// example, a search dwell of 1.5 s corresponds to 1500 here.
            /// </summary>
            [PropItem(typeof(int))]
            Integral,
            [PropItem(typeof(PeakSearchType))]
            PeakSearchType,
            [PropItem(typeof(Wavelength))]
            PeakSearchPitch,
            [PropItem(typeof(double))]
            PeaKSearchDwell,
            [PropItem(typeof(Wavelength))]
            PKSearchSamplingPitch,
            /// <summary>
            /// The search range bounds are stored independently, so any ordering between
            /// PKSearchWLMin and PKSearchWLMax is left to whoever sets them.
            /// </summary>
            [PropItem(typeof(Wavelength))]
            PKSearchWLMin,
            [PropItem(typeof(Wavelength))]
            PKSearchWLMax,
            /// <summary>
            /// The three user-defined items (pitch, dwell and registered flag) are separate from
            /// PeakSearchPitch and PeaKSearchDwell above and are each set on their own.
            /// </summary>
            [PropItem(typeof(Wavelength))]
            PKSearchUDefPitch,
            [PropItem(typeof(int))]
            PKSearchUDefDwell,
            [PropItem(typeof(bool))]
            PKSearchUDefIsRegistered,
            /// <summary>
            /// DetectorHV is a plain double here, but CrystalParameterProp stores its DetectorHV as
            /// a Voltage, so the two items are not of the same type.
            /// </summary>
            [PropItem(typeof(double))]
            DetectorHV,
            /// <summary>
            /// UsePha, PhaMode, PhaBaseline and PhaWindow are stored independently; the mode,
            /// baseline and window keep their values while UsePha is false.
            /// </summary>
            [PropItem(typeof(bool))]
            UsePha,
            [PropItem(typeof(PhaMode))]
            PhaMode,
            /// <summary>
            /// PhaBaseline is an int, the same type as CrystalParameterProp.PhaBaseline.
            /// </summary>
            [PropItem(typeof(int))]
            PhaBaseline,
            [PropItem(typeof(int))]
            PhaWindow,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Spectrometer channel
        /// </summary>
        public int Channel
        {
            // The cast unboxes whatever the base indexer holds for this item, so it succeeds only
            // when that value is an int.
            get { return (int)base[Item.Channel]; }
            // The value goes to the base indexer under Item.Channel unchecked; nothing in this
            // class limits which channel numbers are allowed.
            set { base[Item.Channel] = value; }
        }

        /// <summary>
        /// Position of the crystal on the channel
        /// </summary>
        public CrystalDir CrystalDir
        {
            get { return (CrystalDir)base[Item.CrystalDir]; }
            set { base[Item.CrystalDir] = value; }
        }

        /// <summary>
        /// Crystal name
        /// </summary>
        public string CrystalName
        {
            // If null was stored, this reads back as null, since a reference cast passes null
            // through.
            get { return (string)base[Item.CrystalName]; }
            set { base[Item.CrystalName] = value; }
        }

        /// <summary>
        /// Crystal type
        /// </summary>
        public CrystalType CrystalType
        {
            get { return (CrystalType)base[Item.CrystalType]; }
            set { base[Item.CrystalType] = value; }
        }

        /// <summary>
        /// Element
        /// </summary>
        public Element Element
        {
            get { return (Element)base[Item.Element]; }
            set { base[Item.Element] = value; }
        }

        /// <summary>
        /// X-ray line
        /// </summary>
        public XRayType XRayType
        {
            get { return (XRayType)base[Item.XRayType]; }
            set { base[Item.XRayType] = value; }
        }

        /// <summary>
        /// X-ray line name
        /// </summary>
        public string XRayName
        {
            get { return (string)base[Item.XRayName]; }
            set { base[Item.XRayName] = value; }
        }

        /// <summary>
        /// Net intensity
        /// </summary>
        public double NetIntensity
        {
            // NetIntensity is a plain double with no unit stated here, unlike
            // StdIntensityProp.Intensity, which is documented in cps/nA.
            get { return (double)base[Item.NetIntensity]; }
            set { base[Item.NetIntensity] = value; }
        }

        /// <summary>
        /// Peak wavelength
        /// </summary>
        public Wavelength PeakWL
        {
            get { return (Wavelength)base[Item.PeakWL]; }
            set { base[Item.PeakWL] = value; }
        }

        /// <summary>
        /// Reference of the peak wavelength
        /// </summary>
        public WLReference PeakReference
        {
            get { return (WLReference)base[Item.PeakReference]; }
            set { base[Item.PeakReference] = value; }
        }

        /// <summary>
        /// Background wavelength on the plus side
        /// </summary>
        public Wavelength BGPlusWL
        {
            get { return (Wavelength)base[Item.BGPlusWL]; }
            set { base[Item.BGPlusWL] = value; }
        }

        /// <summary>
        /// Reference of the plus background
        /// </summary>
        public WLReference BGPlusReference
        {
            get { return (WLReference)base[Item.BGPlusReference]; }
            set { base[Item.BGPlusReference] = value; }
        }

        /// <summary>
        /// Background wavelength on the minus side
        /// </summary>
        public Wavelength BGMinusWL
        {
            get { return (Wavelength)base[Item.BGMinusWL]; }
            set { base[Item.BGMinusWL] = value; }
        }

        /// <summary>
        /// Reference of the minus background
        /// </summary>
        public WLReference BGMinusReference
        {
            get { return (WLReference)base[Item.BGMinusReference]; }
            set { base[Item.BGMinusReference] = value; }
        }

        /// <summary>
        /// Background offset from the peak
        /// </summary>
        public Wavelength BGDeltaLambda
        {
            get { return (Wavelength)base[Item.BGDeltaLambda]; }
            set { base[Item.BGDeltaLambda] = value; }
        }

        /// <summary>
        /// Dwell time [ms]
        /// </summary>
        public int Integral
        {
            // Milliseconds: a value of 1000 is one second.
            get { return (int)base[Item.Integral]; }
            set { base[Item.Integral] = value; }
        }

        /// <summary>
        /// Peak search
        /// </summary>
        public PeakSearchType PeakSearchType
        {
            get { return (PeakSearchType)base[Item.PeakSearchType]; }
            set { base[Item.PeakSearchType] = value; }
        }

        /// <summary>
        /// Peak search pitch
        /// </summary>
        public Wavelength PeakSearchPitch
        {
            get { return (Wavelength)base[Item.PeakSearchPitch]; }
            set { base[Item.PeakSearchPitch] = value; }
        }

        /// <summary>
        /// Peak search dwell time [s]
        /// </summary>
        public double PeaKSearchDwell
        {
            // Returns seconds as a double, so half a second is 0.5, unlike the integer
            // milliseconds of Integral.
            get { return (double)base[Item.PeaKSearchDwell]; }
            set { base[Item.PeaKSearchDwell] = value; }
        }

        /// <summary>
        /// Peak search sampling pitch
        /// </summary>
        public Wavelength PKSearchSamplingPitch
        {
            get { return (Wavelength)base[Item.PKSearchSamplingPitch]; }
            set { base[Item.PKSearchSamplingPitch] = value; }
        }

        /// <summary>
        /// Peak search range minimum
        /// </summary>
        public Wavelength PKSearchWLMin
        {
            get { return (Wavelength)base[Item.PKSearchWLMin]; }
            set { base[Item.PKSearchWLMin] = value; }
        }

        /// <summary>
        /// Peak search range maximum
        /// </summary>
        public Wavelength PKSearchWLMax
        {
            get { return (Wavelength)base[Item.PKSearchWLMax]; }
            set { base[Item.PKSearchWLMax] = value; }
        }

        /// <summary>
        /// User defined peak search pitch
        /// </summary>
        public Wavelength PKSearchUDefPitch
        {
            get { return (Wavelength)base[Item.PKSearchUDefPitch]; }
            set { base[Item.PKSearchUDefPitch] = value; }
        }

        /// <summary>
        /// User defined peak search dwell time [ms]
        /// </summary>
        public int PKSearchUDefDwell
        {
            get { return (int)base[Item.PKSearchUDefDwell]; }
            set { base[Item.PKSearchUDefDwell] = value; }
        }

        /// <summary>
        /// User defined peak search registered
        /// </summary>
        public bool PKSearchUDefIsRegistered
        {
            // This flag is stored alone and changes neither the user-defined pitch nor the dwell,
            // which keep whatever was last set.
            get { return (bool)base[Item.PKSearchUDefIsRegistered]; }
            set { base[Item.PKSearchUDefIsRegistered] = value; }
        }

        /// <summary>
        /// Detector high voltage
        /// </summary>
        public double DetectorHV
        {
            get { return (double)base[Item.DetectorHV]; }
            set { base[Item.DetectorHV] = value; }
        }

        /// <summary>
        /// Use the pulse-height analyser
        /// </summary>
        public bool UsePha
        {
            get { return (bool)base[Item.UsePha]; }
            set { base[Item.UsePha] = value; }
        }

        /// <summary>
        /// Pulse-height analyser mode
        /// </summary>
        public PhaMode PhaMode
        {
            get { return (PhaMode)base[Item.PhaMode]; }
            set { base[Item.PhaMode] = value; }
        }

        /// <summary>
        /// Pulse-height analyser baseline
        /// </summary>
        public int PhaBaseline
        {
            get { return (int)base[Item.PhaBaseline]; }
            set { base[Item.PhaBaseline] = value; }
        }

        /// <summary>
        /// Pulse-height analyser window
        /// </summary>
        public int PhaWindow
        {
            // PhaWindow, like PhaBaseline, is a bare int, and no relation between the two is
            // enforced here.
            get { return (int)base[Item.PhaWindow]; }
            set { base[Item.PhaWindow] = value; }
        }
        #endregion
    }
}
