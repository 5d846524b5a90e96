/*
 * Lays out and draws four side-by-side spectrum panels that share one plot frame and one intensity
 * axis. SetNewDrawprops first runs the base setup, which calls this class's title and margin
 * overrides, and then derives the panel size and the frame corners from those results. Draw fills
 * and frames the area and builds a clip polygon from the corners. It then draws each enabled panel
 * through the base Draw, or only a horizontal scale for a disabled one, and finishes with one
 * vertical scale spanning all panels and the two axis labels. SetClips reuses the polygon built by
 * the last Draw, so Draw must run before it.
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

    internal class GraphQLMultiSpectrum : GraphQLOverlap
    {
        /// <summary>
        /// Holds the closed frame outline rebuilt on each Draw; SetClips clips to it.
        /// </summary>
        private GraphicsPath grhPath = new GraphicsPath();
        private List<string> crystal = new List<string>();

        public override void SetNewDrawprops(DrawParams param, MultiDisplaySettingsProp drawProp)
        {
            // Cleared first so that repeated calls don't add the five names again.
            this.crystal.Clear();
            // The base call sets the font, multiProp, title space, bottom space and margins, and
            // CalcGraphSize below reads all of them, so it must come first.
            base.SetNewDrawprops(param, drawProp);
            this.CalcGraphSize();
            this.crystal.Add("LiF");
            this.crystal.Add("PET");
            this.crystal.Add("RAP");
            this.crystal.Add("PbST");
            this.crystal.Add("LSA");
            // Needs nWidth and nHeight from CalcGraphSize, so it must stay after it.
            this.CalcBoundryPoints();
        }

        protected override void PrepareGraphTitle()
        {
            // The title band here is four font heights with condition info and two without, one
            // more row than the base uses; with a 12 px font that is 48 or 24 px.
            if (base.multiProp.OptionalInfo.Cond)
            {
                base.graphTitleSpace = base.defaultFont.Height * 4;
            }
            else
            {
                base.graphTitleSpace = base.defaultFont.Height * 2;
            }
            base.graphTitleLayout = new PointF((float) (base.origin.X + (base.width / 3.0)), base.origin.Y + base.defaultFont.Height);
        }

        protected override void CalcRightLeftMargins()
        {
            // This always uses defaultFont and ignores the graph-font option and Type that the
            // base checks; the two 2×Size terms add up to 4×Size. For example MaxIntLength 40 and
            // Size 9.5 give 40 + 18 + 18 = 76.
            base.marginLeft = (base.multiProp.MaxIntLength + (((int) base.defaultFont.Size) * 2)) + (((int) base.defaultFont.Size) * 2);
            base.marginRight = (int) (base.defaultFont.Size * 2f);
        }

        protected void CalcGraphSize()
        {
            // nWidth is one quarter of the plot width, using integer division. For example width
            // 800 with margins 76 and 19 gives 705 / 4 = 176, and the 1 px left over is never
            // drawn.
            base.nWidth = (base.width - (base.marginLeft + base.marginRight)) / 4;
            base.nHeight = base.height - (base.graphTitleSpace + base.graphBottomspace);
        }

        private void CalcBoundryPoints()
        {
            // The corners run bottom-left, top-left, top-right, bottom-right, and the right edge
            // sits at 4 × nWidth. Each value is truncated to int before being stored as float.
            base.graphBoundryPoints = new PointF[4];
            base.graphBoundryPoints[0].X = (int) (base.origin.X + base.marginLeft);
            base.graphBoundryPoints[1].X = (int) (base.origin.X + base.marginLeft);
            base.graphBoundryPoints[2].X = (int) ((base.origin.X + base.marginLeft) + (base.nWidth * 4));
            base.graphBoundryPoints[3].X = (int) ((base.origin.X + base.marginLeft) + (base.nWidth * 4));
            base.graphBoundryPoints[0].Y = (int) ((base.origin.Y + base.graphTitleSpace) + base.nHeight);
            base.graphBoundryPoints[1].Y = (int) (base.origin.Y + base.graphTitleSpace);
            base.graphBoundryPoints[2].Y = (int) (base.origin.Y + base.graphTitleSpace);
            base.graphBoundryPoints[3].Y = (int) ((base.origin.Y + base.graphTitleSpace) + base.nHeight);
        }

        public void Draw(Graphics graphics, int width, int height)
        {
            // Nothing is drawn when there is no data; dataList must already be set or this throws.
            if (base.dataList.Count != 0)
            {
                int xOffset = 0;
                int yOffset = 0;
                this.DrawInnerRect(graphics);
                this.DrawOutsideRect(graphics);
                // Copies the four corners and repeats the first, so the polygon and
                // GraphicsPathProp get an explicitly closed outline.
                PointF[] acceptPoints = new PointF[base.graphBoundryPoints.Length + 1];
                for (int index = 0; index < base.graphBoundryPoints.Length; index++)
                {
                    acceptPoints[index] = base.graphBoundryPoints[index];
                }
                acceptPoints[acceptPoints.Length - 1] = base.graphBoundryPoints[0];
                this.grhPath.Reset();
                this.grhPath.AddPolygon(acceptPoints);
                // One DrawParams object is reused by every panel and by the final scale, so values
                // set for one panel carry over to later ones unless overwritten.
                DrawParams param = new DrawParams {
                    XMax = 100.0
                };
                double yMin = 0.0;
                double yMax = 0.0;
                bool rangeFound = false;
                for (int i = 0; i < 4; i++)
                {
                    // Each panel is shifted right by i × nWidth; yOffset stays 0, so all panels
                    // share the same top edge.
                    xOffset = base.nWidth * i;
                    param.Coord.X = (int) ((base.origin.X + base.marginLeft) + xOffset);
                    param.Coord.Y = (int) ((base.origin.Y + yOffset) + base.graphTitleSpace);
                    param.Coord.Width = base.nWidth;
                    param.Coord.Height = base.nHeight;
                    param.GraphicsPath = new GraphicsPathProp();
                    param.GraphicsPath.SetPoint(acceptPoints);
                    param.XaxisOffset = 0;
                    // Panels with no SpectrumDisp entry draw nothing. Panels with an entry but
                    // Multi off get only a horizontal scale.
                    if ((i < base.multiProp.SpectrumDisp.Count) && base.multiProp.SpectrumDisp[i].Multi)
                    {
                        // The panel's own vertical scale gets no value labels, because the shared
                        // scale drawn after the loop carries them.
                        param.YFirstValue = Required.NoRequired;
                        param.YMiddleValue = Required.NoRequired;
                        param.YLastValue = Required.NoRequired;
                        param.AxisColor = base.multiProp.GraphDisplay.AxisColor;
                        param.LineColor = base.multiProp.SpectrumDisp[i].SpectrumLineColor;
                        param.LineStyle = base.multiProp.SpectrumDisp[i].SpectrumLineStyle;
                        param.PeakColor = base.multiProp.SpectrumDisp[i].PeakLabelColor;
                        param.PeakFontSize = base.multiProp.SpectrumDisp[i].PeakLabelFontSize;
                        param.YMax = base.multiProp.MaxIntensity;
                        param.YMin = 0.0;
                        param.IntUnit = base.multiProp.CommonSetting.UnitY.ToString();
                        // The base Draw converts the X range and scales YMax and YMin for CPS or
                        // log, so the values read back below are already adjusted.
                        this.Draw(graphics, width, height, i, param);
                        if (!rangeFound)
                        {
                            // Because of this read-back, the shared vertical scale uses the
                            // adjusted Y range taken from param after the base Draw; with no panel
                            // drawn, it stays 0 to 0.
                            yMax = param.YMax;
                            yMin = param.YMin;
                        }
                        else
                        {
                            if (yMax < param.YMax)
                            {
                                yMax = param.YMax;
                            }
                            if (yMin > param.YMin)
                            {
                                yMin = param.YMin;
                            }
                        }
                        string note = string.Empty;
                        if (base.multiProp.OptionalInfo.Cond)
                        {
                            // The second line shows the range as end then start in UnitX; DrawNote
                            // splits at this newline.
                            note = base.multiProp.SpectrumDisp[i].Note + "\n" + base.multiProp.SpectrumDisp[i].WavelengthEnd.ToValueString(base.multiProp.CommonSetting.UnitX) + " - " + base.multiProp.SpectrumDisp[i].WavelengthStart.ToValueString(base.multiProp.CommonSetting.UnitX);
                        }
                        else
                        {
                            note = base.multiProp.SpectrumDisp[i].Note;
                        }
                        this.DrawNote(graphics, param, note);
                        continue;
                    }
                    if (i < base.multiProp.SpectrumDisp.Count)
                    {
                        // Unlike the base Draw, these are read directly in UnitX, with no
                        // AdjustXMinMax step.
                        param.XMax = base.multiProp.SpectrumDisp[i].WavelengthStart.GetValue(base.multiProp.CommonSetting.UnitX);
                        param.XMin = base.multiProp.SpectrumDisp[i].WavelengthEnd.GetValue(base.multiProp.CommonSetting.UnitX);
                        this.DrawHorizontalScale(graphics, width, height, param);
                    }
                }
                xOffset = 0;
                param.Coord.X = (int) ((base.origin.X + base.marginLeft) + xOffset);
                param.Coord.Y = (int) ((base.origin.Y + yOffset) + base.graphTitleSpace);
                // The shared vertical scale spans all four panels and prints its first, middle and
                // last values.
                param.Coord.Width = base.nWidth * 4;
                param.Coord.Height = base.nHeight;
                param.XaxisOffset = 0;
                param.YFirstValue = Required.Required;
                param.YMiddleValue = Required.Required;
                param.YLastValue = Required.Required;
                param.AxisColor = base.multiProp.GraphDisplay.AxisColor;
                param.YMax = yMax;
                param.YMin = yMin;
                this.DrawVericalScale(graphics, width, height, param);
                this.DrawIntensityUnitLabel(graphics);
                // Passing 4 places the wavelength label relative to the right edge of the fourth
                // panel.
                this.DrawWavelengthUnitLabel(graphics, 4);
            }
        }

        public override void SetClips(Graphics g)
        {
            // Clips to the frame polygon from the last Draw, not to the base margin rectangle.
            g.SetClip(this.grhPath);
        }

        protected override void DrawWavelengthUnitLabel(Graphics g, int graphnum)
        {
            base.myBrush.Color = base.multiProp.GraphDisplay.AxisColor;
            // X is half of (frame right edge − text width). For example origin 0, marginLeft 76,
            // nWidth 176 and a 100 px label give (780 − 100) / 2 = 340. Y is two font heights
            // below the top of the bottom band.
            g.DrawString(base.wavelenLable, base.defaultFont, base.myBrush, new PointF((((base.origin.X + base.marginLeft) + (base.nWidth * graphnum)) - g.MeasureString(base.wavelenLable, base.defaultFont).Width) / 2f, ((base.origin.Y + base.height) - base.graphBottomspace) + (base.defaultFont.Height * 2)));
        }

        protected override void DrawIntensityUnitLabel(Graphics g)
        {
            // Saving and restoring the state keeps the translate and rotate from affecting later
            // drawing.
            GraphicsState gstate = g.Save();
            SizeF size = g.MeasureString(base.intensityLable, base.defaultFont);
            // The pivot sits half a text width below the plot's mid-height. After the 270° turn
            // the text runs upward from there, which centres it vertically.
            g.TranslateTransform(base.origin.X + ((int) base.defaultFont.Size), ((base.origin.Y + base.graphTitleSpace) + (base.nHeight / 2)) + (size.Width / 2f));
            g.RotateTransform(270f);
            base.myBrush.Color = base.multiProp.GraphDisplay.AxisColor;
            g.DrawString(base.intensityLable, base.defaultFont, base.myBrush, -size.Height / 2f, 0f);
            g.Restore(gstate);
        }

        private void DrawInnerRect(Graphics graphics)
        {
            base.myBrush.Color = base.multiProp.GraphDisplay.GraphInBkgColor;
            // The fill starts 1 px left of the frame and is 1 px taller, so it reaches under the
            // frame lines.
            Rectangle rect = new Rectangle((((int) base.origin.X) + base.marginLeft) - 1, ((int) base.origin.Y) + base.graphTitleSpace, base.nWidth * 4, base.nHeight + 1);
            graphics.FillRectangle(base.myBrush, rect);
        }

        /// <summary>
        /// Only the top and right edges are drawn here.
        /// </summary>
        private void DrawOutsideRect(Graphics graphics)
        {
            base.myPen.Color = base.multiProp.GraphDisplay.AxisColor;
            Point point2 = new Point((int) (base.origin.X + base.marginLeft), (int) (base.origin.Y + base.graphTitleSpace));
            Point point3 = new Point((int) ((base.origin.X + base.marginLeft) + (base.nWidth * 4)), (int) (base.origin.Y + base.graphTitleSpace));
            Point point4 = new Point((int) ((base.origin.X + base.marginLeft) + (base.nWidth * 4)), (int) (((base.origin.Y + base.graphTitleSpace) + base.nHeight) + 1f));
            SmoothingMode smoothingMode = graphics.SmoothingMode;
            // Anti-aliasing is turned off for crisp one-pixel lines, and the caller's mode is
            // restored afterward.
            graphics.SmoothingMode = SmoothingMode.None;
            graphics.DrawLine(base.myPen, point2, point3);
            graphics.DrawLine(base.myPen, point3, point4);
            graphics.SmoothingMode = smoothingMode;
        }

        private void DrawNote(Graphics g, DrawParams paramprops, string note)
        {
            SizeF size;
            base.myBrush.Color = paramprops.AxisColor;
            // Only the first newline splits the note. Each line is centred within one panel width,
            // and the shift goes negative when the text is wider than the panel.
            if (note.Contains("\n"))
            {
                SizeF lineSize = g.MeasureString(note.Substring(0, note.IndexOf("\n")), base.defaultFont);
                float shift = (base.nWidth - lineSize.Width) / 2f;
                // The first line sits about two line heights above the panel top and the second
                // about one, with small pixel nudges so they sit closer together.
                g.DrawString(note.Substring(0, note.IndexOf("\n")), base.defaultFont, base.myBrush, paramprops.Coord.X + shift, (paramprops.Coord.Y - (lineSize.Height * 2f)) + 5f);
                lineSize = g.MeasureString(note.Substring(note.IndexOf("\n") + 1), base.defaultFont);
                shift = (base.nWidth - lineSize.Width) / 2f;
                g.DrawString(note.Substring(note.IndexOf("\n") + 1), base.defaultFont, base.myBrush, paramprops.Coord.X + shift, (paramprops.Coord.Y - lineSize.Height) + 3f);
            }
            else
            {
                size = g.MeasureString(note, base.defaultFont);
                float shift = (base.nWidth - size.Width) / 2f;
                // A single-line note sits one line height above the panel top.
                g.DrawString(note, base.defaultFont, base.myBrush, paramprops.Coord.X + shift, paramprops.Coord.Y - size.Height);
            }
        }
    }
}
