using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// QL application settings
    /// </summary>
    [PropsClass]
    public class AppQLConfigProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AppQLConfigProp()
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
            [PropItem(typeof(AppQLColorSettingsProp))]
            ApplicationColorSettings,
            [PropItem(typeof(AppQLDispSettingsProp))]
            ApplicationDispSettings,
            [PropItem(typeof(bool))]
            Overlap2D,
            [PropItem(typeof(int))]
            PresetClassLevel,
            [PropItem(typeof(bool))]
            SmoothingPointAutoCalculation,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Marker colours
        /// </summary>
        public AppQLColorSettingsProp ApplicationColorSettings
        {
            get { return (AppQLColorSettingsProp)base[Item.ApplicationColorSettings]; }
            set { base[Item.ApplicationColorSettings] = value; }
        }

        /// <summary>
        /// Display and processing settings
        /// </summary>
        public AppQLDispSettingsProp ApplicationDispSettings
        {
            get { return (AppQLDispSettingsProp)base[Item.ApplicationDispSettings]; }
            set { base[Item.ApplicationDispSettings] = value; }
        }

        /// <summary>
        /// Overlay display in 2D
        /// </summary>
        public bool Overlap2D
        {
            get { return (bool)base[Item.Overlap2D]; }
            set { base[Item.Overlap2D] = value; }
        }

        /// <summary>
        /// Identification class preset for the multi display
        /// </summary>
        public int PresetClassLevel
        {
            get { return (int)base[Item.PresetClassLevel]; }
            set { base[Item.PresetClassLevel] = value; }
        }

        /// <summary>
        /// Calculate the smoothing points automatically at the end of a measurement
        /// </summary>
        public bool SmoothingPointAutoCalculation
        {
            get { return (bool)base[Item.SmoothingPointAutoCalculation]; }
            set { base[Item.SmoothingPointAutoCalculation] = value; }
        }
        #endregion
    }
}
