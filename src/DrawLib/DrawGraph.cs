using System.Drawing;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// A spectrum graph in a plot area (origin = top-left corner, width, height in pixels): background, X scale
    /// (XScale, values under the plot), Y scale (values left of the plot), the data polyline clipped to the plot and
    /// the border. X values get the shift wavelength added; the X direction is the one of XScale (NORMAL: maximum at
    /// left). Intensities are drawn as given (log10 already applied by the caller for a LOG scale type, whose Y scale
    /// then prints 10^v). Without SetDrawParams the graph draws with black axes, no background, no grid, 9 pt values.
    /// </summary>
    public class DrawGraph
    {
        #region Fields
        private PointF origin;
        private int graphWidth;
        private int graphHeight;
        private double[] xValues;
        private double[] yValues;
        private double xMin;
        private double xMax;
        private double yMin;
        private double yMax;
        private double shift;
        private LineStyle lineStyle = LineStyle.Solid;
        private float lineWidth = 1f;
        private IntensityScaleTypes scaleType = IntensityScaleTypes.Linear;
        private MinMaxScaleOnly minMaxScale = MinMaxScaleOnly.No;
        private Required yMiddleValue = Required.YES;
        private readonly DrawHorizontalScale xScale = new DrawHorizontalScale();

        /// <summary>Colour of the data line</summary>
        protected Color dataLineColor = Color.Black;
        /// <summary>Plot background (Color.Empty: not filled)</summary>
        protected Color backColor = Color.Empty;
        /// <summary>Colour of the plot border</summary>
        protected Color borderColor = Color.Black;
        /// <summary>Colour of the axes, ticks and values</summary>
        protected Color axisColor = Color.Black;
        /// <summary>Colour of the vertical grid lines</summary>
        protected Color xGridColor = Color.LightGray;
        /// <summary>Colour of the horizontal grid lines</summary>
        protected Color yGridColor = Color.LightGray;
        /// <summary>Vertical grid lines at the X ticks</summary>
        protected Required xGridLines = Required.NO;
        /// <summary>Horizontal grid lines at the Y ticks</summary>
        protected Required yGridLines = Required.NO;
        /// <summary>Print the X values</summary>
        protected Required xValueDisplay = Required.YES;
        /// <summary>Print the lowest Y tick value</summary>
        protected Required yFirstValue = Required.YES;
        /// <summary>Print the highest Y tick value</summary>
        protected Required yLastValue = Required.YES;
        /// <summary>Font name of the values (empty: generic sans-serif)</summary>
        protected string fontName = string.Empty;
        /// <summary>Font size [pt] of the values (0: 9 pt)</summary>
        protected int fontSize;
        #endregion

        #region Properties
        /// <summary>
        /// Top-left corner of the plot area [px]
        /// </summary>
        protected PointF Origin
        {
            get { return origin; }
        }

        /// <summary>
        /// Width of the plot area [px]
        /// </summary>
        protected int Width
        {
            get { return graphWidth; }
        }

        /// <summary>
        /// Height of the plot area [px]
        /// </summary>
        protected int Height
        {
            get { return graphHeight; }
        }

        /// <summary>
        /// X minimum
        /// </summary>
        protected double XMin
        {
            get { return xMin; }
        }

        /// <summary>
        /// X maximum
        /// </summary>
        protected double XMax
        {
            get { return xMax; }
        }

        /// <summary>
        /// Y minimum (bottom edge)
        /// </summary>
        protected double YMin
        {
            get { return yMin; }
        }

        /// <summary>
        /// Y maximum (top edge)
        /// </summary>
        protected double YMax
        {
            get { return yMax; }
        }

        /// <summary>
        /// X values (without the shift)
        /// </summary>
        protected double[] XValues
        {
            get { return xValues; }
        }

        /// <summary>
        /// Y values
        /// </summary>
        protected double[] YValues
        {
            get { return yValues; }
        }

        /// <summary>
        /// The X scale; its direction is also the direction of the data
        /// </summary>
        protected DrawHorizontalScale XScale
        {
            get { return xScale; }
        }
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
        /// Width of the plot area [px]
        /// </summary>
        public void SetWidth(int width)
        {
            graphWidth = width;
        }

        /// <summary>
        /// Height of the plot area [px]
        /// </summary>
        public void SetHeight(int height)
        {
            graphHeight = height;
        }

        /// <summary>
        /// Plot area [px]
        /// </summary>
        public virtual void SetOriginWidthHeight(PointF origin, int width, int height)
        {
            this.origin = origin;
            graphWidth = width;
            graphHeight = height;
        }

        /// <summary>
        /// Font size [pt] of the values and labels (0 or less: 9 pt)
        /// </summary>
        public virtual void SetFontSize(int fntSize)
        {
            fontSize = fntSize;
        }

        /// <summary>
        /// Colour of the data line
        /// </summary>
        public void SetDataLineColor(Color color)
        {
            dataLineColor = color;
        }

        /// <summary>
        /// Wavelength shift added to the X values (display unit)
        /// </summary>
        public void SetShiftWavelength(double shift)
        {
            this.shift = shift;
        }

        /// <summary>
        /// X values and X range
        /// </summary>
        public void SetXValuesXminXmax(double[] xValues, double xMin, double xMax)
        {
            this.xValues = xValues;
            this.xMin = xMin;
            this.xMax = xMax;
        }

        /// <summary>
        /// Y values and Y range
        /// </summary>
        public void SetYValuesYminYmax(double[] yValues, double yMin, double yMax)
        {
            this.yValues = yValues;
            this.yMin = yMin;
            this.yMax = yMax;
        }

        /// <summary>
        /// Takes the plot area (Coord), ranges, shift, X direction and axis offset, scale type, value and grid flags,
        /// line style and width, font name and size (if above 0) and the colours that are set (not Color.Empty).
        /// YInnerDisplay is not used: the Y values stay left of the plot, where the view layouts leave room for them.
        /// </summary>
        public void SetDrawParams(DrawParams param)
        {
            origin = new PointF(param.Coord.X, param.Coord.Y);
            graphWidth = param.Coord.Width;
            graphHeight = param.Coord.Height;
            xMin = param.XMin;
            xMax = param.XMax;
            yMin = param.YMin;
            yMax = param.YMax;
            shift = param.ShiftWL;
            xScale.SetDirection(param.DrawDirection);
            xScale.SetOffset(param.XaxisOffset);
            scaleType = param.ScaleType;
            minMaxScale = param.DrawMinMaxScale;
            xValueDisplay = param.XValueDisplay;
            yFirstValue = param.YFirstValue;
            yMiddleValue = param.YMiddleValue;
            yLastValue = param.YLastValue;
            xGridLines = param.XGridRequirement ? Required.YES : Required.NO;
            yGridLines = param.YGridRequirement ? Required.YES : Required.NO;
            lineStyle = param.LineStyle;
            lineWidth = param.SpectrumLineWidth;
            fontName = param.DefaultFontName;
            if (param.FontSize > 0)
            {
                fontSize = param.FontSize;
            }
            backColor = param.BackColor.IsEmpty ? backColor : param.BackColor;
            borderColor = param.BorderColor.IsEmpty ? borderColor : param.BorderColor;
            axisColor = param.AxisColor.IsEmpty ? axisColor : param.AxisColor;
            xGridColor = param.GridColor.IsEmpty ? xGridColor : param.GridColor;
            yGridColor = param.GridColor.IsEmpty ? yGridColor : param.GridColor;
            dataLineColor = param.LineColor.IsEmpty ? dataLineColor : param.LineColor;
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Draws background, scales, data line and border (width and height of the canvas are not needed)
        /// </summary>
        public virtual void Draw(Graphics g, int width, int height)
        {
            PointF bottomLeft = new PointF(origin.X, origin.Y + graphHeight);
            if (!backColor.IsEmpty)
            {
                DrawBackground background = new DrawBackground();
                background.SetColor(backColor);
                background.SetOrigin(origin);
                background.SetWidth(graphWidth);
                background.SetHeight(graphHeight);
                background.Draw(g, width, height);
            }

            xScale.SetOriginWidthHeight(origin, graphWidth, graphHeight);
            xScale.SetLeftPoint(bottomLeft);
            xScale.SetRightPoint(new PointF(origin.X + graphWidth, origin.Y + graphHeight));
            xScale.SetLeftValue(xMin);
            xScale.SetRightValue(xMax);
            xScale.SetColor(axisColor);
            xScale.SetGridColor(xGridColor);
            xScale.SetGridLines(xGridLines);
            xScale.SetXValueDisplay(xValueDisplay);
            xScale.SetFontName(fontName);
            xScale.SetFontSize(fontSize);
            xScale.Draw(g, width, height);

            DrawVerticalScale yScale = new DrawVerticalScale();
            yScale.SetOriginWidthHeight(origin, graphWidth, graphHeight);
            yScale.SetBottomPoint(bottomLeft);
            yScale.SetTopPoint(origin);
            yScale.SetBottomValue(yMin);
            yScale.SetTopValue(yMax);
            yScale.SetColor(axisColor);
            yScale.SetGridColor(yGridColor);
            yScale.SetGridLines(yGridLines);
            yScale.SetScaleType(scaleType);
            yScale.SetMinMaxScale(minMaxScale);
            yScale.SetYFirstValue(yFirstValue);
            yScale.SetYMiddleValue(yMiddleValue);
            yScale.SetYLastValue(yLastValue);
            yScale.SetFontName(fontName);
            yScale.SetFontSize(fontSize);
            yScale.Draw(g, width, height);

            DrawData data = new DrawData();
            data.SetOrigin(origin);
            data.SetWidth(graphWidth);
            data.SetHeight(graphHeight);
            data.SetXValuesXminXmax(xValues, xMin, xMax);
            data.SetShiftWavelength(shift);
            data.SetYData(yValues);
            data.SetYMin(yMin);
            data.SetYMax(yMax);
            data.SetDirection(xScale.Direction);
            data.SetColor(dataLineColor);
            data.SetLineStyle(lineStyle);
            data.SetLineWidth(lineWidth);
            data.Draw(g, width, height);

            DrawBorder border = new DrawBorder();
            border.SetColor(borderColor);
            border.SetOrigin(origin);
            border.SetWidth(graphWidth);
            border.SetHeight(graphHeight);
            border.Draw(g, width, height);
        }

        /// <summary>
        /// Marker of the online measurement: a red vertical line across the plot at the X value with index
        /// param.MeasurePos (nothing when the index is outside the data or the position outside the plot)
        /// </summary>
        protected void DrawOnlineMarker(Graphics g, DrawParams param)
        {
            int index = param.MeasurePos;
            if (xValues == null || index < 0 || index >= xValues.Length)
            {
                return;
            }
            float x = DrawUtility.MapX(xValues[index] + shift, xMin, xMax, xScale.Direction, origin.X, origin.X + graphWidth);
            if (x >= origin.X && x <= origin.X + graphWidth)
            {
                using (Pen pen = new Pen(Color.Red))
                {
                    g.DrawLine(pen, x, origin.Y, x, origin.Y + graphHeight);
                }
            }
        }
        #endregion
    }
}
