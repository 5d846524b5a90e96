/*
 * Wraps one CrystalParameterProp as the single Parameter item of a PropsBase store; ConfigService
 * files these constants by channel and crystal position in ChannelCrystals.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// Constants of a crystal
    /// </summary>
    [PropsClass]
    public class CrystalConstProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CrystalConstProp()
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
            [PropItem(typeof(CrystalParameterProp))]
            Parameter,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Parameters
        /// </summary>
        public CrystalParameterProp Parameter
        {
            // The standard intensities are reached through Parameter.StdIntensities, the list type
            // that ConfigService.GetStandardIntensity interpolates over.
            get { return (CrystalParameterProp)base[Item.Parameter]; }
            set { base[Item.Parameter] = value; }
        }
        #endregion
    }
}
