using System.Drawing;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Fills a rectangle (e.g. the plot area) with one colour
    /// </summary>
    public class DrawBackground : DrawArea
    {
        /// <summary>
        /// Constructor (white until a colour is set)
        /// </summary>
        public DrawBackground()
            : base(Color.White)
        {
        }

        /// <summary>
        /// Fills the rectangle
        /// </summary>
        public override void Draw(Graphics g, int width, int height)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, origin.X, origin.Y, areaWidth, areaHeight);
            }
        }
    }
}
