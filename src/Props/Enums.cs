namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Measurement state of a spectrum; peak names are drawn in the states BG_D and CR,
    /// that is before and after a measurement, not while it runs
    /// </summary>
    public enum Measure
    {
        NotMeasure, BG_D = NotMeasure,
        Measuring,
        OnMeasuring,
        Measured, CR = Measured,
        ONLINE_MAP,
    }

    /// <summary>
    /// View of a QL spectrum
    /// </summary>
    public enum ViewType
    {
        ViewList,
        ViewQL,
        BackgrounSubtract,
        SpectrumExtract,
    }
}
