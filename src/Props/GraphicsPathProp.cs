using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Clip polygon of a graph, stored as "x,y x,y ..."
    /// </summary>
    [PropsClass]
    public class GraphicsPathProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public GraphicsPathProp()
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
            Points,
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the points of the polygon
        /// </summary>
        public void SetPoint(PointF[] points)
        {
            base[Item.Points] = string.Join(" ", points.Select(p =>
                p.X.ToString("R", CultureInfo.InvariantCulture) + "," + p.Y.ToString("R", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The points of the polygon (empty when not set)
        /// </summary>
        public PointF[] GetPoint()
        {
            return ((string)base[Item.Points]).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(','))
                .Select(p => new PointF(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture)))
                .ToArray();
        }
        #endregion
    }
}
