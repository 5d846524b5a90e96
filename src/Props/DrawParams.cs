using Calvetix.XB.Epma.Base;
using System.Drawing;
using Calvetix.XB.Epma.DrawLib;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Drawing parameters of one graph
    /// </summary>
    [PropsClass]
    public class DrawParams : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DrawParams()
            : base(typeof(Item), "1.00")
        {
        }
        #endregion

        #region Item
        /// <summary>
        /// Items
        /// </summary>
        [PropsEnum]
        public enum Item
        {
            [PropItem(typeof(CoordinatesProp))]
            Coord,
            [PropItem(typeof(GraphicsPathProp))]
            GraphicsPath,
            [PropItem(typeof(ViewType))]
            ViewType,
            [PropItem(typeof(Measure))]
            MeasureState,
            [PropItem(typeof(int))]
            MeasurePos,
            [PropItem(typeof(double))]
            TotalDwellTime,
            [PropItem(typeof(string))]
            WLUnit,
            [PropItem(typeof(string))]
            IntUnit,
            [PropItem(typeof(WaveformType))]
            WaveFormType,
            [PropItem(typeof(IntensityScaleTypes))]
            ScaleType,
            [PropItem(typeof(DrawDirection))]
            DrawDirection,
            [PropItem(typeof(double))]
            XMin,
            [PropItem(typeof(double))]
            XMax,
            [PropItem(typeof(double))]
            XMinCond,
            [PropItem(typeof(double))]
            XMaxCond,
            [PropItem(typeof(double))]
            YMin,
            [PropItem(typeof(double))]
            YMax,
            [PropItem(typeof(double))]
            ShiftWL,
            [PropItem(typeof(int))]
            XaxisOffset,
            [PropItem(typeof(Required))]
            XValueDisplay,
            [PropItem(typeof(Required))]
            YInnerDisplay,
            [PropItem(typeof(Required))]
            YFirstValue,
            [PropItem(typeof(Required))]
            YMiddleValue,
            [PropItem(typeof(Required))]
            YLastValue,
            [PropItem(typeof(MinMaxScaleOnly))]
            DrawMinMaxScale,
            [PropItem(typeof(bool))]
            XGridRequirement,
            [PropItem(typeof(bool))]
            YGridRequirement,
            [PropItem(typeof(Color))]
            BackColor,
            [PropItem(typeof(Color))]
            BorderColor,
            [PropItem(typeof(Color))]
            GridColor,
            [PropItem(typeof(Color))]
            AxisColor,
            [PropItem(typeof(Color))]
            LineColor,
            [PropItem(typeof(LineStyle))]
            LineStyle,
            [PropItem(typeof(float))]
            SpectrumLineWidth,
            [PropItem(typeof(string))]
            DefaultFontName,
            [PropItem(typeof(int))]
            FontSize,
            [PropItem(typeof(bool))]
            PeakDisplay,
            [PropItem(typeof(Color))]
            PeakColor,
            [PropItem(typeof(float))]
            PeakFontSize,
            [PropItem(typeof(bool))]
            PeakVertical,
            [PropItem(typeof(bool))]
            Xray,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Plot area
        /// </summary>
        public CoordinatesProp Coord
        {
            get { return (CoordinatesProp)base[Item.Coord]; }
            set { base[Item.Coord] = value; }
        }

        /// <summary>
        /// Clip polygon of the plot (empty: the plot area)
        /// </summary>
        public GraphicsPathProp GraphicsPath
        {
            get { return (GraphicsPathProp)base[Item.GraphicsPath]; }
            set { base[Item.GraphicsPath] = value; }
        }

        /// <summary>
        /// View
        /// </summary>
        public ViewType ViewType
        {
            get { return (ViewType)base[Item.ViewType]; }
            set { base[Item.ViewType] = value; }
        }

        /// <summary>
        /// Measurement state
        /// </summary>
        public Measure MeasureState
        {
            get { return (Measure)base[Item.MeasureState]; }
            set { base[Item.MeasureState] = value; }
        }

        /// <summary>
        /// Index of the measuring position
        /// </summary>
        public int MeasurePos
        {
            get { return (int)base[Item.MeasurePos]; }
            set { base[Item.MeasurePos] = value; }
        }

        /// <summary>
        /// Total dwell time [s]
        /// </summary>
        public double TotalDwellTime
        {
            get { return (double)base[Item.TotalDwellTime]; }
            set { base[Item.TotalDwellTime] = value; }
        }

        /// <summary>
        /// Wavelength unit (WavelengthUnit name)
        /// </summary>
        public string WLUnit
        {
            get { return (string)base[Item.WLUnit]; }
            set { base[Item.WLUnit] = value; }
        }

        /// <summary>
        /// Intensity unit (IntensityType name)
        /// </summary>
        public string IntUnit
        {
            get { return (string)base[Item.IntUnit]; }
            set { base[Item.IntUnit] = value; }
        }

        /// <summary>
        /// Displayed waveform
        /// </summary>
        public WaveformType WaveFormType
        {
            get { return (WaveformType)base[Item.WaveFormType]; }
            set { base[Item.WaveFormType] = value; }
        }

        /// <summary>
        /// Intensity scale
        /// </summary>
        public IntensityScaleTypes ScaleType
        {
            get { return (IntensityScaleTypes)base[Item.ScaleType]; }
            set { base[Item.ScaleType] = value; }
        }

        /// <summary>
        /// Direction of the X axis
        /// </summary>
        public DrawDirection DrawDirection
        {
            get { return (DrawDirection)base[Item.DrawDirection]; }
            set { base[Item.DrawDirection] = value; }
        }

        /// <summary>
        /// X minimum
        /// </summary>
        public double XMin
        {
            get { return (double)base[Item.XMin]; }
            set { base[Item.XMin] = value; }
        }

        /// <summary>
        /// X maximum
        /// </summary>
        public double XMax
        {
            get { return (double)base[Item.XMax]; }
            set { base[Item.XMax] = value; }
        }

        /// <summary>
        /// X minimum of the measurement condition
        /// </summary>
        public double XMinCond
        {
            get { return (double)base[Item.XMinCond]; }
            set { base[Item.XMinCond] = value; }
        }

        /// <summary>
        /// X maximum of the measurement condition
        /// </summary>
        public double XMaxCond
        {
            get { return (double)base[Item.XMaxCond]; }
            set { base[Item.XMaxCond] = value; }
        }

        /// <summary>
        /// Y minimum
        /// </summary>
        public double YMin
        {
            get { return (double)base[Item.YMin]; }
            set { base[Item.YMin] = value; }
        }

        /// <summary>
        /// Y maximum
        /// </summary>
        public double YMax
        {
            get { return (double)base[Item.YMax]; }
            set { base[Item.YMax] = value; }
        }

        /// <summary>
        /// Wavelength shift in the display unit
        /// </summary>
        public double ShiftWL
        {
            get { return (double)base[Item.ShiftWL]; }
            set { base[Item.ShiftWL] = value; }
        }

        /// <summary>
        /// Downward offset of the X axis [px]
        /// </summary>
        public int XaxisOffset
        {
            get { return (int)base[Item.XaxisOffset]; }
            set { base[Item.XaxisOffset] = value; }
        }

        /// <summary>
        /// Show the X values
        /// </summary>
        public Required XValueDisplay
        {
            get { return (Required)base[Item.XValueDisplay]; }
            set { base[Item.XValueDisplay] = value; }
        }

        /// <summary>
        /// Show the Y values inside the plot
        /// </summary>
        public Required YInnerDisplay
        {
            get { return (Required)base[Item.YInnerDisplay]; }
            set { base[Item.YInnerDisplay] = value; }
        }

        /// <summary>
        /// Show the first Y value
        /// </summary>
        public Required YFirstValue
        {
            get { return (Required)base[Item.YFirstValue]; }
            set { base[Item.YFirstValue] = value; }
        }

        /// <summary>
        /// Show the middle Y values
        /// </summary>
        public Required YMiddleValue
        {
            get { return (Required)base[Item.YMiddleValue]; }
            set { base[Item.YMiddleValue] = value; }
        }

        /// <summary>
        /// Show the last Y value
        /// </summary>
        public Required YLastValue
        {
            get { return (Required)base[Item.YLastValue]; }
            set { base[Item.YLastValue] = value; }
        }

        /// <summary>
        /// Show only the Y minimum and maximum
        /// </summary>
        public MinMaxScaleOnly DrawMinMaxScale
        {
            get { return (MinMaxScaleOnly)base[Item.DrawMinMaxScale]; }
            set { base[Item.DrawMinMaxScale] = value; }
        }

        /// <summary>
        /// Draw the X grid lines
        /// </summary>
        public bool XGridRequirement
        {
            get { return (bool)base[Item.XGridRequirement]; }
            set { base[Item.XGridRequirement] = value; }
        }

        /// <summary>
        /// Draw the Y grid lines
        /// </summary>
        public bool YGridRequirement
        {
            get { return (bool)base[Item.YGridRequirement]; }
            set { base[Item.YGridRequirement] = value; }
        }

        /// <summary>
        /// Plot background colour
        /// </summary>
        public Color BackColor
        {
            get { return (Color)base[Item.BackColor]; }
            set { base[Item.BackColor] = value; }
        }

        /// <summary>
        /// Plot border colour
        /// </summary>
        public Color BorderColor
        {
            get { return (Color)base[Item.BorderColor]; }
            set { base[Item.BorderColor] = value; }
        }

        /// <summary>
        /// Grid colour
        /// </summary>
        public Color GridColor
        {
            get { return (Color)base[Item.GridColor]; }
            set { base[Item.GridColor] = value; }
        }

        /// <summary>
        /// Axis colour
        /// </summary>
        public Color AxisColor
        {
            get { return (Color)base[Item.AxisColor]; }
            set { base[Item.AxisColor] = value; }
        }

        /// <summary>
        /// Spectrum colour
        /// </summary>
        public Color LineColor
        {
            get { return (Color)base[Item.LineColor]; }
            set { base[Item.LineColor] = value; }
        }

        /// <summary>
        /// Spectrum line style
        /// </summary>
        public LineStyle LineStyle
        {
            get { return (LineStyle)base[Item.LineStyle]; }
            set { base[Item.LineStyle] = value; }
        }

        /// <summary>
        /// Spectrum line width
        /// </summary>
        public float SpectrumLineWidth
        {
            get { return (float)base[Item.SpectrumLineWidth]; }
            set { base[Item.SpectrumLineWidth] = value; }
        }

        /// <summary>
        /// Font name
        /// </summary>
        public string DefaultFontName
        {
            get { return (string)base[Item.DefaultFontName]; }
            set { base[Item.DefaultFontName] = value; }
        }

        /// <summary>
        /// Font size
        /// </summary>
        public int FontSize
        {
            get { return (int)base[Item.FontSize]; }
            set { base[Item.FontSize] = value; }
        }

        /// <summary>
        /// Show the peak names
        /// </summary>
        public bool PeakDisplay
        {
            get { return (bool)base[Item.PeakDisplay]; }
            set { base[Item.PeakDisplay] = value; }
        }

        /// <summary>
        /// Peak name colour
        /// </summary>
        public Color PeakColor
        {
            get { return (Color)base[Item.PeakColor]; }
            set { base[Item.PeakColor] = value; }
        }

        /// <summary>
        /// Peak name font size
        /// </summary>
        public float PeakFontSize
        {
            get { return (float)base[Item.PeakFontSize]; }
            set { base[Item.PeakFontSize] = value; }
        }

        /// <summary>
        /// Peak names written vertically
        /// </summary>
        public bool PeakVertical
        {
            get { return (bool)base[Item.PeakVertical]; }
            set { base[Item.PeakVertical] = value; }
        }

        /// <summary>
        /// Peak names with the X-ray line
        /// </summary>
        public bool Xray
        {
            get { return (bool)base[Item.Xray]; }
            set { base[Item.Xray] = value; }
        }
        #endregion
    }
}
