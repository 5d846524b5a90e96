/*
 * Holds the settings for one crystal: its name, the background pick-up interval and pass count,
 * and the peak detection sensitivity. Each value is stored in the PropsBase indexer under its Item
 * key. Every property reads and writes that key directly, so the type in each PropItem attribute
 * and the cast in its getter must stay in step.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Waveform processing and peak detection of one crystal
    /// </summary>
    [PropsClass]
    public class AppQLWaveformProcessingProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AppQLWaveformProcessingProp()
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
            [PropItem(typeof(string))]
            CrystalNameWaveform,
            [PropItem(typeof(int))]
            PickUpInterval,
            [PropItem(typeof(int))]
            NumberofTimes,
            [PropItem(typeof(double))]
            PeakDetectionSensitivity,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Crystal name
        /// </summary>
        public string CrystalNameWaveform
        {
            get { return (string)base[Item.CrystalNameWaveform]; }
            set { base[Item.CrystalNameWaveform] = value; }
        }

        /// <summary>
        /// Background pick-up interval [points]
        /// </summary>
        public int PickUpInterval
        {
            // Unboxing to int throws if the stored object is null or a boxed type other than int,
            // such as long, so store the value through this property or as an int.
            get { return (int)base[Item.PickUpInterval]; }
            set { base[Item.PickUpInterval] = value; }
        }

        /// <summary>
        /// Background passes
        /// </summary>
        public int NumberofTimes
        {
            get { return (int)base[Item.NumberofTimes]; }
            set { base[Item.NumberofTimes] = value; }
        }

        /// <summary>
        /// Peak detection sensitivity [%]
        /// </summary>
        public double PeakDetectionSensitivity
        {
            // The double cast needs a boxed double, so a stored int would not convert here.
            get { return (double)base[Item.PeakDetectionSensitivity]; }
            set { base[Item.PeakDetectionSensitivity] = value; }
        }
        #endregion
    }
}
