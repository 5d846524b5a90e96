using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// A stage position of a measurement condition (its coordinates are the stage controller's)
    /// </summary>
    [PropsClass]
    public class CondPositionProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CondPositionProp()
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
        }
        #endregion
    }
}
