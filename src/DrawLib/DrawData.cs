using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Draws one spectrum as a polyline in a plot area: x = x value + shift wavelength, y = y value, both in display
    /// units (intensities already log10'd by the caller for a log scale). The line is clipped to the plot area and, when
    /// a measurement condition range is set (xMaxCond differs from xMinCond), to the pixels of that range as well.
    /// Points that are not finite break the line.
    /// </summary>
    public class DrawData : DrawArea
    {
        #region Fields
        private double[] xValues;
        private double[] yValues;
        private double xMin;
        private double xMax;
        private double xMinCond;
        private double xMaxCond;
        private double yMin;
        private double yMax;
        private double shift;
        private LineStyle lineStyle = LineStyle.Solid;
        private float lineWidth = 1f;
        private DrawDirection direction = DrawDirection.NORMAL;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor (black until a colour is set)
        /// </summary>
        public DrawData()
            : base(Color.Black)
        {
        }
        #endregion

        #region Setters
        /// <summary>
        /// Line style (same order as DashStyle)
        /// </summary>
        public void SetLineStyle(LineStyle s)
        {
            lineStyle = s;
        }

        /// <summary>
        /// Line width [px]; 0 or less draws 1 px
        /// </summary>
        public void SetLineWidth(float w)
        {
            lineWidth = w > 0f ? w : 1f;
        }

        /// <summary>
        /// Direction of the X axis (NORMAL: maximum at left; Left2Right: minimum at left)
        /// </summary>
        public void SetDirection(DrawDirection d)
        {
            direction = d;
        }

        /// <summary>
        /// X values (display unit)
        /// </summary>
        public void SetXValues(double[] x)
        {
            xValues = x;
        }

        /// <summary>
        /// X values with the X range of the plot
        /// </summary>
        public void SetXValuesXminXmax(double[] x, double xMin, double xMax)
        {
            xValues = x;
            this.xMin = xMin;
            this.xMax = xMax;
        }

        /// <summary>
        /// X minimum of the plot
        /// </summary>
        public void SetxMin(double v)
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
        /// X minimum of the measurement condition (display unit; 0 together with xMaxCond = not set)
        /// </summary>
        public void SetxMinCond(double v)
        {
            xMinCond = v;
        }

        /// <summary>
        /// X maximum of the measurement condition (display unit)
        /// </summary>
        public void SetxMaxCond(double v)
        {
            xMaxCond = v;
        }

        /// <summary>
        /// Wavelength shift added to every x value (display unit)
        /// </summary>
        public void SetShiftWavelength(double v)
        {
            shift = v;
        }

        /// <summary>
        /// Y values
        /// </summary>
        public void SetYData(double[] y)
        {
            yValues = y;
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
        /// Draws the polyline (width and height of the canvas are not needed)
        /// </summary>
        public override void Draw(Graphics g, int width, int height)
        {
            if (xValues == null || yValues == null)
            {
                return;
            }
            float left = origin.X;
            float right = origin.X + areaWidth;
            RectangleF clip = new RectangleF(origin.X, origin.Y, areaWidth, areaHeight);
            if (xMinCond != xMaxCond)
            {
                float a = DrawUtility.MapX(xMinCond, xMin, xMax, direction, left, right);
                float b = DrawUtility.MapX(xMaxCond, xMin, xMax, direction, left, right);
                clip.Intersect(RectangleF.FromLTRB(Math.Min(a, b), origin.Y, Math.Max(a, b), origin.Y + areaHeight));
            }

            GraphicsState state = g.Save();
            g.IntersectClip(clip);
            using (Pen pen = new Pen(color, lineWidth))
            {
                pen.DashStyle = (DashStyle)lineStyle;
                List<PointF> run = new List<PointF>();
                int count = Math.Min(xValues.Length, yValues.Length);
                for (int i = 0; i <= count; i++)
                {
                    PointF p = i < count
                        ? new PointF(DrawUtility.MapX(xValues[i] + shift, xMin, xMax, direction, left, right),
                            DrawUtility.MapY(yValues[i], yMin, yMax, origin.Y + areaHeight, origin.Y))
                        : new PointF(float.NaN, float.NaN);
                    if (!float.IsNaN(p.X) && !float.IsNaN(p.Y))
                    {
                        run.Add(p);
                        continue;
                    }
                    if (run.Count > 1)
                    {
                        g.DrawLines(pen, run.ToArray());
                    }
                    run.Clear();
                }
            }
            g.Restore(state);
        }
        #endregion
    }
}
