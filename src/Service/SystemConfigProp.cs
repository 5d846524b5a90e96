/*
 * Forms the root of the system settings: the environment and global settings as nested settings
 * objects and the crystals as a list of CrystalProp, each kept by PropsBase under its Item enum
 * member. An option is reached along the nesting, such as SysEnv.Option.QLQNMulti.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// The system settings held by ConfigService
    /// </summary>
    [PropsClass]
    public class SystemConfigProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SystemConfigProp()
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
            [PropItem(typeof(SysEnvProp))]
            SysEnv,
            [PropItem(typeof(SysGlobalProp))]
            SysGlobal,
            /// <summary>
            /// PropList instead of PropItem marks a list item, which the Crystals property returns
            /// as PropsList&lt;CrystalProp&gt;.
            /// </summary>
            [PropList(typeof(CrystalProp))]
            Crystals,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Environment
        /// </summary>
        public SysEnvProp SysEnv
        {
            get { return (SysEnvProp)base[Item.SysEnv]; }
            set { base[Item.SysEnv] = value; }
        }

        /// <summary>
        /// Global settings
        /// </summary>
        public SysGlobalProp SysGlobal
        {
            get { return (SysGlobalProp)base[Item.SysGlobal]; }
            set { base[Item.SysGlobal] = value; }
        }

        /// <summary>
        /// Crystals of the spectrometer channels
        /// </summary>
        public PropsList<CrystalProp> Crystals
        {
            // There is no setter, so callers add or change crystals on the list this getter
            // returns.
            get { return (PropsList<CrystalProp>)base[Item.Crystals]; }
        }
        #endregion
    }
}
