using System;
using System.Collections.Generic;
using System.Drawing;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// X axis: a line from the left point to the right point (both moved down by the offset), tick marks pointing
    /// down at nice steps, the tick values under them and optional vertical grid lines across the plot area.
    /// The two values are the range of the axis in either order; the direction puts the larger one at the left
    /// point (NORMAL, wavelength decreasing to the right) or the smaller one (Left2Right, energy).
    /// </summary>
    public class DrawHorizontalScale
    {
        #region Fields
        private PointF origin;
        private int areaWidth;
        private int areaHeight;
        private PointF leftPoint;
        private PointF rightPoint;
        private double leftValue;
        private double rightValue;
        private DrawDirection direction = DrawDirection.NORMAL;
        private int offset;
        private Color color = Color.Black;
        private Color scaleColor = Color.Empty;
        private Color gridColor = Color.LightGray;
        private Required gridLines = Required.NO;
        private Required valueDisplay = Required.YES;
        private string fontName = string.Empty;
        private float fontSize;
        #endregion

        #region Properties
        /// <summary>
        /// Direction of the axis (read by DrawGraph so that its data follow the scale)
        /// </summary>
        internal DrawDirection Direction
        {
            get { return direction; }
        }
        #endregion

        #region Setters
        /// <summary>
        /// Plot area; grid lines are drawn inside it, from its top to its bottom
        /// </summary>
        public void SetOriginWidthHeight(PointF origin, int width, int height)
        {
            this.origin = origin;
            areaWidth = width;
            areaHeight = height;
        }

        /// <summary>
        /// Left end of the axis [px]
        /// </summary>
        public void SetLeftPoint(PointF p)
        {
            leftPoint = p;
        }

        /// <summary>
        /// Right end of the axis [px]
        /// </summary>
        public void SetRightPoint(PointF p)
        {
            rightPoint = p;
        }

        /// <summary>
        /// One end of the value range (the callers pass the minimum)
        /// </summary>
        public void SetLeftValue(double v)
        {
            leftValue = v;
        }

        /// <summary>
        /// Other end of the value range (the callers pass the maximum)
        /// </summary>
        public void SetRightValue(double v)
        {
            rightValue = v;
        }

        /// <summary>
        /// NORMAL: maximum at the left point; Left2Right: minimum at the left point
        /// </summary>
        public void SetDirection(DrawDirection d)
        {
            direction = d;
        }

        /// <summary>
        /// Moves the axis down by offset pixels (stacked axes)
        /// </summary>
        public void SetOffset(int offset)
        {
            this.offset = offset;
        }

        /// <summary>
        /// Colour of the axis line (and of ticks and values unless SetScaleColor is used)
        /// </summary>
        public void SetColor(Color c)
        {
            color = c;
        }

        /// <summary>
        /// Colour of the tick marks and tick values
        /// </summary>
        public void SetScaleColor(Color c)
        {
            scaleColor = c;
        }

        /// <summary>
        /// Colour of the grid lines
        /// </summary>
        public void SetGridColor(Color c)
        {
            gridColor = c;
        }

        /// <summary>
        /// Draw vertical grid lines at the ticks
        /// </summary>
        public void SetGridLines(Required r)
        {
            gridLines = r;
        }

        /// <summary>
        /// Print the tick values
        /// </summary>
        public void SetXValueDisplay(Required r)
        {
            valueDisplay = r;
        }

        /// <summary>
        /// Font of the tick values (empty or unknown: the generic sans-serif font)
        /// </summary>
        public void SetFontName(string name)
        {
            fontName = name;
        }

        /// <summary>
        /// Font size [pt] of the tick values (0 or less: 9 pt)
        /// </summary>
        public void SetFontSize(int size)
        {
            fontSize = size;
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Draws grid lines, axis, ticks and values (width and height of the canvas are not needed)
        /// </summary>
        public void Draw(Graphics g, int width, int height)
        {
            // The order of the two values does not matter: the axis always runs from the smaller
            // to the larger one, and the direction alone decides which end sits at the left point.
            double low = Math.Min(leftValue, rightValue);
            double high = Math.Max(leftValue, rightValue);
            float left = leftPoint.X;
            float right = rightPoint.X;
            // Ticks and values all use the left point's height. The axis line ends at the right
            // point's height, so with different Y values the line slopes while the ticks stay
            // level.
            float y = leftPoint.Y + offset;

            using (Font font = DrawUtility.CreateFont(fontName, fontSize))
            using (Pen axisPen = new Pen(color))
            using (Pen tickPen = new Pen(scaleColor.IsEmpty ? color : scaleColor))
            using (Pen gridPen = new Pen(gridColor))
            using (SolidBrush brush = new SolidBrush(tickPen.Color))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center })
            {
                // as many steps as the widest value lets fit, at most 10
                double roughStep = DrawUtility.NiceStep(high - low, 10);
                // The width of a formatted value depends on the step (its decimals), so a first
                // step is needed before the labels can be measured. The wider end value plus one
                // font height of spacing is the room one label needs.
                float labelWidth = Math.Max(g.MeasureString(DrawUtility.Format(low, roughStep), font).Width,
                    g.MeasureString(DrawUtility.Format(high, roughStep), font).Width) + font.Height;
                // A second step from the measured width: for a 400 px axis and 60 px labels,
                // (int)(400 / 60) = 6, so 6 steps rather than 10.
                double step = DrawUtility.NiceStep(high - low, Math.Min(10, (int)(Math.Abs(right - left) / labelWidth)));
                List<double> ticks = DrawUtility.Ticks(low, high, step);

                foreach (double tick in ticks)
                {
                    float x = DrawUtility.MapX(tick, low, high, direction, left, right);
                    // Grid lines are only drawn inside the plot area. The half-pixel margin keeps
                    // the lines at ticks that land exactly on an edge despite float rounding.
                    if (gridLines == Required.YES && x >= origin.X - 0.5f && x <= origin.X + areaWidth + 0.5f)
                    {
                        g.DrawLine(gridPen, x, origin.Y, x, origin.Y + areaHeight);
                    }
                    // Ticks point down from the axis, and their values hang below them.
                    g.DrawLine(tickPen, x, y, x, y + DrawUtility.TickLength);
                    if (valueDisplay == Required.YES)
                    {
                        // The value is centred on the tick (centre alignment) and starts 1 px
                        // below the end of the tick.
                        g.DrawString(DrawUtility.Format(tick, step), font, brush, x, y + DrawUtility.TickLength + 1f, format);
                    }
                }
                // The axis line is drawn last so that it lies over the grid lines and ticks.
                g.DrawLine(axisPen, left, y, right, rightPoint.Y + offset);
            }
        }
        #endregion
    }
}
