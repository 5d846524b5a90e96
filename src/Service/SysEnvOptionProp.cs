/*
 * Holds the installed options as one boolean item, QLQNMulti, kept by PropsBase under its Item
 * enum member; the constructor passes that enum to the base, and the property reads and writes the
 * value through the base indexer.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// Installed options
    /// </summary>
    [PropsClass]
    public class SysEnvOptionProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SysEnvOptionProp()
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
            [PropItem(typeof(bool))]
            QLQNMulti,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Two-channel simultaneous QL/QN measurement
        /// </summary>
        public bool QLQNMulti
        {
            // The cast must match the bool type declared by PropItem on the enum member.
            get { return (bool)base[Item.QLQNMulti]; }
            set { base[Item.QLQNMulti] = value; }
        }
        #endregion
    }
}
