using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Draws peak names (characteristic X-ray lines) above their peaks. A peak is given as (x, y) in the units of the
    /// plot ranges: x already includes the wavelength shift, y is the intensity as drawn (log10 for a log scale, the
    /// callers transform it). With movement support the offsets (same units) are added. The text is horizontal and
    /// centred on the peak, or vertical reading upwards; a label that would leave the top of the plot is moved down
    /// into it. Labels are clipped to the name area when one is set, else to the plot area; peaks outside the
    /// measurement condition range (when set) and empty names are left out.
    /// </summary>
    public class DrawPeakNames
    {
        #region Constants
        private const float Gap = 3f;
        #endregion

        #region Fields
        private PointF origin;
        private int areaWidth;
        private int areaHeight;
        private PointF nameOrigin;
        private float nameWidth;
        private float nameHeight;
        private string[] names;
        private float[] peakX;
        private float[] peakY;
        private float[] offsetX;
        private float[] offsetY;
        private Required movement = Required.NO;
        private Color color = Color.Black;
        private Direction direction = Direction.Horizontal;
        private DrawDirection drawDirection = DrawDirection.NORMAL;
        private string fontName = string.Empty;
        private float fontSize;
        private double xMin;
        private double xMax;
        private double xMinCond;
        private double xMaxCond;
        private double yMin;
        private double yMax;
        #endregion

        #region Setters
        /// <summary>
        /// Top-left corner of the plot area [px]
        /// </summary>
        public void SetOrigin(PointF origin)
        {
            this.origin = origin;
        }

        /// <summary>
        /// Size of the plot area [px]
        /// </summary>
        public void SetOriginWidthHeight(int width, int height)
        {
            areaWidth = width;
            areaHeight = height;
        }

        /// <summary>
        /// Top-left corner of the area the names are clipped to [px]
        /// </summary>
        public void SetOriginName(PointF origin)
        {
            nameOrigin = origin;
        }

        /// <summary>
        /// Size of the area the names are clipped to [px] (0: the plot area)
        /// </summary>
        public void SetOriginWidthHeightName(float width, float height)
        {
            nameWidth = width;
            nameHeight = height;
        }

        /// <summary>
        /// Peak names (null: nothing is drawn)
        /// </summary>
        public void SetPeaks(string[] peakNames)
        {
            names = peakNames;
        }

        /// <summary>
        /// Peak positions (x with shift, y as drawn)
        /// </summary>
        public void SetPeakPos(float[] x, float[] y)
        {
            peakX = x;
            peakY = y;
        }

        /// <summary>
        /// Whether the user offsets are applied
        /// </summary>
        public void SetPeakMovmentSupport(Required r)
        {
            movement = r;
        }

        /// <summary>
        /// User offsets of the labels in the units of the ranges (index i belongs to peak i)
        /// </summary>
        public void SetPeakOffsets(float[] x, float[] y)
        {
            offsetX = x;
            offsetY = y;
        }

        /// <summary>
        /// Text colour
        /// </summary>
        public void SetPKColor(Color c)
        {
            color = c;
        }

        /// <summary>
        /// Horizontal or vertical text
        /// </summary>
        public void SetDirection(Direction d)
        {
            direction = d;
        }

        /// <summary>
        /// Direction of the X axis (NORMAL: maximum at left)
        /// </summary>
        public void SetDrawDirection(DrawDirection d)
        {
            drawDirection = d;
        }

        /// <summary>
        /// Font (empty or unknown name: the generic sans-serif font; size 0 or less: 9 pt)
        /// </summary>
        public void SetFont(string fontName, float size)
        {
            this.fontName = fontName;
            fontSize = size;
        }

        /// <summary>
        /// Intensity scale. Nothing to do here: for LOG the callers pass the intensities, the Y range and the offsets
        /// already as log10 values (DataQL.GetIntensityArray, GraphQL/DataQL.SetPeaks), so positions stay linear in them.
        /// </summary>
        public void SetLogScale(IntensityScaleTypes scale)
        {
        }

        /// <summary>
        /// X minimum of the plot
        /// </summary>
        public void SetXMin(double v)
        {
            xMin = v;
        }

        /// <summary>
        /// X maximum of the plot
        /// </summary>
        public void SetXMax(double v)
        {
            xMax = v;
        }

        /// <summary>
        /// X minimum of the measurement condition (0 together with the maximum: not set)
        /// </summary>
        public void SetXMinCond(double v)
        {
            xMinCond = v;
        }

        /// <summary>
        /// X maximum of the measurement condition
        /// </summary>
        public void SetXMaxCond(double v)
        {
            xMaxCond = v;
        }

        /// <summary>
        /// Y minimum of the plot (bottom edge)
        /// </summary>
        public void SetYMin(double v)
        {
            yMin = v;
        }

        /// <summary>
        /// Y maximum of the plot (top edge)
        /// </summary>
        public void SetYMax(double v)
        {
            yMax = v;
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Draws the names (width and height of the canvas are not needed)
        /// </summary>
        public void Draw(Graphics g, int width, int height)
        {
            // The offsets are optional, but names and positions are both required.
            if (names == null || peakX == null || peakY == null)
            {
                return;
            }
            RectangleF area = new RectangleF(origin.X, origin.Y, areaWidth, areaHeight);
            // The caller's clip is saved here and restored at the end, so the clip below only
            // limits the labels.
            GraphicsState state = g.Save();
            // The name area is used only when both of its sizes are positive. A zero or negative
            // size falls back to the plot area.
            g.IntersectClip(nameWidth > 0f && nameHeight > 0f ? new RectangleF(nameOrigin, new SizeF(nameWidth, nameHeight)) : area);
            using (Font font = DrawUtility.CreateFont(fontName, fontSize))
            using (SolidBrush brush = new SolidBrush(color))
            {
                // With arrays of different lengths, only the common length is drawn and the extra
                // entries are ignored.
                int count = Math.Min(names.Length, Math.Min(peakX.Length, peakY.Length));
                for (int i = 0; i < count; i++)
                {
                    // The condition range filters only when its ends differ, so both 0 (or any
                    // equal pair) means no filter. Either order works. The filter looks at the
                    // peak position before the user offset, so moving a label never hides it.
                    if (string.IsNullOrEmpty(names[i])
                        || (xMinCond != xMaxCond && (peakX[i] < Math.Min(xMinCond, xMaxCond) || peakX[i] > Math.Max(xMinCond, xMaxCond))))
                    {
                        continue;
                    }
                    double x = peakX[i];
                    double y = peakY[i];
                    // An offset array shorter than the peak arrays leaves the later peaks where
                    // they are.
                    if (movement == Required.YES && offsetX != null && offsetY != null && i < offsetX.Length && i < offsetY.Length)
                    {
                        x += offsetX[i];
                        y += offsetY[i];
                    }
                    float px = DrawUtility.MapX(x, xMin, xMax, drawDirection, area.Left, area.Right);
                    // The bottom edge maps to yMin and the top edge to yMax.
                    float py = DrawUtility.MapY(y, yMin, yMax, area.Bottom, area.Top);
                    // A peak whose position comes out as NaN is skipped.
                    if (float.IsNaN(px) || float.IsNaN(py))
                    {
                        continue;
                    }
                    SizeF size = g.MeasureString(names[i], font);
                    if (direction == Direction.Vertical)
                    {
                        // Each vertical label gets its own saved state, so its translation and
                        // rotation do not carry over to the next label.
                        GraphicsState textState = g.Save();
                        // After the -90° rotation the text runs upwards from this point, so its
                        // length extends above it. The label starts 3 px above the peak but is
                        // pushed down until its upper end fits: with py 20, top 10 and a 50 px
                        // text, it starts at 60.
                        g.TranslateTransform(px, Math.Max(py - Gap, area.Top + size.Width));
                        g.RotateTransform(-90f);
                        // Shifting by half the text height centres the rotated text on the peak's
                        // X.
                        g.DrawString(names[i], font, brush, 0f, -size.Height / 2f);
                        g.Restore(textState);
                    }
                    else
                    {
                        // The bottom of the label sits 3 px above the peak, but its top never
                        // rises above the plot: with py 30 and a 14 px height it goes at 13, or at
                        // area.Top if that is lower.
                        g.DrawString(names[i], font, brush, px - size.Width / 2f, Math.Max(py - Gap - size.Height, area.Top));
                    }
                }
            }
            // This restores the clip saved before the loop.
            g.Restore(state);
        }
        #endregion
    }
}
