using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Intensity full scale of one crystal
    /// </summary>
    [PropsClass]
    public class AppQLIntensitySettingProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AppQLIntensitySettingProp()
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
            CrystalNameIntensity,
            [PropItem(typeof(double))]
            MinFS,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Crystal name
        /// </summary>
        public string CrystalNameIntensity
        {
            get { return (string)base[Item.CrystalNameIntensity]; }
            set { base[Item.CrystalNameIntensity] = value; }
        }

        /// <summary>
        /// Smallest full scale [counts]
        /// </summary>
        public double MinFS
        {
            get { return (double)base[Item.MinFS]; }
            set { base[Item.MinFS] = value; }
        }
        #endregion
    }
}
