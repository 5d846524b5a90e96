using System;
using System.Collections.Generic;
using System.Drawing;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Self-contained QL graph (spectrum calculation view): a DrawGraph with setters for its colours, grid lines and
    /// value flags, plus a label block (DrawLabel, inside the plot) and peak names (DrawPeakNames) drawn on top,
    /// both in the graph's font.
    /// </summary>
    public class DrawGraphQL : DrawGraph
    {
        #region Fields
        private readonly DrawLabel label = new DrawLabel();
        private readonly DrawPeakNames peakNames = new DrawPeakNames();
        #endregion

        #region Setters
        /// <summary>
        /// Plot background colour
        /// </summary>
        public void SetBackgrounColor(Color c)
        {
            backColor = c;
        }

        /// <summary>
        /// Plot border colour
        /// </summary>
        public void SetBorderColor(Color c)
        {
            borderColor = c;
        }

        /// <summary>
        /// Colour of the axes, ticks and values
        /// </summary>
        public void SetAxisColor(Color c)
        {
            axisColor = c;
        }

        /// <summary>
        /// Colour of the vertical grid lines
        /// </summary>
        public void SetXGridColor(Color c)
        {
            xGridColor = c;
        }

        /// <summary>
        /// Colour of the horizontal grid lines
        /// </summary>
        public void SetYGridColor(Color c)
        {
            yGridColor = c;
        }

        /// <summary>
        /// Vertical grid lines at the X ticks
        /// </summary>
        public void SetXGridLines(Required r)
        {
            xGridLines = r;
        }

        /// <summary>
        /// Horizontal grid lines at the Y ticks
        /// </summary>
        public void SetYGridLines(Required r)
        {
            yGridLines = r;
        }

        /// <summary>
        /// Print the X values
        /// </summary>
        public void SetXValueDisplay(Required r)
        {
            xValueDisplay = r;
        }

        /// <summary>
        /// Print the lowest Y tick value
        /// </summary>
        public void SetYStartValue(Required r)
        {
            yFirstValue = r;
        }

        /// <summary>
        /// Print the highest Y tick value
        /// </summary>
        public void SetYLastValue(Required r)
        {
            yLastValue = r;
        }

        /// <summary>
        /// Label block inside the plot (see DrawLabel)
        /// </summary>
        public void SetLabel(List<string> labels, List<Color> colors, Alignment align, Direction direction)
        {
            label.SetLabel(labels, colors, align, direction);
        }

        /// <summary>
        /// Peak names at (wavelength, intensity) in the units of the ranges; null names: none
        /// </summary>
        public void SetPeaks(string[] peakNames, double[] peakWL, double[] peakInt, Direction direction, Color color)
        {
            this.peakNames.SetPeaks(peakNames);
            this.peakNames.SetPeakPos(peakWL == null ? null : Array.ConvertAll(peakWL, v => (float)v),
                peakInt == null ? null : Array.ConvertAll(peakInt, v => (float)v));
            this.peakNames.SetDirection(direction);
            this.peakNames.SetPKColor(color);
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Draws the graph, then the peak names and the label block
        /// </summary>
        public override void Draw(Graphics g, int width, int height)
        {
            base.Draw(g, width, height);

            peakNames.SetOrigin(Origin);
            peakNames.SetOriginWidthHeight(Width, Height);
            peakNames.SetXMin(XMin);
            peakNames.SetXMax(XMax);
            peakNames.SetYMin(YMin);
            peakNames.SetYMax(YMax);
            peakNames.SetDrawDirection(XScale.Direction);
            peakNames.SetFont(fontName, fontSize);
            peakNames.Draw(g, width, height);

            label.SetOrigin(Origin, Width, Height);
            label.SetFontSize(fontSize);
            label.Draw(g, width, height);
        }
        #endregion
    }
}
