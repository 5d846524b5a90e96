namespace Calvetix.XB.Epma.Types
{
    /// <summary>
    /// Kind of analyzer
    /// </summary>
    public enum AnalyzerType
    {
        /// <summary>Qualitative analysis</summary>
        QL,
    }

    /// <summary>
    /// Spectrum arithmetic
    /// </summary>
    public enum CalculationTypes
    {
        Sum,
        Subtraction,
        Division,
        UserDefined,
    }

    /// <summary>
    /// Position of a crystal on its spectrometer channel
    /// </summary>
    public enum CrystalDir
    {
        Dir1,
        Dir2,
    }

    /// <summary>
    /// Analyzing crystal
    /// </summary>
    public enum CrystalType
    {
        LiF,
        PET,
        LDE,
        LDE1,
        RAP,
    }

    /// <summary>
    /// Unit of a beam current
    /// </summary>
    public enum CurrentUnit
    {
        nA,
        uA,
    }

    /// <summary>
    /// Whether a generated data file name gets a time stamp
    /// </summary>
    public enum DataFileNameTimeStamp
    {
        None,
        Yes,
    }

    /// <summary>
    /// Chemical element by atomic number; 0 is no element
    /// </summary>
    public enum Element
    {
        None = 0, Unknown = None, X = None,
        H, He, Li, Be, B, C, N, O, F, Ne, Na, Mg, Al, Si, P, S, Cl, Ar, K, Ca,
        Sc, Ti, V, Cr, Mn, Fe, Co, Ni, Cu, Zn, Ga, Ge, As, Se, Br, Kr, Rb, Sr, Y, Zr,
        Nb, Mo, Tc, Ru, Rh, Pd, Ag, Cd, In, Sn, Sb, Te, I, Xe, Cs, Ba, La, Ce, Pr, Nd,
        Pm, Sm, Eu, Gd, Tb, Dy, Ho, Er, Tm, Yb, Lu, Hf, Ta, W, Re, Os, Ir, Pt, Au, Hg,
        Tl, Pb, Bi, Po, At, Rn, Fr, Ra, Ac, Th, Pa, U,
    }

    /// <summary>
    /// Unit of an intensity
    /// </summary>
    public enum IntensityType
    {
        /// <summary>counts per second</summary>
        cps, CPS = cps,
        /// <summary>kilo counts per second</summary>
        kcps,
        /// <summary>counts</summary>
        Counts,
    }

    /// <summary>
    /// Line style of a spectrum (same order as System.Drawing.Drawing2D.DashStyle)
    /// </summary>
    public enum LineStyle
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
    }

    /// <summary>
    /// Line type of a peak marker (same order as System.Drawing.Drawing2D.DashStyle)
    /// </summary>
    public enum LineType
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
    }

    /// <summary>
    /// Order of the picked-up peaks
    /// </summary>
    public enum PeakDisplayOrder
    {
        Wavelength,
        Intensity,
    }

    /// <summary>
    /// Peak search of an X-ray condition
    /// </summary>
    public enum PeakSearchType
    {
        Off,
        /// <summary>search the intensity maximum</summary>
        Max, WDS_INTENSITYMAX = Max,
    }

    /// <summary>
    /// Pulse-height analyser mode
    /// </summary>
    public enum PhaMode
    {
        Integral,
        Differential,
    }

    /// <summary>
    /// Sort key of the quantitation results
    /// </summary>
    public enum QNCalResultSortKey
    {
        ByElement,
        ByWtMatrix,
        ByWtNotMatrix,
        ByKRatio,
        ByMol,
        ByAt,
    }

    /// <summary>
    /// Additional ratio shown with the quantitation results
    /// </summary>
    public enum QNDisplayMolAt
    {
        nothing,
        molcula,
        atom,
    }

    /// <summary>
    /// Intensity the quantitation is calculated from
    /// </summary>
    public enum QNIntensityType
    {
        /// <summary>net peak intensity (measured minus background)</summary>
        PeakValue, NMeas_NBkg = PeakValue,
        /// <summary>integral intensity over the standard's</summary>
        IntegralValue, NIMeas_NIStd = IntegralValue,
        NMeas,
        NetNormalization,
    }

    /// <summary>
    /// Quantitation method
    /// </summary>
    public enum QuantitizeMethod
    {
        ZAF4,
        SinglePhase,
    }

    /// <summary>
    /// Unit of the quantitation results
    /// </summary>
    public enum QuantityUnit
    {
        WEIGHT_PERCENT,
        ATOMIC_PERCENT,
    }

    /// <summary>
    /// Smoothing method
    /// </summary>
    public enum SmoothingMethod
    {
        /// <summary>polynomial (Savitzky-Golay)</summary>
        Polynomial,
        /// <summary>moving average</summary>
        Random, AVERAGE = Random,
    }

    /// <summary>
    /// Smoothing level of the displayed intensity
    /// </summary>
    public enum SmoothingType
    {
        RAW, None = RAW,
        LOW, FourPoints = LOW,
        AUTOP, NineteenPoints = AUTOP,
        HIGH, NinetypePoints = HIGH,
    }

    /// <summary>
    /// Unit of a voltage
    /// </summary>
    public enum VoltageUnit
    {
        kV,
        V,
    }

    /// <summary>
    /// Layout of the multi display
    /// </summary>
    public enum WaveDisplayType
    {
        Overlay, Graph = Overlay,
        Display,
        MultipleElement, GraphWithIndicator = MultipleElement,
    }

    /// <summary>
    /// Displayed waveform
    /// </summary>
    public enum WaveformType
    {
        /// <summary>raw; VESSEL: the measured waveform the automatic smoothing search smooths</summary>
        SRAW, Original = SRAW, NoSmoothing = SRAW, VESSEL = SRAW,
        /// <summary>processed (smoothed, background removed)</summary>
        LSPMOD,
        /// <summary>low smoothing</summary>
        SSP, FourPointsSmooth = SSP,
        /// <summary>middle smoothing</summary>
        MSP, NineteenPointsSmooth = MSP,
        /// <summary>high smoothing</summary>
        HSP, NinetypePointsSmooth = HSP,
        /// <summary>automatic smoothing points</summary>
        AUTOP,
    }

    /// <summary>
    /// Wavelength unit: Å (stored), nm (Å / 10) or keV (12.398 / Å, axis reversed)
    /// </summary>
    public enum WavelengthUnit
    {
        AA, AKR = AA, Angstrom = AA, mm = AA,
        NM, nm = NM, A = NM, TWOD = NM, KiloElectronVolt = NM,
        EV, Energy = EV, ANGS = EV,
    }

    /// <summary>
    /// Processing stage of a waveform
    /// </summary>
    public enum WaveTypes
    {
        /// <summary>measured; PROCESSED: the waveform the automatic smoothing search reads at the end of a measurement</summary>
        Raw, PROCESSED = Raw,
        Smoothing,
        /// <summary>background removed; SEARCH: no baseline is drawn over it</summary>
        BGRemoval, SEARCH = BGRemoval,
    }

    /// <summary>
    /// Reference of a wavelength setting
    /// </summary>
    public enum WLReference
    {
        PeakPosition,
    }

    /// <summary>
    /// Origin of a peak
    /// </summary>
    public enum XRayPeakType
    {
        /// <summary>found by the peak search</summary>
        Original,
        /// <summary>identified main line</summary>
        Main,
    }

    /// <summary>
    /// Characteristic X-ray line, in order of preference, and background markers
    /// </summary>
    public enum XRayType
    {
        Unknown, X = Unknown,
        Ka,
        Kb,
        La,
        Lb,
        Ma,
        WBg,
        WIBg,
        EBg,
    }
}
