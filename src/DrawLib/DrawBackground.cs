using System.Drawing;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Fills a rectangle (e.g. the plot area) with one colour
    /// </summary>
    public class DrawBackground
    {
        #region Fields
        private PointF origin;
        private int areaWidth;
        private int areaHeight;
        private Color color = Color.White;
        #endregion

        #region Setters
        /// <summary>
        /// Fill colour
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
        /// Fills the rectangle (width and height of the canvas are not needed)
        /// </summary>
        public void Draw(Graphics g, int width, int height)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, origin.X, origin.Y, areaWidth, areaHeight);
            }
        }
        #endregion
    }
}
