using System.Drawing;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Outlines a rectangle (e.g. the plot area) with a 1 px line
    /// </summary>
    public class DrawBorder
    {
        #region Fields
        private PointF origin;
        private int areaWidth;
        private int areaHeight;
        private Color color = Color.Black;
        #endregion

        #region Setters
        /// <summary>
        /// Line colour
        /// </summary>
        public void SetColor(Color c)
        {
            color = c;
        }

        /// <summary>
        /// Top-left corner [px]
        /// </summary>
        public void SetOrigin(PointF p)
        {
            origin = p;
        }

        /// <summary>
        /// Width [px]
        /// </summary>
        public void SetWidth(int w)
        {
            areaWidth = w;
        }

        /// <summary>
        /// Height [px]
        /// </summary>
        public void SetHeight(int h)
        {
            areaHeight = h;
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Draws the outline (width and height of the canvas are not needed)
        /// </summary>
        public void Draw(Graphics g, int width, int height)
        {
            using (Pen pen = new Pen(color))
            {
                g.DrawRectangle(pen, origin.X, origin.Y, areaWidth, areaHeight);
            }
        }
        #endregion
    }
}
