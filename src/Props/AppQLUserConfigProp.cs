using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Data.QLProps;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// The user's QL display settings
    /// </summary>
    [PropsClass]
    public class AppQLUserConfigProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AppQLUserConfigProp()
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
            [PropItem(typeof(AppQLGraphDispSettingsProp))]
            QLGraphDisp,
            [PropItem(typeof(AppQLGraphDispSettingsProp))]
            GraphDispSettings,
            [PropItem(typeof(CommonSettingProp))]
            ViewlistDispSettings,
            [PropItem(typeof(AppQLMultiDisplayProp))]
            MultiDisplayProp,
            [PropItem(typeof(double))]
            LowestIntensityRatio,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Colours of the QL graph
        /// </summary>
        public AppQLGraphDispSettingsProp QLGraphDisp
        {
            get { return (AppQLGraphDispSettingsProp)base[Item.QLGraphDisp]; }
            set { base[Item.QLGraphDisp] = value; }
        }

        /// <summary>
        /// Colours of the view list graph
        /// </summary>
        public AppQLGraphDispSettingsProp GraphDispSettings
        {
            get { return (AppQLGraphDispSettingsProp)base[Item.GraphDispSettings]; }
            set { base[Item.GraphDispSettings] = value; }
        }

        /// <summary>
        /// Waveform and peak names of the view list
        /// </summary>
        public CommonSettingProp ViewlistDispSettings
        {
            get { return (CommonSettingProp)base[Item.ViewlistDispSettings]; }
            set { base[Item.ViewlistDispSettings] = value; }
        }

        /// <summary>
        /// Graph settings of the multi display
        /// </summary>
        public AppQLMultiDisplayProp MultiDisplayProp
        {
            get { return (AppQLMultiDisplayProp)base[Item.MultiDisplayProp]; }
            set { base[Item.MultiDisplayProp] = value; }
        }

        /// <summary>
        /// Lowest intensity ratio of the peak markers
        /// </summary>
        public double LowestIntensityRatio
        {
            get { return (double)base[Item.LowestIntensityRatio]; }
            set { base[Item.LowestIntensityRatio] = value; }
        }
        #endregion
    }
}
