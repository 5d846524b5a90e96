using System.Drawing;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Base of the parts that draw in a rectangle of the canvas: its top-left corner, size and colour
    /// </summary>
    public abstract class DrawArea
    {
        #region Fields
        /// <summary>Top-left corner [px]</summary>
        protected PointF origin;
        /// <summary>Width [px]</summary>
        protected int areaWidth;
        /// <summary>Height [px]</summary>
        protected int areaHeight;
        /// <summary>Colour</summary>
        protected Color color;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="color">colour until one is set</param>
        protected DrawArea(Color color)
        {
            this.color = color;
        }
        #endregion

        #region Setters
        /// <summary>
        /// Colour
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

        /// <summary>
        /// Draws into the rectangle (width and height of the canvas are not needed)
        /// </summary>
        public abstract void Draw(Graphics g, int width, int height);
    }
}
