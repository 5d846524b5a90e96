/*
 * Groups the environment settings as two nested settings objects, the application settings and the
 * installed options, each kept by PropsBase under its Item enum member and reached through a typed
 * property that casts the indexer's value; SystemConfigProp holds this object as its SysEnv item.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// Environment settings
    /// </summary>
    [PropsClass]
    public class SysEnvProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SysEnvProp()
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
            [PropItem(typeof(SysEnvApplicationProp))]
            Application,
            /// <summary>
            /// Typed as SysEnvOptionProp, so Option returns the object that carries QLQNMulti.
            /// </summary>
            [PropItem(typeof(SysEnvOptionProp))]
            Option,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Application settings
        /// </summary>
        public SysEnvApplicationProp Application
        {
            // The cast relies on the PropItem type declared for Application above.
            get { return (SysEnvApplicationProp)base[Item.Application]; }
            set { base[Item.Application] = value; }
        }

        /// <summary>
        /// Options
        /// </summary>
        public SysEnvOptionProp Option
        {
            get { return (SysEnvOptionProp)base[Item.Option]; }
            set { base[Item.Option] = value; }
        }
        #endregion
    }
}
