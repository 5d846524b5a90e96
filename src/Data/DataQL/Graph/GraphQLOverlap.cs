/*
 * Holds the shared layout state and drawing helpers for multi-spectrum graphs, and subclasses
 * override the title, margin, label and clip steps. Callers set the origin and size, then call
 * SetNewDrawprops, which creates the font, stores the settings and computes title space, bottom
 * space, margins and axis labels in that order. Draw renders one spectrum entry: it converts its
 * wavelength range to the X unit and scales its intensity range, then draws the horizontal and
 * vertical scales and the data. The font, pen, brush and layout fields are shared state read by
 * every drawing method, so the setup calls must run before any drawing.
 */
namespace Calvetix.XB.Epma.Data
{
    using Calvetix.XB.Epma.Base;
    using Calvetix.XB.Epma.Data.QLProps;
    using Calvetix.XB.Epma.DrawLib;
    using Calvetix.XB.Epma.Props;
    using Calvetix.XB.Epma.Service;
    using Calvetix.XB.Epma.Types;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class GraphQLOverlap
    {
        protected PointF origin;
        protected int width;
        protected int height;
        /// <summary>
        /// nHeight and nWidth are the plot size that subclasses derive from the margins and spaces;
        /// in this class only DrawWavelengthUnitLabel reads nWidth.
        /// </summary>
        protected int nHeight;
        protected int nWidth;
        protected int shiftWidth;
        protected int shiftHeight;
        protected int marginLeft;
        protected int marginRight;
        protected IList<IData> dataList;
        protected DrawParams drawParams;
        protected MultiDisplaySettingsProp multiProp;
        protected string spectName;
        protected string intensityLable;
        protected string wavelenLable;
        protected int graphTitleSpace;
        protected int graphBottomspace;
        protected Pen myPen;
        protected SolidBrush myBrush;
        protected PointF graphTitleLayout;
        /// <summary>
        /// The constructor allocates six points, which a subclass may replace with its own array.
        /// </summary>
        protected PointF[] graphBoundryPoints;
        /// <summary>
        /// Stays null until SetNewDrawprops, so every method that measures or draws text depends on
        /// that call.
        /// </summary>
        protected Font defaultFont = null;
        private Rectangle cliprect;

        public GraphQLOverlap()
        {
            // A default settings object lets members be read before SetNewDrawprops replaces it.
            this.multiProp = new MultiDisplaySettingsProp();
            this.myPen = new Pen(Color.Black);
            this.myBrush = new SolidBrush(Color.Black);
            this.graphBoundryPoints = new PointF[6];
        }

        /// <summary>
        /// Must come before SetNewDrawprops, because the title layout reads origin and width.
        /// </summary>
        public void SetOriginWidthHeight(PointF origin, int width, int height)
        {
            this.origin = origin;
            this.width = width;
            this.height = height;
        }

        public void SetDataList(IList<IData> list)
        {
            // The list reference itself is kept, and Draw indexes into it by each entry's
            // dataIndex.
            this.dataList = list;
        }

        protected void Draw(Graphics graphics, int width, int height, int multiIndex, DrawParams param)
        {
            // XMin comes from WavelengthEnd and XMax from WavelengthStart, both read in Angstrom,
            // and AdjustXMinMax then converts them when the X unit is an energy unit.
            param.XMin = this.multiProp.SpectrumDisp[multiIndex].WavelengthEnd.GetValue(WavelengthUnit.Angstrom);
            param.XMax = this.multiProp.SpectrumDisp[multiIndex].WavelengthStart.GetValue(WavelengthUnit.Angstrom);
            this.AdjustXMinMax(param);
            param.PeakVertical = this.multiProp.CommonSetting.Vertical;
            param.Xray = this.multiProp.CommonSetting.XRay;
            // The Y adjustment looks up dwell time using the data index, not the panel index.
            this.AdjustYMinMax(this.multiProp.SpectrumDisp[multiIndex].dataIndex, param);
            param.WLUnit = this.multiProp.CommonSetting.UnitX.ToString();
            param.WaveFormType = this.multiProp.CommonSetting.WaveformType;
            param.IntUnit = this.multiProp.CommonSetting.UnitY.ToString();
            // Log is only ever switched on here, never reset to linear, so a reused param keeps
            // it.
            if (this.multiProp.CommonSetting.Log)
            {
                param.ScaleType = IntensityScaleTypes.Log;
            }
            // The horizontal scale is skipped only when XValueDisplay is NoRequired.
            if (param.XValueDisplay != Required.NoRequired)
            {
                this.DrawHorizontalScale(graphics, width, height, param);
            }
            this.DrawVericalScale(graphics, width, height, param);
            GraphicsUtility.DrawData(graphics, width, height, this.dataList[this.multiProp.SpectrumDisp[multiIndex].dataIndex] as DataQL, param);
        }

        public virtual void SetClips(Graphics g)
        {
            // The clip rectangle covers the full width minus both margins, between the title band
            // and the bottom band.
            this.cliprect.Height = this.height - (this.graphBottomspace + this.graphTitleSpace);
            this.cliprect.Width = this.width - (this.marginLeft + this.marginRight);
            this.cliprect.X = ((int) this.origin.X) + this.marginLeft;
            this.cliprect.Y = ((int) this.origin.Y) + this.graphTitleSpace;
            g.SetClip(this.cliprect);
        }

        public virtual void SetNewDrawprops(DrawParams param, MultiDisplaySettingsProp drawProp)
        {
            this.drawParams = param;
            // The previous font is disposed before it is replaced, so repeated calls don't leak
            // GDI handles.
            if (this.defaultFont != null)
            {
                this.defaultFont.Dispose();
            }
            this.defaultFont = new Font(param.DefaultFontName, param.FontSize);
            this.multiProp = drawProp;
            // Font and multiProp must be assigned before these steps, since each reads them; title
            // and margins are virtual so subclasses can change them.
            this.PrepareGraphTitle();
            this.PrepareBottomSpace();
            this.CalcRightLeftMargins();
            this.PrepareLabels();
        }

        protected virtual void PrepareGraphTitle()
        {
            // With the option on, a temporary font of GraphFontSize is used for plain or indicator
            // graphs when that size is positive. It is disposed only if it was created here, never
            // the shared defaultFont.
            if (ConfigService.Provider.SysEnv.Option.QLQNMulti)
            {
                Font font = this.defaultFont;
                if (((this.multiProp.MultiDisplay.Type == WaveDisplayType.Graph) || (this.multiProp.MultiDisplay.Type == WaveDisplayType.GraphWithIndicator)) && (this.multiProp.GraphDisplay.GraphFontSize > 0f))
                {
                    font = new Font(this.defaultFont.FontFamily, this.multiProp.GraphDisplay.GraphFontSize);
                }
                if (this.multiProp.OptionalInfo.Cond)
                {
                    // Three font heights leave room for the condition line; for a 15 px font that
                    // is 45 px instead of 30.
                    this.graphTitleSpace = font.Height * 3;
                }
                else
                {
                    this.graphTitleSpace = font.Height * 2;
                }
                this.graphTitleLayout = new PointF((float) (this.origin.X + (this.width / 3.0)), this.origin.Y + font.Height);
                if (font != this.defaultFont)
                {
                    font.Dispose();
                }
            }
            else
            {
                if (this.multiProp.OptionalInfo.Cond)
                {
                    this.graphTitleSpace = this.defaultFont.Height * 3;
                }
                else
                {
                    this.graphTitleSpace = this.defaultFont.Height * 2;
                }
                this.graphTitleLayout = new PointF((float) (this.origin.X + (this.width / 3.0)), this.origin.Y + this.defaultFont.Height);
            }
        }

        private void PrepareBottomSpace()
        {
            if (ConfigService.Provider.SysEnv.Option.QLQNMulti)
            {
                Font font = this.defaultFont;
                if (((this.multiProp.MultiDisplay.Type == WaveDisplayType.Graph) || (this.multiProp.MultiDisplay.Type == WaveDisplayType.GraphWithIndicator)) && (this.multiProp.GraphDisplay.GraphFontSize > 0f))
                {
                    font = new Font(this.defaultFont.FontFamily, this.multiProp.GraphDisplay.GraphFontSize);
                }
                // The bottom band is four font heights, which holds the X values and the
                // wavelength label drawn two heights down.
                this.graphBottomspace = font.Height * 4;
                if (font != this.defaultFont)
                {
                    font.Dispose();
                }
            }
            else
            {
                this.graphBottomspace = this.defaultFont.Height * 4;
            }
        }

        private void PrepareLabels()
        {
            // This expects SpectrumDisp to have at least one entry.
            this.spectName = this.multiProp.SpectrumDisp[0].Note;
            // Labels take the form "Label( unit )", with the unit name from the enum.
            this.wavelenLable = this.multiProp.GraphDisplay.WavelenthAxisLabel + "( " + this.multiProp.CommonSetting.UnitX.ToString() + " )";
            this.intensityLable = this.multiProp.GraphDisplay.IntensityAxisLabel + "( " + this.multiProp.CommonSetting.UnitY.ToString() + " )";
        }

        protected virtual void CalcRightLeftMargins()
        {
            if (ConfigService.Provider.SysEnv.Option.QLQNMulti)
            {
                Font font = this.defaultFont;
                if (((this.multiProp.MultiDisplay.Type == WaveDisplayType.Graph) || (this.multiProp.MultiDisplay.Type == WaveDisplayType.GraphWithIndicator)) && (this.multiProp.GraphDisplay.GraphFontSize > 0f))
                {
                    font = new Font(this.defaultFont.FontFamily, this.multiProp.GraphDisplay.GraphFontSize);
                }
                // Truncating Size means a 9.75 pt font adds 9 × 4 = 36 to MaxIntLength.
                this.marginLeft = this.multiProp.MaxIntLength + (((int) font.Size) * 4);
                // When Type is set, the right margin also reserves MaxNoteLength for notes.
                if (!this.multiProp.Type)
                {
                    this.marginRight = (int) font.Size;
                }
                else
                {
                    this.marginRight = this.multiProp.MaxNoteLength + ((int) font.Size);
                }
                if (font != this.defaultFont)
                {
                    font.Dispose();
                }
            }
            else
            {
                this.marginLeft = this.multiProp.MaxIntLength + (((int) this.defaultFont.Size) * 4);
                if (!this.multiProp.Type)
                {
                    this.marginRight = (int) this.defaultFont.Size;
                }
                else
                {
                    this.marginRight = this.multiProp.MaxNoteLength + ((int) this.defaultFont.Size);
                }
            }
        }

        protected void DrawHorizontalScale(Graphics g, int width, int height, DrawParams param)
        {
            // A new scale object is built per call and all of its settings come from param and
            // multiProp.
            DrawHorizontalScale scale = new DrawHorizontalScale();
            scale.SetXValueDisplay(param.XValueDisplay);
            int axisGap = 0;
            // For a flat plain graph, the axis line takes the spectrum line colour, the ticks take
            // the axis colour, and the axis drops 2 px below the plot.
            if ((this.multiProp.MultiDisplay.Type == WaveDisplayType.Graph) && !this.multiProp.MultiDisplay.ThreeD)
            {
                scale.SetColor(param.LineColor);
                scale.SetScaleColor(param.AxisColor);
                axisGap = 2;
            }
            else
            {
                scale.SetColor(param.AxisColor);
            }
            scale.SetOriginWidthHeight(new PointF(param.Coord.X, param.Coord.Y), param.Coord.Width, param.Coord.Height);
            if (this.multiProp.CommonSetting.UnitX.ToString().Equals(WavelengthUnit.Energy.ToString()))
            {
                scale.SetDirection(DrawDirection.Right);
            }
            else
            {
                scale.SetDirection(DrawDirection.Right);
            }
            scale.SetFontSize(this.multiProp.DefaultFontHeight);
            scale.SetGridColor(this.multiProp.GraphDisplay.GridColor);
            if (this.multiProp.GraphDisplay.Wavelenth)
            {
                scale.SetGridLines(Required.Required);
            }
            else
            {
                scale.SetGridLines(Required.NoRequired);
            }
            // XMin maps to the left end and XMax to the right end of the panel's bottom edge.
            scale.SetLeftPoint(new PointF(param.Coord.X, (param.Coord.Y + param.Coord.Height) + axisGap));
            scale.SetRightPoint(new PointF(param.Coord.X + param.Coord.Width, (param.Coord.Y + param.Coord.Height) + axisGap));
            scale.SetLeftValue(param.XMin);
            scale.SetRightValue(param.XMax);
            scale.SetOffset(param.XaxisOffset);
            scale.SetFontName(this.multiProp.FontName);
            scale.SetFontSize(this.multiProp.DefaultFontHeight);
            scale.Draw(g, width, height);
        }

        protected void DrawVericalScale(Graphics g, int width, int height, DrawParams param)
        {
            DrawVerticalScale scale = new DrawVerticalScale();
            scale.SetFontSize(this.multiProp.DefaultFontHeight);
            scale.SetOriginWidthHeight(new PointF(param.Coord.X, param.Coord.Y), param.Coord.Width, param.Coord.Height);
            scale.SetColor(param.AxisColor);
            // YMin maps to the panel's bottom and YMax to its top; the first, middle and last
            // flags are passed straight through.
            scale.SetBottomPoint(new PointF(param.Coord.X, param.Coord.Y + param.Coord.Height));
            scale.SetTopPoint(new PointF(param.Coord.X, param.Coord.Y));
            scale.SetBottomValue(param.YMin);
            scale.SetTopValue(param.YMax);
            scale.SetGridColor(this.multiProp.GraphDisplay.GridColor);
            scale.SetYLastValue(param.YLastValue);
            scale.SetYMiddleValue(param.YMiddleValue);
            scale.SetYFirstValue(param.YFirstValue);
            scale.SetMinMaxScale(param.DrawMinMaxScale);
            if (this.multiProp.CommonSetting.Log)
            {
                scale.SetScaleType(IntensityScaleTypes.Log);
            }
            // Intensity grid lines follow the Intensity display flag.
            if (this.multiProp.GraphDisplay.Intensity)
            {
                scale.SetGridLines(Required.Required);
            }
            else
            {
                scale.SetGridLines(Required.NoRequired);
            }
            scale.SetFontName(this.multiProp.FontName);
            scale.SetFontSize(this.multiProp.DefaultFontHeight);
            scale.Draw(g, width, height);
        }

        protected void AdjustYMinMax(int multiIndex, DrawParams param)
        {
            // In CPS the range is divided by dwell time. For example YMax 5000 with dwell 0.5
            // becomes 10000. A dwell of 1e-7 or less leaves the values unchanged, which avoids
            // dividing by near zero.
            if (this.multiProp.CommonSetting.UnitY == IntensityType.CPS)
            {
                double yMax = param.YMax;
                if ((this.dataList[multiIndex] as DataQL).DwellTime() > 1E-07)
                {
                    param.YMin /= (this.dataList[multiIndex] as DataQL).DwellTime();
                    yMax = param.YMax / (this.dataList[multiIndex] as DataQL).DwellTime();
                }
                param.YMax = yMax;
            }
            // Nonzero bounds become log10 values, for example 10000 becomes 4, while a bound of 0
            // stays 0.
            if (this.multiProp.CommonSetting.Log)
            {
                if (param.YMin != 0.0)
                {
                    param.YMin = Math.Log10(param.YMin);
                }
                if (param.YMax != 0.0)
                {
                    param.YMax = Math.Log10(param.YMax);
                }
            }
        }

        private void AdjustXMinMax(DrawParams param)
        {
            double energyAtMin = 0.0;
            double energyAtMax = 0.0;
            // The Energy branch runs only when both ends are nonzero, so otherwise the range stays
            // in Angstrom. The converted values are swapped: the one from XMin becomes XMax.
            if (((this.multiProp.CommonSetting.UnitX == WavelengthUnit.Energy) && (param.XMin != 0.0)) && (param.XMax != 0.0))
            {
                energyAtMin = Types.Wavelength.ConvertTo(param.XMin, WavelengthUnit.Angstrom, WavelengthUnit.Energy);
                energyAtMax = Types.Wavelength.ConvertTo(param.XMax, WavelengthUnit.Angstrom, WavelengthUnit.Energy);
                param.XMax = energyAtMin;
                param.XMin = energyAtMax;
                // The Cond copies record the converted range.
                param.XMaxCond = param.XMax;
                param.XMinCond = param.XMin;
            }
            // The keV branch converts each end in place with no swap and no zero check.
            if (this.multiProp.CommonSetting.UnitX == WavelengthUnit.KiloElectronVolt)
            {
                param.XMin = Types.Wavelength.ConvertTo(param.XMin, WavelengthUnit.Angstrom, WavelengthUnit.KiloElectronVolt);
                param.XMax = Types.Wavelength.ConvertTo(param.XMax, WavelengthUnit.Angstrom, WavelengthUnit.KiloElectronVolt);
                param.XMaxCond = param.XMax;
                param.XMinCond = param.XMin;
            }
        }

        protected virtual void DrawIntensityUnitLabel(Graphics g)
        {
            GraphicsState gstate = g.Save();
            SizeF size = g.MeasureString(this.intensityLable, this.defaultFont);
            // The pivot Y adds origin.Y to twice graphTitleLayout.Y (which already includes
            // origin.Y) plus the text width. After the 270° rotation the label reads upward from
            // there.
            g.TranslateTransform(this.origin.X + ((int) this.defaultFont.Size), (this.origin.Y + (this.graphTitleLayout.Y * 2f)) + size.Width);
            g.RotateTransform(270f);
            this.myBrush.Color = this.multiProp.GraphDisplay.AxisColor;
            g.DrawString(this.intensityLable, this.defaultFont, this.myBrush, 0f, -size.Height / 2f);
            g.Restore(gstate);
        }

        protected virtual void DrawWavelengthUnitLabel(Graphics g, int graphnum)
        {
            this.myBrush.Color = this.multiProp.GraphDisplay.AxisColor;
            // The label is right-aligned to the right edge of panel number graphnum and set two
            // font heights into the bottom band.
            g.DrawString(this.wavelenLable, this.defaultFont, this.myBrush, new PointF(((this.origin.X + this.marginLeft) + (this.nWidth * graphnum)) - g.MeasureString(this.wavelenLable, this.defaultFont).Width, ((this.origin.Y + this.height) - this.graphBottomspace) + (this.defaultFont.Height * 2)));
        }
    }
}
