using Calvetix.XB.Epma.Base;
using System.Drawing;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Colours and grid of a QL graph
    /// </summary>
    [PropsClass]
    public class AppQLGraphDispSettingsProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AppQLGraphDispSettingsProp()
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
            [PropItem(typeof(Color))]
            GraphInBkgColor,
            [PropItem(typeof(Color))]
            GraphOutBkgColor,
            [PropItem(typeof(Color))]
            AxisColor,
            [PropItem(typeof(Color))]
            GridColor,
            [PropItem(typeof(bool))]
            XAxis,
            [PropItem(typeof(bool))]
            YAxis,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Plot background colour
        /// </summary>
        public Color GraphInBkgColor
        {
            get { return (Color)base[Item.GraphInBkgColor]; }
            set { base[Item.GraphInBkgColor] = value; }
        }

        /// <summary>
        /// Background colour around the plot
        /// </summary>
        public Color GraphOutBkgColor
        {
            get { return (Color)base[Item.GraphOutBkgColor]; }
            set { base[Item.GraphOutBkgColor] = value; }
        }

        /// <summary>
        /// Axis colour
        /// </summary>
        public Color AxisColor
        {
            get { return (Color)base[Item.AxisColor]; }
            set { base[Item.AxisColor] = value; }
        }

        /// <summary>
        /// Grid colour
        /// </summary>
        public Color GridColor
        {
            get { return (Color)base[Item.GridColor]; }
            set { base[Item.GridColor] = value; }
        }

        /// <summary>
        /// Draw the X grid lines
        /// </summary>
        public bool XAxis
        {
            get { return (bool)base[Item.XAxis]; }
            set { base[Item.XAxis] = value; }
        }

        /// <summary>
        /// Draw the Y grid lines
        /// </summary>
        public bool YAxis
        {
            get { return (bool)base[Item.YAxis]; }
            set { base[Item.YAxis] = value; }
        }
        #endregion
    }
}
