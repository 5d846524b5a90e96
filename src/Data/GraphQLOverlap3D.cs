/*
 * Lays out and paints several spectra as an oblique stack, each graph shifted right and up from
 * the one before, so the set looks three-dimensional. SetNewDrawprops must run before Draw. It
 * computes the per-graph shift, trims it so the whole shift stays near half the drawable area,
 * derives the common graph size, and builds a six-point outline. Draw fills and borders that
 * outline and keeps it as the path that SetClips clips to. It then paints the spectra from the
 * last index to the first, each one shift closer to the front. Notes go either beside each graph
 * or into one shared legend, chosen by multiProp.Type, and the graph origins are joined by a line.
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
    /// Draws and prints multiple graph of overlapping line segments in 3D.
    /// </summary>
    internal class GraphQLOverlap3D : GraphQLOverlap {

        /// <summary>Graphics path member variable.</summary>
        private System.Drawing.Drawing2D.GraphicsPath grhPath = new System.Drawing.Drawing2D.GraphicsPath();

        /// <summary>Shows label object.</summary>
        private DrawLabel drawLabel;

        /// <summary>A member variable that contains annotation of sample record.</summary>
        private List<string> dictLabel;

        /// <summary>A member variable that contains the color of sample record.</summary>
        private List<Color> dictLabelColor;

        /// <summary>The origin points.</summary>
        private PointF[] _originPoints;

        /// <summary>Sets the new graph attributes.</summary>
        /// <param name="param">Overlapping multiple graph drawing propeties.</param>
        /// <param name="drawProp">Multiple properties for drawing graph.</param>
        public override void SetNewDrawprops(DrawParams param, QLProps.MultiDisplaySettingsProp drawProp) {
            // Drawn label
            this.drawLabel = new DrawLabel();
            // These two lists are filled in step by Draw, one entry per spectrum, so entry k of
            // dictLabel always goes with entry k of dictLabelColor.
            this.dictLabel = new List<string>();
            this.dictLabelColor = new List<Color>();


            // Get graph size
            this._originPoints = new PointF[drawProp.SpectrumDisp.Count];

            // _originPoints holds one slot per spectrum, and Draw fills slot i with graph i's
            // bottom-left corner.
            base.SetNewDrawprops(param, drawProp);
            // The order is needed: CalcGraphSize trims the shifts that CalcShiftValues sets, and
            // Calc3DBoundryPoints uses those trimmed shifts together with the nWidth and nHeight
            // that CalcGraphSize leaves.
            this.CalcShiftValues();
            this.CalcGraphSize();
            this.Calc3DBoundryPoints();
        }

        /// <summary>Calculates the shift values.</summary>
        private void CalcShiftValues() {
            // With the QLQNMulti option on, the shift follows GraphFontSize when it is positive
            // and the default font otherwise; with it off, the default font is always used.
            // Example: MaxIntLength 40, font size 9, OverlapX 2 gives shiftWidth = 40 + 18 + 9 =
            // 67; font height 14, OverlapY 1 gives shiftHeight = 28 + 7 = 35.
            if (Base.ServiceBase<ConfigService>.Provider.SysEnv.Option.QLQNMulti)
            {
                float graphFontSize;
                if (multiProp.GraphDisplay.GraphFontSize > 0.0)   graphFontSize = multiProp.GraphDisplay.GraphFontSize;
                else graphFontSize = this.defaultFont.Size;
                Font multiDefaultFont;
                if (multiProp.GraphDisplay.GraphFontSize > 0.0)   multiDefaultFont = new Font(this.defaultFont.FontFamily, multiProp.GraphDisplay.GraphFontSize);
                else multiDefaultFont = this.defaultFont;
                this.shiftWidth = multiProp.MaxIntLength + (int)graphFontSize * 2 + (int)graphFontSize * multiProp.MultiDisplay.OverlapX / 2;
                this.shiftHeight = multiDefaultFont.Height * 2 + (multiDefaultFont.Height * multiProp.MultiDisplay.OverlapY) / 2;
                // The font is disposed only when it was created above; the shared default font is
                // left untouched.
                if (multiDefaultFont != this.defaultFont) multiDefaultFont.Dispose();
            }
            else
            {
                this.shiftWidth = multiProp.MaxIntLength + (int)this.defaultFont.Size * 2 + (int)this.defaultFont.Size * multiProp.MultiDisplay.OverlapX / 2;
                this.shiftHeight = this.defaultFont.Height * 2 + (this.defaultFont.Height * multiProp.MultiDisplay.OverlapY) / 2;
            }
        }

        /// <summary>Calculates graph size.</summary>
        private void CalcGraphSize() {
            // The title space is taken out here, but the bottom space is only subtracted from
            // nHeight. The vertical cap below is therefore measured against half of height minus
            // title.
            int rHeight = this.height - this.graphTitleSpace;

            int rWidth = this.width - (this.marginLeft + this.marginRight);

            // X direction offset
            int offsetWidth = this.shiftWidth * (multiProp.SpectrumDisp.Count - 1);

            // The whole horizontal shift is held to about half the usable width. Example: rWidth
            // 500, four graphs, shiftWidth 100 gives offsetWidth 300 and space 50. The shift drops
            // by 50 / 3 = 16 to 84, giving offsetWidth 252. The Count > 1 test keeps the divisor
            // non-zero.
            int space = offsetWidth - rWidth / 2;
            if (space > 0 && multiProp.SpectrumDisp.Count > 1) {
                // Integer division truncates the cut, so the trimmed total can remain a few pixels
                // above the half (252 against 250 above). Math.Max keeps the total offset from
                // going negative if the shift itself turns negative.
                this.shiftWidth -= space / (multiProp.SpectrumDisp.Count - 1);
                offsetWidth = this.shiftWidth * (multiProp.SpectrumDisp.Count - 1);
                offsetWidth = Math.Max(offsetWidth, 0);
            }

            // Y direction offset
            int offsetHeight = this.shiftHeight * (multiProp.SpectrumDisp.Count - 1);

            // Same cap in the vertical direction, against half of rHeight.
            space = offsetHeight - rHeight / 2;
            if (space > 0 && multiProp.SpectrumDisp.Count > 1) {
                this.shiftHeight -= space / (multiProp.SpectrumDisp.Count - 1);
                offsetHeight = this.shiftHeight * (multiProp.SpectrumDisp.Count - 1);
                offsetHeight = Math.Max(offsetHeight, 0);
            }

            // nWidth and nHeight are the size of one graph, shared by all spectra. The stack spans
            // nWidth + offsetWidth across and nHeight + offsetHeight down.
            this.nWidth = rWidth - offsetWidth;
            this.nHeight = rHeight - offsetHeight - this.graphBottomspace;
        }

        /// <summary>Calculates boundary points for 3D graph.</summary>
        private void Calc3DBoundryPoints() {
            // The outline runs clockwise. Point 0 is the front graph's bottom-left, 1 its
            // top-left, 2 the back graph's top-left, 3 its top-right, 4 its bottom-right, and 5
            // the front graph's bottom-right. The front graph is spectrum 0 with no offset; the
            // back graph is the last spectrum at full offset.
            graphBoundryPoints = new PointF[6];

            graphBoundryPoints[0].X = this.origin.X + marginLeft;
            graphBoundryPoints[1].X = this.origin.X + marginLeft;
            graphBoundryPoints[2].X = this.origin.X + marginLeft + this.shiftWidth * (multiProp.SpectrumDisp.Count - 1);
            graphBoundryPoints[3].X = this.origin.X + marginLeft + this.shiftWidth * (multiProp.SpectrumDisp.Count - 1) + this.nWidth;
            graphBoundryPoints[4].X = this.origin.X + marginLeft + this.shiftWidth * (multiProp.SpectrumDisp.Count - 1) + this.nWidth;
            graphBoundryPoints[5].X = this.origin.X + marginLeft + this.nWidth;

            // The + 1 on points 0 and 5 lets the fill and clip region reach one pixel below the
            // front baseline.
            graphBoundryPoints[0].Y = this.origin.Y + this.height - graphBottomspace + 1;
            graphBoundryPoints[1].Y = this.origin.Y + this.height - graphBottomspace - this.nHeight;
            graphBoundryPoints[2].Y = this.origin.Y + this.height - graphBottomspace - this.shiftHeight * (multiProp.SpectrumDisp.Count - 1) - this.nHeight;
            graphBoundryPoints[3].Y = this.origin.Y + this.height - graphBottomspace - this.shiftHeight * (multiProp.SpectrumDisp.Count - 1) - this.nHeight;
            graphBoundryPoints[4].Y = this.origin.Y + this.height - graphBottomspace - this.shiftHeight * (multiProp.SpectrumDisp.Count - 1);
            graphBoundryPoints[5].Y = this.origin.Y + this.height - graphBottomspace + 1;
        }

        /// <summary>Draws the specified width.</summary>
        /// <param name="g">Graphics</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        public void Draw(Graphics g, int width, int height) {
            // An empty dataList skips the graphs and unit labels, but the legend and origin line
            // below still run.
            if (this.dataList.Count != 0) {
                // The offsets start at the full stack shift for the last spectrum and fall by one
                // shift per step, reaching 0 for spectrum 0.
                int xOffset = this.shiftWidth * (multiProp.SpectrumDisp.Count - 1);
                int yOffset = this.shiftHeight * (multiProp.SpectrumDisp.Count - 1);

                // The legend lists are emptied only when notes go into a shared legend (Type
                // false); with Type true each note is drawn beside its graph instead.
                if (!multiProp.Type) {
                    this.dictLabel.Clear();
                    this.dictLabelColor.Clear();
                }

                // Fill in the graph
                this.DrawInnerRect(g);

                // Graph · Deco
                this.Draw3DBorder(g);

                // Set the clip path to paint
                PointF[] acceptPoints = new PointF[this.graphBoundryPoints.Length + 1];
                for (int i = 0; i < this.graphBoundryPoints.Length; i++) {
                    acceptPoints[i] = this.graphBoundryPoints[i];
                }
                // Point 0 is repeated at the end so the polygon copy is explicitly closed.
                acceptPoints[acceptPoints.Length - 1] = this.graphBoundryPoints[0];

                // * Generate a graph area path
                grhPath.Reset();
                // grhPath is reset before adding the polygon, so repeated Draw calls do not pile
                // up polygons in the path that SetClips uses.
                grhPath.AddPolygon(acceptPoints);

                // * Create graph including the origin point for measuring mouse points
                for (int i = multiProp.SpectrumDisp.Count - 1; i >= 0; i--) {
                    // The loop runs from the last index down to 0, so spectrum 0 is painted last
                    // and lies in front, over the graphs drawn before it.
                    DrawParams param = new DrawParams();
                    param.Coord.X = (int)(this.origin.X + this.marginLeft + xOffset);
                    // Coord.Y is the top of graph i. Example: height 400, yOffset 70, nHeight 200,
                    // bottom space 40 gives origin.Y + 90.
                    param.Coord.Y = (int)(this.origin.Y + (this.height - yOffset) - this.nHeight - this.graphBottomspace);
                    param.Coord.Width = this.nWidth;
                    param.Coord.Height = this.nHeight;
                    param.GraphicsPath = new GraphicsPathProp();
                    // Every graph gets the whole six-point outline as its path, not only its own
                    // rectangle.
                    param.GraphicsPath.SetPoint(acceptPoints);
                    param.XaxisOffset = 0;

                    param.AxisColor   = (multiProp.GraphDisplay.UseLineColor)? multiProp.SpectrumDisp[i].SpectrumLineColor : multiProp.GraphDisplay.AxisColor;
                    param.LineColor   = multiProp.SpectrumDisp[i].SpectrumLineColor;
                    param.LineStyle   = multiProp.SpectrumDisp[i].SpectrumLineStyle;
                    param.PeakColor   = multiProp.SpectrumDisp[i].PeakLabelColor;
                    param.PeakFontSize= multiProp.SpectrumDisp[i].PeakLabelFontSize;

                    param.YMax = multiProp.SpectrumDisp[i].IntensityFS;
                    param.YMin = multiProp.SpectrumDisp[i].IntensityBG;

                    param.IntUnit = multiProp.CommonSetting.UnitY.ToString();

                    // With QLQNMulti on, the axis color always becomes the line color, replacing
                    // the UseLineColor choice above. DefaultFontHeight is also written into the
                    // shared multiProp before the base draw.
                    if (Base.ServiceBase<ConfigService>.Provider.SysEnv.Option.QLQNMulti)
                    {
                        param.SpectrumLineWidth = multiProp.GraphDisplay.SpectrumLineWidth;
                        param.AxisColor = multiProp.SpectrumDisp[i].SpectrumLineColor;
                        multiProp.DefaultFontHeight = (int)multiProp.GraphDisplay.GraphFontSize;
                    }

                    this.Draw(g, width, height, i, param);

                    string note = string.Empty;
                    // With OptionalInfo.Cond set, the note gains a second line "end - start", both
                    // wavelengths formatted in UnitX.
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

                    // Legend entries are added in drawing order, so the legend lists the last
                    // spectrum first.
                    if (!multiProp.Type) {
                        this.dictLabel.Add(note);
                        this.dictLabelColor.Add(multiProp.SpectrumDisp[i].SpectrumLineColor);
                    }
                    else {
                        this.DrawNote(g, param, note);
                    }

                    // ShiftValue
                    xOffset -= this.shiftWidth;
                    yOffset -= this.shiftHeight;

                    // Slot i gets the bottom-left corner of graph i, which is the point its
                    // baseline starts from.
                    this._originPoints[i] = new PointF(param.Coord.X, param.Coord.Y + param.Coord.Height);
                }

                // Graph intensity label
                this.DrawIntensityUnitLabel(g);
                // Graph wavelength label
                this.DrawWavelengthUnitLabel(g, 1);
            }

            // Draw Note
            if (!multiProp.Type) {
                // The legend is drawn once, after all graphs, from the lists collected in the
                // loop.
                this.DrawNote(g, width, height);
            }

            // Connect the origins of the graphs
            if (this._originPoints.Length > 1) {
                // The polyline from spectrum 0's corner to the last one's forms the slanted depth
                // axis. It needs at least two points.
                this.myPen.Color = multiProp.GraphDisplay.AxisColor;
                g.DrawLines(this.myPen, this._originPoints);
            }
        }

        /// <summary>Sets the clips.</summary>
        /// <param name="g">Graphics</param>
        public override void SetClips(Graphics g) {
            // The clip follows the outline from the latest Draw; before the first Draw the path is
            // empty.
            g.SetClip(this.grhPath);
        }

        /// <summary>Draws the inner rect.</summary>
        /// <param name="graphics">Graphics</param>
        private void DrawInnerRect(Graphics graphics) {
            this.myBrush.Color = multiProp.GraphDisplay.GraphInBkgColor;
            // The background is filled over the six-point outline rather than a rectangle, so the
            // stair-shaped stack area is covered.
            graphics.FillPolygon(this.myBrush, this.graphBoundryPoints);
        }

        /// <summary>Draws the three d border.</summary>
        /// <param name="graphics">Graphics</param>
        private void Draw3DBorder(Graphics graphics) {
            this.myPen.Color = multiProp.GraphDisplay.AxisColor;
            // Only edges 1–2, 2–3, 3–4 and 4–5 are stroked here; edges 5–0 and 0–1 are not.
            graphics.DrawLine(this.myPen, this.graphBoundryPoints[1], this.graphBoundryPoints[2]);

            // Temporarily turn off anti-aliasing
            System.Drawing.Drawing2D.SmoothingMode preMode = graphics.SmoothingMode;
            // The back graph's top and right edges are drawn with anti-aliasing off. The previous
            // mode is restored afterwards so later drawing keeps the caller's smoothing.
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            graphics.DrawLine(this.myPen, this.graphBoundryPoints[2], this.graphBoundryPoints[3]);
            graphics.DrawLine(this.myPen, this.graphBoundryPoints[3], this.graphBoundryPoints[4]);
            graphics.SmoothingMode = preMode;

            graphics.DrawLine(this.myPen, this.graphBoundryPoints[4], this.graphBoundryPoints[5]);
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
            // The note starts one default-font size to the right of the graph, and its top is half
            // a default-font height above the graph bottom. These offsets use the default font
            // even when the text uses the sized font.
            g.DrawString(note, multiDefaultFont, this.myBrush, new PointF(param.Coord.X + this.nWidth + (int)this.defaultFont.Size, param.Coord.Y + this.nHeight - this.defaultFont.Height / 2));
            if (multiDefaultFont != this.defaultFont) multiDefaultFont.Dispose();
        }

        /// <summary>Draws the note.</summary>
        /// <param name="g">Graphics</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        private void DrawNote(Graphics g, int width, int height) {
            PointF point = new PointF();
            // The legend box's left edge is the right edge of the drawing area minus nWidth, one
            // default-font height below the title space. DrawLabel then places the entries
            // upper-right within an nWidth by nHeight region.
            point.X = this.origin.X + this.width - (this.marginRight + this.nWidth);
            point.Y = this.origin.Y + graphTitleSpace + defaultFont.Height;
            this.drawLabel.SetOrigin(point, this.nWidth, this.nHeight);
            this.drawLabel.SetLabel(this.dictLabel, this.dictLabelColor, DrawLib.Alignment.UpperRight, DrawLib.Direction.Horizontal);
            this.drawLabel.SetLineRequest(DrawLib.Required.Necessary);
            this.drawLabel.SetBorderRequest(DrawLib.Required.Necessary);
            this.drawLabel.Draw(g, width, height);
        }

        /// <summary>Draws the wavelength unit label.</summary>
        /// <param name="g">Graphics</param>
        /// <param name="graphnum">The number of graphs</param>
        /// <remarks>
        /// "Wavelength graph property (to show wavelength axis title) = No" when there is no problem in drawing of Wavelega length unit,
        /// "Wavelength graph property (to show wavelength axis title) = Yes" when it is necessary regardless of whether drawing of Wavelga length unit or not,
        /// Because it is a function that overrides the basic function that draws in units adjusted graph count count to 1, the overlapping graph does not require an argument.
        /// </remarks>
        protected override void DrawWavelengthUnitLabel(Graphics g, int graphnum) {
            myBrush.Color = multiProp.GraphDisplay.AxisColor;
            Font multiDefaultFont;
            if (multiProp.GraphDisplay.GraphFontSize > 0.0)   multiDefaultFont = new Font(this.defaultFont.FontFamily, multiProp.GraphDisplay.GraphFontSize);
            else multiDefaultFont = this.defaultFont;
            // The label box spans the front graph's width, from point 0 to point 5. It starts two
            // font heights below the front bottom edge, is graphBottomspace tall, and the text is
            // centred horizontally.
            RectangleF rect = new RectangleF(this.graphBoundryPoints[0].X, this.graphBoundryPoints[0].Y + multiDefaultFont.Height * 2, this.graphBoundryPoints[5].X - this.graphBoundryPoints[0].X, this.graphBottomspace);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;

            g.DrawString(this.wavelenLable, multiDefaultFont, this.myBrush, rect, format);
            format.Dispose();
            if (multiDefaultFont != this.defaultFont) multiDefaultFont.Dispose();
        }

        /// <summary>Draws the intensity unit label.</summary>
        /// <param name="g">Graphics</param>
        protected void DrawIntensityUnitLabel(Graphics g) {
            myBrush.Color = multiProp.GraphDisplay.AxisColor;
            Font multiDefaultFont;
            if (multiProp.GraphDisplay.GraphFontSize > 0.0)   multiDefaultFont = new Font(this.defaultFont.FontFamily, multiProp.GraphDisplay.GraphFontSize);
            else multiDefaultFont = this.defaultFont;
            SizeF size = g.MeasureString(this.intensityLable, multiDefaultFont);

            System.Drawing.Drawing2D.GraphicsState state = g.Save();

            // Rotate number axis title
            g.RotateTransform(270, System.Drawing.Drawing2D.MatrixOrder.Append);
            // Both transforms are appended, so the rotation acts first and the translation moves
            // the result. Text drawn at (0, 0) then runs upward from x = marginLeft / 5 and y =
            // midpoint of the front left edge plus half the text length. Example: point 0 Y 341,
            // point 1 Y 141, text 80 wide gives y = 241 + 40 = 281, centred on 241.
            g.TranslateTransform(this.marginLeft / 5, (this.graphBoundryPoints[0].Y + this.graphBoundryPoints[1].Y) / 2 + size.Width / 2, System.Drawing.Drawing2D.MatrixOrder.Append);
            g.DrawString(this.intensityLable, multiDefaultFont, this.myBrush, 0, 0);
            if (multiDefaultFont != this.defaultFont) multiDefaultFont.Dispose();
            
            // Restoring the saved state removes the rotation and translation before anything else
            // is drawn.
            g.Restore(state);
        }
    }
}
