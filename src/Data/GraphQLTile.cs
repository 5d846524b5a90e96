/*
 * Lays out a grid of spectrum graph tiles and draws them. SetOriginWidthHeight sets the outer
 * region, and SetDrawprops then builds the font and, in order, the title and bottom spaces, the
 * margins, the shift values, the per-tile size nWidth/nHeight and the axis label texts. The public
 * Draw paints the outer frame and its labels. The protected Draw paints one tile: it merges that
 * spectrum's settings from multiProp into the DrawParams, rescales Y, then draws the background,
 * border, data, both scales and a note. The note's position is recorded in the data's QL process
 * properties. myBrush is shared, and each method that uses it sets its colour first.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Data.QLProps;
using Calvetix.XB.Epma.DrawLib;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;
using DC = Calvetix.XB.Epma.Data.DataConstants;
using System.Collections.Generic;

namespace Calvetix.XB.Epma.Data
{
    class GraphQLTile
    {

        protected PointF origin;  // 指定領域の開始点
        protected int width;      // 描画グラフ領域幅
        protected int height;     // 描画グラフ領域高さ

        /// <summary>
        /// Height of one tile, as computed by CalcGraphSize.
        /// </summary>
        protected int nHeight;

        /// <summary>
        /// Width of one tile, as computed by CalcGraphSize; note and label placement are
        /// right-aligned to it.
        /// </summary>
        protected int nWidth;

        /// <summary>
        /// Set equal to marginLeft by CalcShiftValues.
        /// </summary>
        protected int shiftWidth;

        /// <summary>
        /// Four font heights, taken from the drawable height by CalcGraphSize, once per grid row or
        /// once in all with a common X axis.
        /// </summary>
        protected int shiftHeight;

        /// <summary>
        /// Left margin, reserved once per grid column.
        /// </summary>
        protected int marginLeft;

        protected int marginRight;

        protected IList<IData> dataList;

        protected DrawParams drawParams;

        protected MultiDisplaySettingsProp multiProp;

        protected string intensityLable;

        protected string wavelenLable;

        protected int graphTitleSpace;

        protected int graphBottomspace;

        protected Pen myPen;

        protected SolidBrush myBrush;

        protected PointF graphTitleLayout;

        private PointF[] graphBoundryPoints;

        protected Font defaultFont;

        /// <summary>
        /// Filled from drawParams.Coord each time SetClips runs.
        /// </summary>
        private Rectangle cliprect;

        /// <summary>
        /// bLower chooses the placement. When false, the note is right-aligned to the tile width
        /// just above the tile's top edge. When true, it is clipped to the tile, sits just inside
        /// the top edge, and its spot is stored as a fraction of the tile plus an offset. index is
        /// a data index, not a tile index.
        /// </summary>
        private void DrawNote(Graphics g, DrawParams param, string note, int index, bool bLower)
        {
            myBrush.Color = param.AxisColor;

            if (!bLower)
            {
                g.DrawString(note, defaultFont, myBrush, 
                    new PointF(param.Coord.X + nWidth - g.MeasureString(note, defaultFont).Width, 
                    bLower ? param.Coord.Y + 1 : param.Coord.Y - defaultFont.Height - 1));
            }
            else
            {
                g.SetClip(new Rectangle( param.Coord.X, param.Coord.Y,
                    param.Coord.Width, param.Coord.Height));

                float x = param.Coord.X + nWidth - g.MeasureString(note, defaultFont).Width;

                float y = param.Coord.Y + 1;

                // The casts require dataList[index] to be a DataQL whose DataProp is a
                // QLDataProcProp.
                QLProcessProp qlProcess = ((dataList[index] as DataQL).DataProp as QLDataProcProp).QLProcess;

                qlProcess.DrawNoteLablePos.RPx = x / param.Coord.Width;
                qlProcess.DrawNoteLablePos.RPy = y / param.Coord.Height;

                // For example, x = 300 and Width = 400 give RPx 0.75; with RPSx 0.05 this yields
                // nX = round(0.8 × 400) = 320. With zero offsets the note lands back at (x, y),
                // rounded.
                int nX = (int)Math.Round((qlProcess.DrawNoteLablePos.RPx +
                                                qlProcess.DrawNoteLablePos.RPSx) * qlProcess.DrawNoteLablePos.Width);
                int nY = (int)Math.Round((qlProcess.DrawNoteLablePos.RPy +
                                                qlProcess.DrawNoteLablePos.RPSy) * qlProcess.DrawNoteLablePos.Height);

                g.DrawString(note, defaultFont, myBrush,
                    new PointF(nX, nY));

                // The clip is lifted so that later drawing is not confined to this tile.
                g.ResetClip();
            }
        }

        /// <summary>
        /// multiIndex selects a SpectrumDisp entry, and that entry's dataIndex selects the data.
        /// The caller's param is changed in place.
        /// </summary>
        protected void Draw(Graphics g, int width, int height, int multiIndex, DrawParams param)
        {
            // The copy into drawParams is made before the per-spectrum overrides that are written
            // into param below.
            param.CopyTo(drawParams);
            // 描画性質の上書き

            param.LineColor = multiProp.SpectrumDisp[multiIndex].SpectrumLineColor;
            param.LineStyle = multiProp.SpectrumDisp[multiIndex].SpectrumLineStyle;

            param.PeakColor = multiProp.SpectrumDisp[multiIndex].PeakLabelColor;
            param.PeakFontSize = multiProp.SpectrumDisp[multiIndex].PeakLabelFontSize;

            param.Xray = multiProp.CommonSetting.XRay;
            param.PeakVertical = multiProp.CommonSetting.Vertical;

            param.YMin = multiProp.SpectrumDisp[multiIndex].IntensityBG;
            param.YMax = multiProp.SpectrumDisp[multiIndex].IntensityFS;
            // This call receives the data index, so the dwell time used for CPS comes from this
            // spectrum's own data.
            AdjustYMinMax(multiProp.SpectrumDisp[multiIndex].dataIndex, param);

            param.WLUnit = multiProp.CommonSetting.UnitX.ToString();
            param.WaveFormType = multiProp.CommonSetting.WaveformType;

            param.IntUnit = multiProp.CommonSetting.UnitY.ToString();
            param.AxisColor = multiProp.GraphDisplay.AxisColor;

            // When Log is off, ScaleType keeps whatever value param already held.
            if (multiProp.CommonSetting.Log)
            {
                param.ScaleType = IntensityScaleTypes.LOG;
            }

            // 開始位置
            DrawInnerBackColor(g, width, height, param);
            DrawBorderRect(g, width, height, param);

            DataQL data = dataList[multiProp.SpectrumDisp[multiIndex].dataIndex] as DataQL;

            GraphicsUtility.DrawData(g, width, height, data, param);

            DrawVerticleScale(g, width, height, param);

            DrawHorizontalScale(g, width, height, param);

            string note = string.Empty;

            // The stored Note is used as it is when there is more than one column and either
            // identification or quantitative results are shown together with Cond, or Type is
            // false. Otherwise the wavelength range "end - start" is put in front of it.
            if ((multiProp.MultiDisplay.Horz > 1) && ((multiProp.OptionalInfo.Identification ||
                multiProp.OptionalInfo.QuantitizeResult) && multiProp.OptionalInfo.Cond) ||
                (multiProp.MultiDisplay.Horz > 1) && !multiProp.Type)
            {
                note = multiProp.SpectrumDisp[multiIndex].Note;
            }
            else
            {
                // The composed text is also written back into the setting's Note.
                note = multiProp.SpectrumDisp[multiIndex].Note =
                    multiProp.SpectrumDisp[multiIndex].WavelengthEnd.ToValueString(multiProp.CommonSetting.UnitX) + " - " +
                    multiProp.SpectrumDisp[multiIndex].WavelengthStart.ToValueString(multiProp.CommonSetting.UnitX) + "  " +
                    multiProp.SpectrumDisp[multiIndex].Note;

            }

            // QLオンラインマップ時のノートラベル描画位置情報
            QLProcessProp qlProcess = (data.DataProp as QLDataProcProp).QLProcess;
            // These values are set before DrawNote, whose lower branch scales by Width and Height.
            qlProcess.DrawNoteLablePos.GraphLocX = param.Coord.X;
            qlProcess.DrawNoteLablePos.GraphLocY = param.Coord.Y;
            qlProcess.DrawNoteLablePos.Width = param.Coord.Width;
            qlProcess.DrawNoteLablePos.Height = param.Coord.Height;

            // CommonXAxis is passed as bLower, so a shared X axis puts the note inside the tile.
            DrawNote(g, param, note, multiProp.SpectrumDisp[multiIndex].dataIndex,
                multiProp.MultiDisplay.CommonXAxis);

        }

        /// <summary>
        /// Clips to the rectangle held in drawParams, not to the outer region.
        /// </summary>
        public virtual void SetClips(Graphics g)
        {
            cliprect.Height = drawParams.Coord.Height;
            cliprect.Width = drawParams.Coord.Width;
            cliprect.X = drawParams.Coord.X;
            cliprect.Y = drawParams.Coord.Y;

            g.SetClip(cliprect);
        }

        /// <summary>
        /// The label is right-aligned to the end of the first column (origin.X + marginLeft +
        /// nWidth) and placed 1.5 font heights below the start of the bottom space.
        /// </summary>
        protected virtual void DrawWavelengthUnitLabel(Graphics g)
        {            // ラベルを描画する
            myBrush.Color = multiProp.GraphDisplay.AxisColor;

            g.DrawString(this.wavelenLable, defaultFont, myBrush,
                new PointF((origin.X + (nWidth + marginLeft) - g.MeasureString(
                this.wavelenLable, defaultFont).Width),
                (float)(origin.Y + height - graphBottomspace + (defaultFont.Height * 1.5))));
 
        }

        /// <summary>
        /// 横軸スケール字の描画
        /// </summary>
        /// <param name="g">描画対象</param>
        /// <param name="width">描画グラフ領域幅</param>
        /// <param name="height">描画グラフ領域高さ</param>
        private void DrawHorizontalScale(Graphics g, int width, int height, DrawParams param)
        {
            DrawHorizontalScale scale = new DrawHorizontalScale(); // 横スケールの描画

            scale.SetXValueDisplay(param.XValueDisplay);
            scale.SetColor(multiProp.GraphDisplay.AxisColor);

            scale.SetOriginWidthHeight(new PointF(param.Coord.X, param.Coord.Y), 
                param.Coord.Width, param.Coord.Height);

            if (multiProp.CommonSetting.UnitX.ToString().Equals(Calvetix.XB.Epma.Types.WavelengthUnit.ANGS.ToString()))
            {
                scale.SetDirection( DrawDirection.NORMAL); 
            }
            else
            {
                scale.SetDirection(DrawDirection.NORMAL);
            }

            scale.SetFontSize(multiProp.DefaultFontHeight);
            scale.SetGridColor(this.multiProp.GraphDisplay.GridColor);
            if (multiProp.GraphDisplay.Wavelenth)
            {
                scale.SetGridLines(Required.YES);
            }
            else
            {
                scale.SetGridLines(Required.NO);
            }

            scale.SetLeftPoint(new PointF(param.Coord.X, param.Coord.Y + param.Coord.Height)); // 左座標
            scale.SetRightPoint(new PointF(param.Coord.X + param.Coord.Width,
                            param.Coord.Y + param.Coord.Height)); //  右座標
            scale.SetLeftValue(param.XMin);
            scale.SetRightValue(param.XMax);

            scale.SetFontName(multiProp.FontName);
            scale.SetFontSize(multiProp.DefaultFontHeight);

            scale.Draw(g, width, height); // スケールの描画
        }

        /// <summary>
        /// YMin goes at the tile bottom and YMax at the top. Under Log these values are already
        /// log10 from AdjustYMinMax, so the scale is set to LOG to match.
        /// </summary>
        private void DrawVerticleScale(Graphics g, int width, int height, DrawParams param)
        {
            DrawVerticalScale scale = new DrawVerticalScale(); // 縦スケールの描画

            scale.SetFontSize(multiProp.DefaultFontHeight);

            scale.SetOriginWidthHeight(new PointF(param.Coord.X, param.Coord.Y), param.Coord.Width, param.Coord.Height);
            scale.SetColor(multiProp.GraphDisplay.AxisColor);

            scale.SetBottomPoint(new PointF(param.Coord.X, param.Coord.Y + param.Coord.Height));
            scale.SetTopPoint(new PointF(param.Coord.X, param.Coord.Y));

            scale.SetBottomValue(param.YMin);
            scale.SetTopValue(param.YMax);

            scale.SetGridColor(this.multiProp.GraphDisplay.GridColor);

            scale.SetInnerDisplay(param.YInnerDisplay);
            if (multiProp.CommonSetting.Log)
            {
                scale.SetScaleType(IntensityScaleTypes.LOG);
            }

            if (multiProp.GraphDisplay.Intensity)
            {
                scale.SetGridLines(Required.YES);
            }
            else
            {
                scale.SetGridLines(Required.NO);
            }

            scale.SetFontName(multiProp.FontName);
            scale.SetFontSize(multiProp.DefaultFontHeight);

            scale.Draw(g, width, height); // スケールの描画
        }

        /// <summary>
        /// Fills only the tile rectangle; the area outside the tiles is filled by
        /// FillGraphOutsideColor.
        /// </summary>
        private void DrawInnerBackColor(Graphics g, int width, int height,
            DrawParams param)
        {
            DrawLib.DrawBackground background = new DrawLib.DrawBackground();

            background.SetColor(multiProp.GraphDisplay.GraphInBkgColor);
            background.SetHeight(param.Coord.Height);
            background.SetWidth(param.Coord.Width);
            background.SetOrigin(new PointF(param.Coord.X, param.Coord.Y));

            background.Draw(g, width, height);
        }

        /// <summary>
        /// CPSやログスケールを考慮したYMin,YMaxを算出します。
        /// </summary>
        /// <param name="param"></param>
        protected void AdjustYMinMax(int multiIndex, DrawParams param)
        {

            if (multiProp.CommonSetting.UnitY == Types.IntensityType.CPS)
            {
                if ((dataList[multiIndex] as DataQL).DwellTime() > 0.000000100)
                {
                    param.YMin = param.YMin / (dataList[multiIndex] as DataQL).DwellTime();
                }
                param.YMax = param.YMax / (dataList[multiIndex] as DataQL).DwellTime();
            }
            if (multiProp.CommonSetting.Log)
            {
                if (param.YMin != 0d)
                {
                    param.YMin = Math.Log10(param.YMin);
                }
                if (param.YMax != 0d)
                {
                    param.YMax = Math.Log10(param.YMax);
                }
            }
        }

        /// <summary>
        /// Input X bounds are in AKR units. For ANGS both bounds must be nonzero; the converted
        /// XMin is stored as XMax and the converted XMax as XMin. The Cond fields mirror the
        /// results.
        /// </summary>
        protected void AdjustXMinMax(DrawParams param)
        {
            double valXMin = 0, valXMax = 0;

            if (multiProp.CommonSetting.UnitX == Types.WavelengthUnit.ANGS && param.XMin != 0d && param.XMax != 0d)
            {
                valXMin = Wavelength.ConvertTo(param.XMin, WavelengthUnit.AKR, WavelengthUnit.ANGS);
                valXMax = Wavelength.ConvertTo(param.XMax, WavelengthUnit.AKR, WavelengthUnit.ANGS);

                param.XMax = valXMin;
                param.XMin = valXMax;

                param.XMaxCond = param.XMax;
                param.XMinCond = param.XMin;
            }

            if (multiProp.CommonSetting.UnitX == Types.WavelengthUnit.TWOD)
            {
                param.XMin = Wavelength.ConvertTo(param.XMin, WavelengthUnit.AKR, WavelengthUnit.TWOD);
                param.XMax = Wavelength.ConvertTo(param.XMax, WavelengthUnit.AKR, WavelengthUnit.TWOD);

                param.XMaxCond = param.XMax;
                param.XMinCond = param.XMin;
            }
        }

        private void DrawBorderRect(Graphics g, int width, int height, DrawParams param)
        {
            DrawLib.DrawBorder border = new DrawLib.DrawBorder();

            border.SetColor(multiProp.GraphDisplay.AxisColor);
            border.SetHeight(param.Coord.Height);
            border.SetWidth(param.Coord.Width);
            border.SetOrigin(new PointF(param.Coord.X, param.Coord.Y));

            border.Draw(g, width, height);
        }

        /// <summary>
        /// Example: width 800, marginLeft 60, two columns and marginRight 20 give 660, so nWidth =
        /// 330. Height 600, a title space of 60, shiftHeight 60 and two rows give 420, so nHeight =
        /// 210. With CommonXAxis only one shift is taken, which gives 480 and nHeight = 240.
        /// </summary>
        protected void CalcGraphSize()
        {
            int drawableHeight = height - this.graphTitleSpace;
            int drawableWidth = this.width - (this.marginLeft * this.multiProp.MultiDisplay.Horz + this.marginRight);

            int aryShiftHeight = this.shiftHeight * this.multiProp.MultiDisplay.Vert;
            if (this.multiProp.MultiDisplay.CommonXAxis)
                aryShiftHeight = this.shiftHeight;

            int drawableHeightGraph = drawableHeight - aryShiftHeight;

            this.nWidth = drawableWidth / this.multiProp.MultiDisplay.Horz;
            this.nHeight = drawableHeightGraph / this.multiProp.MultiDisplay.Vert;
        }

        /// <summary>
        /// The left margin is MaxIntLength plus four font sizes, and the right margin is two font
        /// sizes; both are truncated to int.
        /// </summary>
        protected void CalcRightLeftMargins()
        {
            this.marginLeft = this.multiProp.MaxIntLength + (int)this.defaultFont.Size * 4;
            this.marginRight = (int)this.defaultFont.Size * 2;
        }

        protected void CalcShiftValues()
        {
            this.shiftWidth = 0;
            this.shiftHeight = this.defaultFont.Height * 4;

            this.shiftWidth = this.marginLeft;
        }


        /// <summary>
        /// The whole surface is filled first and the axis labels are drawn on top; tiles are drawn
        /// separately through the protected Draw.
        /// </summary>
        public virtual void Draw(Graphics g, int width, int height)
        {
            FillGraphOutsideColor(g, width, height);
            DrawIntensityUnitLabel(g);
            DrawWavelengthUnitLabel(g);
        }

        /// <summary>
        /// defaultFont stays null until SetDrawprops runs, so that call must precede any drawing.
        /// </summary>
        public GraphQLTile()
        {
            this.multiProp = new MultiDisplaySettingsProp();
            this.myPen = new Pen(System.Drawing.Color.Black);
            this.myBrush = new SolidBrush(System.Drawing.Color.Black);
            this.graphBoundryPoints = new PointF[6];
        }

        public virtual void SetOriginWidthHeight(PointF origin, int width, int height)
        {
            this.origin = origin;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Fills from (0, 0) across the full surface, not from origin.
        /// </summary>
        protected virtual void FillGraphOutsideColor(Graphics g, int width, int height)
        {
            myBrush.Color = multiProp.GraphDisplay.GraphOutBkgColor;
            g.FillRectangle(myBrush, new Rectangle(0, 0, width, height));
        }
       
        /// <summary>
        /// The text is moved to a point near the left edge and turned 270 degrees so it reads
        /// bottom-to-top. The -height/2 + width/2 offset along the rotated axis centres it, and the
        /// saved state is restored so later drawing is not rotated.
        /// </summary>
        protected virtual void DrawIntensityUnitLabel(Graphics g)
        {
            System.Drawing.Drawing2D.GraphicsState gstate = g.Save();
            SizeF labelSize = g.MeasureString(this.intensityLable, defaultFont);
            g.TranslateTransform(
                this.origin.X + (int)defaultFont.Size,
                this.origin.Y + this.graphTitleLayout.Y * 2.0f + labelSize.Width);
            g.RotateTransform(270.0f);
            myBrush.Color = multiProp.GraphDisplay.AxisColor;
            g.DrawString(intensityLable, defaultFont, myBrush, -height / 2 + labelSize.Width / 2, -10);
            g.Restore(gstate);
        }

        public void SetDataList(IList<IData> list)
        {
            this.dataList = list;
        }

        /// <summary>
        /// Order matters. The font must exist before the spaces and margins that are sized from it.
        /// CalcShiftValues copies marginLeft, and CalcGraphSize reads graphTitleSpace and
        /// shiftHeight. origin, width and height should already be set.
        /// </summary>
        public virtual void SetDrawprops(DrawParams param, MultiDisplaySettingsProp drawProp)
        {
            this.drawParams = param; 

            // The previous font is disposed before it is replaced on each call.
            if (defaultFont != null)
            {
                defaultFont.Dispose();
            }
            defaultFont = new Font(drawParams.DefaultFontName, drawParams.FontSize);
            
            this.multiProp = drawProp;

            PrepareGraphTitle();
            PrepareBottomSpace();

            CalcRightLeftMargins();
            CalcShiftValues();
            CalcGraphSize();

            PrepareLabels();
        }

        /// <summary>
        /// Four font heights are reserved for the title, which is laid out a third of the way
        /// across and one font height down.
        /// </summary>
        protected virtual void PrepareGraphTitle()
        {
            graphTitleSpace = defaultFont.Height * 4;
            graphTitleLayout = new PointF((float)(origin.X + (width / 3.0)), origin.Y + defaultFont.Height);
        }

        protected virtual void PrepareBottomSpace()
        {
            graphBottomspace = defaultFont.Height * 4;
        }

        /// <summary>
        /// Each label is built as "Name( unit )".
        /// </summary>
        protected virtual void PrepareLabels()
        {
            wavelenLable = multiProp.GraphDisplay.WavelenthAxisLabel + "( " + multiProp.CommonSetting.UnitX.ToString() + " )";
            intensityLable = multiProp.GraphDisplay.IntensityAxisLabel + "( " + multiProp.CommonSetting.UnitY.ToString() + " )";
        }
    }
}
