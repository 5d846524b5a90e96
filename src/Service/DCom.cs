namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// Event of the measurement link
    /// </summary>
    public enum DComEvent
    {
        /// <summary>X-ray data received (a <see cref="DComRecvXrayProfile"/>)</summary>
        GetData,
    }

    /// <summary>
    /// State of the measurement link
    /// </summary>
    public enum DComResult
    {
        Open,
        Closed,
    }

    /// <summary>
    /// X-ray counts of a part of a crystal scan
    /// </summary>
    public class DComRecvXrayProfile
    {
        /// <summary>Counts per point</summary>
        public double[] FstXray;

        /// <summary>Wavelength per point [Å]</summary>
        public double[] WaveLength;
    }

    /// <summary>
    /// Beam current sampled at the start and the end of a scan [µA]
    /// </summary>
    public class DComSamplingCurrent
    {
        /// <summary>Current at the start</summary>
        public double StartBC { get; set; }

        /// <summary>Current at the end</summary>
        public double EndBC { get; set; }
    }
}
