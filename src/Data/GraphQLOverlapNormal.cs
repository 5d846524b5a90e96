/*
 * Lays out and paints several spectra as parallel horizontal strips stacked downward inside one
 * bordered rectangle, with no sideways shift. SetNewDrawprops clones the properties and zeroes
 * OverlapX before passing them to the base class, then fixes the shared graph size and the four
 * outline corners. Draw fills and borders the rectangle and keeps its outline for SetClips. It
 * then paints the spectra from the last index to the first, each one shiftHeight lower than the
 * one before. X-axis values are limited to selected graphs and Y values to a min/max scale. Notes
 * are drawn beside each graph or collected into one legend, chosen by multiProp.Type.
 */
namespace Calvetix.XB.Epma.Data {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using CoreLib;
    using DrawLib;
    using Props;
    using Service;

    /// <summary>
    /// Draws a multiple graph of overlapping parallel line segments.
    /// </summary>
    internal class GraphQLOverlapNormal : GraphQLOverlap {

        /// <summary>Graphics path member variable.</summary>
        private System.Drawing.Drawing2D.GraphicsPath grhPath = new System.Drawing.Drawing2D.GraphicsPath();

        /// <summary>Shows label object.</summary>
        private DrawLabel drawLabel;

        /// <summary>A member variable that contains annotation of sample record.</summary>
        private List<string> dictLabel;

        /// <summary>A member variable that contains the color of sample record.</summary>
        private List<Color> dictLabelColor;

        /// <summary>Sets new drawing properties.</summary>
        /// <param name="param">Overlapping multiple graph drawing properties.</param>
        /// <param name="drawProp">Multiple properties for drawing graph.</param>
        public override void SetNewDrawprops(DrawParams param, QLProps.MultiDisplaySettingsProp drawProp)
        {
            this.drawLabel = new DrawLabel();
            // These two lists are filled in step by Draw, so entry k of dictLabel always goes with
            // entry k of dictLabelColor.
            this.dictLabel = new List<string>();
            this.dictLabelColor = new List<Color>();

            //  Parallel so there is no overlap
            QLProps.MultiDisplaySettingsProp p = (QLProps.MultiDisplaySettingsProp)Base.PropsBase.Clone(drawProp);
            // Only the clone gets OverlapX 0; the caller's drawProp keeps its own value.
            p.MultiDisplay.OverlapX = 0;

            base.SetNewDrawprops(param, p);

            // CalcBoundryPoints must follow CalcGraphSize, because it reads the nHeight and
            // trimmed shiftHeight that CalcGraphSize leaves.
            this.CalcGraphSize();
            this.CalcBoundryPoints();
        }

        /// <summary>Calculates graph size.</summary>
        private void CalcGraphSize()
        {
            int rHeight = 0;
            if (Base.ServiceBase<ConfigService>.Provider.SysEnv.Option.QLQNMulti)
            {
                Font multiDefaultFont;
                if (multiProp.GraphDisplay.GraphFontSize > 0.0)   multiDefaultFont = new Font(this.defaultFont.FontFamily, multiProp.GraphDisplay.GraphFontSize);
                else multiDefaultFont = this.defaultFont;

                // Usable height excludes both title and bottom space. With Type true, two font
                // heights are also held back for each spectrum after the first. Example: height
                // 500, title 30, bottom 40, font height 14, four spectra gives 430 - 84 = 346.
                rHeight = this.height - this.graphTitleSpace - this.graphBottomspace;
                if (multiProp.Type) rHeight -= multiDefaultFont.Height * 2 * (multiProp.SpectrumDisp.Count - 1);
                if (multiDefaultFont != this.defaultFont) multiDefaultFont.Dispose();
            }
            else
            {
                rHeight = this.height - this.graphTitleSpace - this.graphBottomspace;
                if (multiProp.Type) rHeight -= this.defaultFont.Height * 2 * (multiProp.SpectrumDisp.Count - 1);
            }


            int rWidth = this.width - (this.marginLeft + this.marginRight);
            // shiftHeight is set here, after rHeight is known and before it is used in the cap
            // below.
            this.CalcShiftValues();
            int offsetWidth = 0;
            int offsetHeight = this.shiftHeight * (multiProp.SpectrumDisp.Count - 1);

            // The whole vertical shift is held to about half of rHeight. Example: shiftHeight 42,
            // four spectra gives offsetHeight 126, and 126 - 173 is negative, so nothing is
            // trimmed. When trimming happens, integer division rounds the cut down, and the Count
            // > 1 test keeps the divisor non-zero.
            int space = offsetHeight - rHeight / 2;
            if (space > 0 && multiProp.SpectrumDisp.Count > 1) {
                this.shiftHeight -= space / (multiProp.SpectrumDisp.Count - 1);
                offsetHeight = this.shiftHeight * (multiProp.SpectrumDisp.Count - 1);
                offsetHeight = Math.Max(offsetHeight, 0);
            }

            // offsetWidth stays 0, so every strip spans the full usable width; nHeight is the
            // height of one strip.
            this.nWidth = rWidth - offsetWidth;
            this.nHeight = rHeight - offsetHeight;
        }

        /// <summary>Calculates boundary points.</summary>
        private void CalcBoundryPoints() {
            // The corners are 0 bottom-left, 1 top-left, 2 top-right and 3 bottom-right. The
            // bottom lies at title + nHeight + (n - 1) * shiftHeight; with title 30, nHeight 220
            // and shift 42 for four spectra, that is origin.Y + 376. The int casts drop any
            // fraction of origin.
            graphBoundryPoints = new PointF[4];
            this.graphBoundryPoints[0].X = (int)(this.origin.X + this.marginLeft);
            this.graphBoundryPoints[1].X = (int)(this.origin.X + this.marginLeft);
            this.graphBoundryPoints[2].X = (int)(this.origin.X + this.marginLeft + this.nWidth);
            this.graphBoundryPoints[3].X = (int)(this.origin.X + this.marginLeft + this.nWidth);

            this.graphBoundryPoints[0].Y = (int)(this.origin.Y + this.graphTitleSpace + this.nHeight + this.shiftHeight * (multiProp.SpectrumDisp.Count - 1));
            this.graphBoundryPoints[1].Y = (int)(this.origin.Y + this.graphTitleSpace);
            this.graphBoundryPoints[2].Y = (int)(this.origin.Y + this.graphTitleSpace);
            this.graphBoundryPoints[3].Y = (int)(this.origin.Y + this.graphTitleSpace + this.nHeight + this.shiftHeight * (multiProp.SpectrumDisp.Count - 1));
        }

        /// <summary>Calculates the shift values.</summary>
        private void CalcShiftValues() {
            // The font choice follows GraphFontSize only with the QLQNMulti option on and a
            // positive size. Example: font height 14, OverlapY 2 gives shiftHeight = 28 + 14 = 42.
            if (Base.ServiceBase<ConfigService>.Provider.SysEnv.Option.QLQNMulti)
            {
                Font multiDefaultFont;
                if (multiProp.GraphDisplay.GraphFontSize > 0.0)   multiDefaultFont = new Font(this.defaultFont.FontFamily, multiProp.GraphDisplay.GraphFontSize);
                else multiDefaultFont = this.defaultFont;
                this.shiftHeight = multiDefaultFont.Height * 2 + (multiDefaultFont.Height * multiProp.MultiDisplay.OverlapY) / 2;
                if (multiDefaultFont != this.defaultFont) multiDefaultFont.Dispose();
            }
            else
            {
                this.shiftHeight = this.defaultFont.Height * 2 + (this.defaultFont.Height * multiProp.MultiDisplay.OverlapY) / 2;
            }
        }

        /// <summary>Draws the specified width.</summary>
        /// <param name="g">Graphics</param>
        /// <param name="width">width</param>
        /// <param name="height">higth</param>
        public void Draw(Graphics g, int width, int height) {
            // With no data, nothing is drawn at all, including labels and legend.
            if (this.dataList.Count == 0) return;

            // The offsets start at 0 and grow with each step, so the last spectrum sits at the top
            // and spectrum 0 is lowest.
            int xOffset = 0;
            int yOffset = 0;

            if (!multiProp.Type) {
                this.dictLabel.Clear();
                this.dictLabelColor.Clear();
            }

            // Fill in the graph
            this.DrawInnerRect(g);

            this.DrawOutsideRect(g);

            // Set the clip path to paint
            PointF[] acceptPoints = new PointF[this.graphBoundryPoints.Length + 1];
            for (int i = 0; i < this.graphBoundryPoints.Length; i++) {
                acceptPoints[i] = this.graphBoundryPoints[i];
            }
            // Point 0 is repeated so the clip polygon is explicitly closed.
            acceptPoints[acceptPoints.Length - 1] = this.graphBoundryPoints[0];

            // * Generate a graph area path
            this.grhPath.Reset();
            // grhPath is reset first so repeated Draw calls do not pile up polygons in the path
            // that SetClips uses.
            this.grhPath.AddPolygon(acceptPoints);

            Font multiDefaultFont = this.defaultFont;
            // This font only feeds the XaxisOffset sum. It is made once before the loop and
            // disposed after it, only when newly created.
            if (Base.ServiceBase<ConfigService>.Provider.SysEnv.Option.QLQNMulti)
            {
                if (multiProp.GraphDisplay.GraphFontSize > 0.0)   multiDefaultFont = new Font(this.defaultFont.FontFamily, multiProp.GraphDisplay.GraphFontSize);
                else multiDefaultFont = this.defaultFont;
            }

            // * Create graph including the origin point for measuring mouse points
            for (int i = multiProp.SpectrumDisp.Count - 1; i >= 0; i--) {
                DrawParams param = new DrawParams();
                param.Coord.X = (int)(this.origin.X + this.marginLeft + xOffset);
                param.Coord.Y = (int)(this.origin.Y + yOffset + this.graphTitleSpace);
                param.Coord.Width = this.nWidth;
                param.Coord.Height = this.nHeight;
                param.GraphicsPath = new GraphicsPathProp();
                param.GraphicsPath.SetPoint(acceptPoints);
                // Only the top strip, or every strip when Type is true, gets an XaxisOffset; the
                // rest hide their X values. Example: four spectra, font height 14, shift 42 gives
                // 0 * 28 + 3 * 42 = 126 for i = 3 and 3 * 28 + 0 = 84 for i = 0.
                if (multiProp.Type || i == multiProp.SpectrumDisp.Count - 1) {
                    if (Base.ServiceBase<ConfigService>.Provider.SysEnv.Option.QLQNMulti)
                    {
                        param.XaxisOffset = (multiProp.SpectrumDisp.Count - 1 - i) * (multiDefaultFont.Height * 2) + i * this.shiftHeight;
                    }
                    else
                    {
                        param.XaxisOffset = (multiProp.SpectrumDisp.Count - 1 - i) * (this.defaultFont.Height * 2) + i * this.shiftHeight;
                    }
                }
                else {
                    param.XValueDisplay = DrawLib.Required.Unnecessary;
                }

                param.AxisColor   = (multiProp.GraphDisplay.UseLineColor)? multiProp.SpectrumDisp[i].SpectrumLineColor : multiProp.GraphDisplay.AxisColor;
                param.LineColor   = multiProp.SpectrumDisp[i].SpectrumLineColor;
                param.LineStyle   = multiProp.SpectrumDisp[i].SpectrumLineStyle;
                param.PeakColor   = multiProp.SpectrumDisp[i].PeakLabelColor;
                param.PeakFontSize= multiProp.SpectrumDisp[i].PeakLabelFontSize;

                param.YMax = multiProp.SpectrumDisp[i].IntensityFS;
                param.YMin = multiProp.SpectrumDisp[i].IntensityBG;

                // Every strip hides its first, middle and last Y values. A min/max scale is
                // requested only when the Y scale is not logarithmic.
                param.YLastValue = DrawLib.Required.Unnecessary;
                param.YMiddleValue = DrawLib.Required.Unnecessary;
                param.YFirstValue = DrawLib.Required.Unnecessary;

                if (multiProp.CommonSetting.Log == false) {
                    param.DrawMinMaxScale = DrawLib.MinMaxScaleOnly.Yes;
                }
                if (Base.ServiceBase<ConfigService>.Provider.SysEnv.Option.QLQNMulti)
                {
                    param.SpectrumLineWidth = multiProp.GraphDisplay.SpectrumLineWidth;
                    // With QLQNMulti on, the axis color always becomes the line color, overriding
                    // UseLineColor. DefaultFontHeight is written into the shared multiProp before
                    // the base draw.
                    param.AxisColor = multiProp.SpectrumDisp[i].SpectrumLineColor;
                    multiProp.DefaultFontHeight = (int)multiProp.GraphDisplay.GraphFontSize;
                }

                this.Draw(g, width, height, i, param);

                string note = string.Empty;
                // With OptionalInfo.Cond set, a second line "end - start" in UnitX is appended to
                // the note.
                if (multiProp.OptionalInfo.Cond) {
                    note = multiProp.SpectrumDisp[i].Note
                            + "\n"
							+ multiProp.SpectrumDisp[i].WavelengthEnd.ToValueString(multiProp.CommonSetting.UnitX)
                            + " - "
                            + multiProp.SpectrumDisp[i].WavelengthStart.ToValueString(multiProp.CommonSetting.UnitX);
                }
                else {
                    note = multiProp.SpectrumDisp[i].Note;
                }

                // Legend entries are added in drawing order, so the last spectrum comes first in
                // the legend.
                if (!multiProp.Type) {
                    this.dictLabel.Add(note);
                    this.dictLabelColor.Add(multiProp.SpectrumDisp[i].SpectrumLineColor);
                }
                else {
                    this.DrawNote(g, param, note);
                }

                // Each step moves the next strip down one shiftHeight; xOffset adds shiftWidth,
                // which this class does not assign.
                xOffset += this.shiftWidth;
                yOffset += this.shiftHeight;
            }

            if (multiDefaultFont != this.defaultFont) multiDefaultFont.Dispose();

            // Graph intensity label
            this.DrawIntensityUnitLabel(g);

            // DrawWavelengthLabel
            this.DrawWavelengthUnitLabel(g, 1);

            // Draw Note
            if (!multiProp.Type) {
                // The legend is drawn once, after all strips, from the lists collected in the
                // loop.
                this.DrawNote(g, width, height);
            }
        }

        /// <summary>Draws the wavelength unit label.</summary>
        /// <param name="g">Graphics</param>
        /// <param name="graphnum">The number of graphs</param>
        /// <remarks>in the (branch) horizontal direction / (parallel) time axis direction
        /// "wavelength graph property (display of wavelength axis title) = No" when there is no problem in wavelength unit drawing
        /// "wavelength graph property (display of wavelength axis title) = Yes" when it is necessary regardless of whether the wavelength unit is drawn or not
        /// When the distinction item is parallel, the graph count is adjusted to 1 </remarks>
        protected void DrawWavelengthUnitLabel(Graphics g, int graphnum) {
            myBrush.Color = multiProp.GraphDisplay.AxisColor;
            Font multiDefaultFont;
            if (multiProp.GraphDisplay.GraphFontSize > 0.0)   multiDefaultFont = new Font(this.defaultFont.FontFamily, multiProp.GraphDisplay.GraphFontSize);
            else multiDefaultFont = this.defaultFont;
            SizeF size = g.MeasureString(this.wavelenLable, multiDefaultFont);

            // The text is centred across nWidth * graphnum. Example: nWidth 500, text width 80,
            // graphnum 1 gives xOff 210.
            int xOff = (nWidth * graphnum - (int)size.Width) / 2;

            // Here height is the field, so the label sits two font heights below the top of the
            // bottom space.
            g.DrawString(this.wavelenLable, multiDefaultFont, myBrush, new PointF(this.origin.X + this.marginLeft + xOff, this.origin.Y + height - graphBottomspace + (multiDefaultFont.Height * 2)));
            if (multiDefaultFont != this.defaultFont) multiDefaultFont.Dispose();
        }
        /// <summary>Draws the intensity unit label.</summary>
        /// <param name="g">Graphics</param>
        protected override void DrawIntensityUnitLabel(Graphics g) {
            System.Drawing.Drawing2D.GraphicsState state = g.Save();

            // Retrieve the character size
            Font multiDefaultFont;
            if (multiProp.GraphDisplay.GraphFontSize > 0.0)   multiDefaultFont = new Font(this.defaultFont.FontFamily, multiProp.GraphDisplay.GraphFontSize);
            else multiDefaultFont = this.defaultFont;
            SizeF size = g.MeasureString(this.intensityLable, multiDefaultFont);

            // This is half the whole stack height plus half the text length. Example: nHeight 220,
            // shift 42, four spectra, text 80 wide gives 173 + 40 = 213.
            int yOffset = (int)(((float)this.nHeight + this.shiftHeight * (multiProp.SpectrumDisp.Count - 1)) / 2 + size.Width / 2);

            // Rotate number axis title
            g.TranslateTransform(this.origin.X + this.marginLeft / 2, this.origin.Y + graphTitleSpace);
            // After translating to the top of the stack, the 270-degree turn makes the drawing x
            // axis point up and y point right. Drawing at (-yOffset, -marginLeft / 3) therefore
            // starts the text yOffset below the top and runs it upward, centred on the stack. With
            // marginLeft 60 it starts origin.X + 10 from the left.
            g.RotateTransform(270);

            myBrush.Color = multiProp.GraphDisplay.AxisColor;
            g.DrawString(this.intensityLable, multiDefaultFont, myBrush, -yOffset, -this.marginLeft / 3);
            if (multiDefaultFont != this.defaultFont) multiDefaultFont.Dispose();

            // Restoring the saved state removes the translation and rotation.
            g.Restore(state);
        }


        /// <summary>Sets the clips.</summary>
        /// <param name="g">Graphics</param>
        public override void SetClips(Graphics g) {
            g.SetClip(this.grhPath);
        }

        /// <summary> Fills in the inner graph.</summary>
        /// <param name="graphics">Graphics</param>
        private void DrawInnerRect(Graphics graphics) {
            myBrush.Color = multiProp.GraphDisplay.GraphInBkgColor;
            // The extra pixel of height matches the border's bottom edge, which also sits one
            // pixel lower.
            Rectangle rect = new Rectangle((int)this.origin.X + this.marginLeft, (int)this.origin.Y + this.graphTitleSpace, this.nWidth, this.nHeight + (multiProp.SpectrumDisp.Count - 1) * this.shiftHeight + 1);
            graphics.FillRectangle(this.myBrush, rect);
        }

        /// <summary> Draws the border around the graph.</summary>
        /// <param name="graphics">Graphics</param>
        private void DrawOutsideRect(Graphics graphics)
        {
            myPen.Color = multiProp.GraphDisplay.AxisColor;
            // The four corners match CalcBoundryPoints, including the one-pixel drop at the
            // bottom.
            Point point1 = new Point((int)(origin.X + marginLeft), (int)(origin.Y + graphTitleSpace + (nHeight + (multiProp.SpectrumDisp.Count - 1) * shiftHeight) + 1));
            Point point2 = new Point((int)(origin.X + marginLeft), (int)(origin.Y + graphTitleSpace));
            Point point3 = new Point((int)(origin.X + marginLeft + nWidth), (int)(origin.Y + graphTitleSpace));
            Point point4 = new Point((int)(origin.X + marginLeft + nWidth), (int)(origin.Y + graphTitleSpace + (nHeight + (multiProp.SpectrumDisp.Count - 1) * shiftHeight) + 1));

            // Temporarily turn off anti-aliasing
            System.Drawing.Drawing2D.SmoothingMode preMode = graphics.SmoothingMode;
            // The border is drawn with anti-aliasing off, and the previous mode is restored so
            // later drawing keeps the caller's smoothing.
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            graphics.DrawLine(myPen, point1, point2);
            graphics.DrawLine(myPen, point2, point3);
            graphics.DrawLine(myPen, point3, point4);
            graphics.DrawLine(myPen, point4, point1);
            graphics.SmoothingMode = preMode;
        }

		/// <summary>Draws the note.</summary>
		/// <param name="g">Graphics</param>
		/// <param name="param">parameter</param>
		/// <param name="note">Sample record</param>
		private void DrawNote(Graphics g, DrawParams param, string note) {
            this.myBrush.Color = param.AxisColor;
            Font multiDefaultFont;
            if (multiProp.GraphDisplay.GraphFontSize > 0.0)   multiDefaultFont = new Font(this.defaultFont.FontFamily, multiProp.GraphDisplay.GraphFontSize);
            else multiDefaultFont = this.defaultFont;
            // The measured height centres the note, including a two-line note, on the strip's
            // bottom edge. It is placed one default-font size to the right of the strip.
            SizeF size = g.MeasureString(note, multiDefaultFont);
            g.DrawString(note, multiDefaultFont, this.myBrush, param.Coord.X + this.nWidth + (int)this.defaultFont.Size, param.Coord.Y + this.nHeight - size.Height / 2);
            if (multiDefaultFont != this.defaultFont) multiDefaultFont.Dispose();
        }

		/// <summary>Draws the note.</summary>
		/// <param name="width">width</param>
		/// <param name="height">higth</param>
		/// <param name="g">Graphics</param>
		private void DrawNote(Graphics g, int width, int height) {
            PointF point = new PointF();
            // The legend box's left edge is the right edge of the drawing area minus nWidth, one
            // default-font height below the title. DrawLabel places the entries upper-right within
            // an nWidth by nHeight region.
            point.X = this.origin.X + this.width - (this.marginRight + this.nWidth);
            point.Y = this.origin.Y + this.graphTitleSpace + this.defaultFont.Height;
            this.drawLabel.SetOrigin(point, this.nWidth, this.nHeight);
            this.drawLabel.SetLabel(this.dictLabel, this.dictLabelColor, DrawLib.Alignment.UpperRight, DrawLib.Direction.Horizontal);
            this.drawLabel.SetLineRequest(DrawLib.Required.Necessary);
            this.drawLabel.SetBorderRequest(DrawLib.Required.Necessary);
            this.drawLabel.Draw(g, width, height);
        }
    }
}
