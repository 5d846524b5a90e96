using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// State of the measurement link, set by the measurement controller
    /// </summary>
    public class DComService : ServiceBase<DComService>
    {
        /// <summary>
        /// True while a measurement sequence runs
        /// </summary>
        public bool RunningMeasureSequence { get; set; }

        /// <summary>
        /// State of the link
        /// </summary>
        public DComResult DComResult { get; set; }
    }
}
