namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// A data item of a data file: one spectrometer channel of one measurement sequence
    /// </summary>
    public interface IData
    {
        /// <summary>
        /// The data file the item belongs to
        /// </summary>
        DataFile DataFile { get; }

        /// <summary>
        /// Spectrometer channel (1 to 5)
        /// </summary>
        int Channel { get; }
    }
}
