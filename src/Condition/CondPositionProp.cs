using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// A stage position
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
            [PropItem(typeof(double))]
            X,
            [PropItem(typeof(double))]
            Y,
            [PropItem(typeof(double))]
            Z,
        }
        #endregion

        #region Properties
        /// <summary>
        /// X [mm]
        /// </summary>
        public double X
        {
            get { return (double)base[Item.X]; }
            set { base[Item.X] = value; }
        }

        /// <summary>
        /// Y [mm]
        /// </summary>
        public double Y
        {
            get { return (double)base[Item.Y]; }
            set { base[Item.Y] = value; }
        }

        /// <summary>
        /// Z [mm]
        /// </summary>
        public double Z
        {
            get { return (double)base[Item.Z]; }
            set { base[Item.Z] = value; }
        }
        #endregion
    }
}
