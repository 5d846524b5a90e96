using System.Drawing;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Outlines a rectangle (e.g. the plot area) with a 1 px line
    /// </summary>
    public class DrawBorder : DrawArea
    {
        /// <summary>
        /// Constructor (black until a colour is set)
        /// </summary>
        public DrawBorder()
            : base(Color.Black)
        {
        }

        /// <summary>
        /// Draws the outline
        /// </summary>
        public override void Draw(Graphics g, int width, int height)
        {
            using (Pen pen = new Pen(color))
            {
                g.DrawRectangle(pen, origin.X, origin.Y, areaWidth, areaHeight);
            }
        }
    }
}
