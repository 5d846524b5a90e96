using System;
using System.Collections.Generic;
using System.Drawing;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Y axis: a line from the bottom point to the top point, tick marks at nice steps with their values and optional
    /// horizontal grid lines across the plot area. Values and ticks are outside (left of the axis) or, with the inner
    /// display, inside the plot. The first (lowest), middle and last (highest) values can be switched off one by one;
    /// the min/max mode prints only the two range ends. With the LOG scale type the range values are log10 of the
    /// intensities (as the callers pass them): ticks sit on whole decades and print 10^v.
    /// </summary>
    public class DrawVerticalScale
    {
        #region Fields
        private PointF origin;
        private int areaWidth;
        private PointF bottomPoint;
        private PointF topPoint;
        private double bottomValue;
        private double topValue;
        private Color color = Color.Black;
        private Color gridColor = Color.LightGray;
        private Required gridLines = Required.NO;
        private Required innerDisplay = Required.NO;
        private MinMaxScaleOnly minMaxScale = MinMaxScaleOnly.No;
        private IntensityScaleTypes scaleType = IntensityScaleTypes.Linear;
        private Required firstValue = Required.YES;
        private Required middleValue = Required.YES;
        private Required lastValue = Required.YES;
        private string fontName = string.Empty;
        private float fontSize;
        #endregion

        #region Setters
        /// <summary>
        /// Plot area; grid lines run from its left to its right edge (the height is not needed)
        /// </summary>
        public void SetOriginWidthHeight(PointF origin, int width, int height)
        {
            this.origin = origin;
            areaWidth = width;
        }

        /// <summary>
        /// Lower end of the axis [px]
        /// </summary>
        public void SetBottomPoint(PointF p)
        {
            bottomPoint = p;
        }

        /// <summary>
        /// Upper end of the axis [px]
        /// </summary>
        public void SetTopPoint(PointF p)
        {
            topPoint = p;
        }

        /// <summary>
        /// Value at the lower end (log10 for the LOG scale type)
        /// </summary>
        public void SetBottomValue(double v)
        {
            bottomValue = v;
        }

        /// <summary>
        /// Value at the upper end (log10 for the LOG scale type)
        /// </summary>
        public void SetTopValue(double v)
        {
            topValue = v;
        }

        /// <summary>
        /// Colour of the axis, ticks and values
        /// </summary>
        public void SetColor(Color c)
        {
            color = c;
        }

        /// <summary>
        /// Colour of the grid lines
        /// </summary>
        public void SetGridColor(Color c)
        {
            gridColor = c;
        }

        /// <summary>
        /// Draw horizontal grid lines at the ticks
        /// </summary>
        public void SetGridLines(Required r)
        {
            gridLines = r;
        }

        /// <summary>
        /// Ticks and values inside the plot (right of the axis) instead of outside
        /// </summary>
        public void SetInnerDisplay(Required r)
        {
            innerDisplay = r;
        }

        /// <summary>
        /// Yes: ticks and values only at the two ends (whatever the first/middle/last flags say)
        /// </summary>
        public void SetMinMaxScale(MinMaxScaleOnly m)
        {
            minMaxScale = m;
        }

        /// <summary>
        /// Linear or LOG (values are log10, ticks print 10^v)
        /// </summary>
        public void SetScaleType(IntensityScaleTypes t)
        {
            scaleType = t;
        }

        /// <summary>
        /// Print the lowest tick value
        /// </summary>
        public void SetYFirstValue(Required r)
        {
            firstValue = r;
        }

        /// <summary>
        /// Print the tick values between the lowest and the highest
        /// </summary>
        public void SetYMiddleValue(Required r)
        {
            middleValue = r;
        }

        /// <summary>
        /// Print the highest tick value
        /// </summary>
        public void SetYLastValue(Required r)
        {
            lastValue = r;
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
            double low = Math.Min(bottomValue, topValue);
            double high = Math.Max(bottomValue, topValue);
            bool log = scaleType == IntensityScaleTypes.LOG;
            bool inner = innerDisplay == Required.YES;
            float x = bottomPoint.X;

            using (Font font = DrawUtility.CreateFont(fontName, fontSize))
            using (Pen pen = new Pen(color))
            using (Pen gridPen = new Pen(gridColor))
            using (SolidBrush brush = new SolidBrush(color))
            using (StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center })
            {
                // Inner values start right of the ticks and read to the right. Outer values end
                // left of the ticks.
                format.Alignment = inner ? StringAlignment.Near : StringAlignment.Far;
                // One division per 1.5 font heights, at most 10: a 300 px axis with a 15 px font
                // gives (int)(300 / 22.5) = 13, capped to 10.
                int divisions = Math.Min(10, (int)(Math.Abs(bottomPoint.Y - topPoint.Y) / (font.Height * 1.5f)));
                double step = DrawUtility.NiceStep(high - low, divisions);
                // For a log range of at least one decade, the step is rounded up to a whole number
                // (at least 1), so it spans whole decades. Narrower ranges keep a fractional step.
                if (log && high - low >= 1.0)
                {
                    step = Math.Max(1.0, Math.Ceiling(step));
                }
                List<double> ticks = DrawUtility.Ticks(low, high, step);

                // Grid lines use the full tick list from before the min/max replacement, so they
                // stay at the nice steps even when only the two ends are labelled.
                if (gridLines == Required.YES)
                {
                    foreach (double tick in ticks)
                    {
                        float y = DrawUtility.MapY(tick, low, high, bottomPoint.Y, topPoint.Y);
                        g.DrawLine(gridPen, origin.X, y, origin.X + areaWidth, y);
                    }
                }

                bool minMax = minMaxScale == MinMaxScaleOnly.Yes;
                // Min/max mode applies only to a non-empty range. With high equal to low, the
                // normal ticks are kept.
                if (minMax && high > low)
                {
                    ticks = new List<double> { low, high };
                }
                // Inner ticks start at the axis and point right. Outer ticks end at the axis.
                float tick0 = inner ? x : x - DrawUtility.TickLength;
                float textX = inner ? x + DrawUtility.TickLength + 2f : x - DrawUtility.TickLength - 2f;
                for (int i = 0; i < ticks.Count; i++)
                {
                    float y = DrawUtility.MapY(ticks[i], low, high, bottomPoint.Y, topPoint.Y);
                    g.DrawLine(pen, tick0, y, tick0 + DrawUtility.TickLength, y);
                    // The first and last flags go by position in the list. A single tick counts as
                    // first, so the last flag is not consulted for it. In min/max mode both ends
                    // are always printed.
                    Required show = minMax ? Required.YES : i == 0 ? firstValue : i == ticks.Count - 1 ? lastValue : middleValue;
                    if (show == Required.YES)
                    {
                        // Log ticks print 10^v, with the value's own decade passed as the step:
                        // for -1.5 that is 0.0316… with step 0.01, and for 2 it is 100 with step
                        // 100.
                        string value = log
                            ? DrawUtility.Format(Math.Pow(10.0, ticks[i]), Math.Pow(10.0, Math.Floor(ticks[i])))
                            : DrawUtility.Format(ticks[i], step);
                        g.DrawString(value, font, brush, textX, y, format);
                    }
                }
                // The axis line is drawn last so that it lies over the grid lines.
                g.DrawLine(pen, x, bottomPoint.Y, topPoint.X, topPoint.Y);
            }
        }
        #endregion
    }
}
