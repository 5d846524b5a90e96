/*
 * Draws a grid of calibration-curve graphs that all share one wavelength range, filling each
 * column from top to bottom before moving right. Draw walks the Horz × Vert cells of
 * multiProp.MultiDisplay, reuses one DrawParams object for every cell, and hands each cell to the
 * inherited per-graph Draw overload. Graphs in a column are stacked with no gap, and only the
 * bottom graph of a column shows X values. Each column gets one wavelength label under its last
 * graph and one rotated intensity label centered on all of its graphs.
 */
using System;
using System.Drawing;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data {
    /// <summary>
    /// 検量線グラフ描写クラス
    /// </summary>
    class GraphQLTileCommonXAxis : GraphQLTile {

        /// <summary>
        /// 描画範囲
        /// </summary>
        private Rectangle cliprect;

        /// <summary>
        /// グラフを描画する[GraphicsPath]
        /// </summary>
        /// <param name="g">描画するグラフィックス</param>
        /// <param name="width">横幅</param>
        /// <param name="height">高さ</param>
        public override void Draw(Graphics g, int width, int height) {

            // With no data nothing is drawn, labels included.
            if (this.dataList.Count == 0) {
                return;
            }

            // 全グラフ描写
            int shiftW = 0;
            int shiftH = 0;
            int graphCount = 0;
            // Counts the graphs drawn in the current column; it is reset after each column and
            // passed to the intensity label so the label can be centered on the column's total
            // height.
            int wavelenLableCount = 0; // 波長ラベル数

            // One DrawParams is mutated for each cell, so after the inner loop it still holds the
            // coordinates of the column's last drawn graph, which the label methods position
            // against.
            drawParams = new DrawParams();

            for (int dispHorz = 0; dispHorz < multiProp.MultiDisplay.Horz; dispHorz++) {

                cliprect.X = (int)(origin.X + marginLeft + shiftW);
                cliprect.Y = (int)(origin.Y + graphTitleSpace);
                cliprect.Width = nWidth;
                cliprect.Height = nHeight * multiProp.MultiDisplay.Vert;

                // Cells are filled column-major: with Horz 2, Vert 3 and four spectra, column 0
                // holds graphs 0–2 and column 1 holds graph 3, leaving two empty cells.
                for (int dispVert = 0; dispVert < multiProp.MultiDisplay.Vert; dispVert++) {

                    // 全グラフ描写 
                    if (graphCount < multiProp.SpectrumDisp.Count) {

                        drawParams.Coord.X = (int)(origin.X + marginLeft + shiftW);
                        drawParams.Coord.Y = (int)(origin.Y + graphTitleSpace + shiftH);
                        drawParams.Coord.Width = nWidth;
                        drawParams.Coord.Height = nHeight;

                        drawParams.GraphicsPath = null;
                        drawParams.YInnerDisplay = DrawLib.Required.TRUE;
                        // Every graph gets the same X range from multiProp, which is what makes
                        // the X axis common; AdjustXMinMax is applied to it before drawing.
                        drawParams.XMax = multiProp.MaxWavelength;
                        drawParams.XMin = multiProp.MinWavelength;
                        this.AdjustXMinMax(drawParams);
                        drawParams.XValueDisplay = DrawLib.Required.FALSE;

                        // X values appear on every graph when there is one row or one spectrum;
                        // otherwise they appear only on the last row of a column or on the last
                        // spectrum. With Vert 3 and four spectra, graphs 2 and 3 show values and
                        // graphs 0 and 1 do not.
                        if (multiProp.MultiDisplay.Vert == 1 || multiProp.SpectrumDisp.Count == 1) {
                            drawParams.XValueDisplay = DrawLib.Required.TRUE;
                        } else {
                            // 1個目 or 2段目のとき
                            if (graphCount != 0) {
                                if (dispVert == multiProp.MultiDisplay.Vert - 1 || graphCount == multiProp.SpectrumDisp.Count - 1) {
                                    // 最後尾のとき
                                    drawParams.XValueDisplay = DrawLib.Required.TRUE;
                                }
                            }
                        }

                        this.Draw(g, width, height, graphCount, drawParams);

                        graphCount++; // 描画数
                        wavelenLableCount++;
                    }
                    // Rows advance by nHeight alone, with no shiftHeight gap, so stacked graphs
                    // touch.
                    shiftH += nHeight;
                }

                // 波長ラベル
                if (graphCount <= multiProp.SpectrumDisp.Count) {
                    // graphCount never exceeds SpectrumDisp.Count, so every column gets this
                    // label. It is called before the intensity label because it sets myBrush to
                    // the axis color that the intensity label then draws with.
                    this.DrawWavelenUnitLabel(g, drawParams);
                }

                // 強度ラベル
                this.DrawIntenUnitLbel(g, drawParams, wavelenLableCount);
                wavelenLableCount = 0;

                shiftH = 0;
                shiftW += shiftWidth + nWidth;
            }
        }

        /// <summary>
        /// 波長値を描画する
        /// </summary>
        /// <param name="g">グラフィック</param>
        /// <param name="param">描画範囲</param>
        protected void DrawWavelengthUnitLabel(Graphics g, DrawParams param) {

            this.myBrush.Color = this.multiProp.GraphDisplay.AxisColor;
            SizeF labelSize = g.MeasureString(this.wavelenLable, this.defaultFont);
            // Centers the label under the graph: nWidth 300 and a label 80 wide give an offset of
            // 110. A label wider than the graph gives a negative offset and overhangs to the left.
            int shiftWLabel = (this.nWidth - (int)labelSize.Width) / 2;


            // The label sits 1.5 font heights below the bottom of the graph, which leaves room
            // above it for the axis values.
            PointF startPoint = new PointF(param.Coord.X + shiftWLabel,
                (float)(param.Coord.Y + nHeight + defaultFont.Height * 1.5));
            g.DrawString(wavelenLable, this.defaultFont, this.myBrush, startPoint);
        }

        /// <summary>
        /// 検量線強度単位ラベルを描画する
        /// </summary>
        /// <param name="g">graphics</param>
        /// <param name="drawParam">描画位置</param>
        /// <param name="totalGraph">縦に並ぶグラフ数</param>
        private void DrawIntenUnitLbel(Graphics g, DrawParams drawParam, int totalGraph) {

            // A column with no graphs gets no intensity label.
            if (totalGraph == 0) {
                return;
            }

            // Restore undoes the translation and rotation below so that later drawing is not
            // rotated.
            System.Drawing.Drawing2D.GraphicsState gs = g.Save();
            SizeF labelSize = g.MeasureString(this.intensityLable, this.defaultFont);
            // Centers the label along the whole column: two graphs of 150 give 300, and a label 60
            // wide gives an offset of 120.
            int shiftWLabel = (this.nHeight * totalGraph - (int)labelSize.Width) / 2;

            // The origin is one label-width below the column top. After the 270° rotation the
            // text's x axis points up, so drawing at -offset places the text between top+offset
            // and top+offset+width, which is 120 to 180 in the example.
            g.TranslateTransform(drawParam.Coord.X - this.marginLeft + this.marginLeft / 5, 
                this.origin.Y + this.graphTitleSpace + labelSize.Width);
            g.RotateTransform(270.0f);
            // Draws with myBrush as last set; in Draw that is the axis color set by the wavelength
            // label call just before.
            g.DrawString(this.intensityLable, this.defaultFont, this.myBrush,
                -shiftWLabel, 0
                );

            g.Restore(gs);

        }

        /// <summary>
        /// 検量線グラフ横軸を描画する
        /// </summary>
        /// <param name="g">グラフィック</param>
        /// <param name="param">描画範囲</param>
        private void DrawWavelenUnitLabel(Graphics g, DrawParams param) {
            this.myBrush.Color = this.multiProp.GraphDisplay.AxisColor;
            SizeF labelSize = g.MeasureString(this.wavelenLable, this.defaultFont);
            // Uses the same centering as DrawWavelengthUnitLabel. Draw calls this private version
            // once per column, with the coordinates of that column's last drawn graph.
            int shiftWLabel = (this.nWidth - (int)labelSize.Width) / 2;

            PointF startPoint = new PointF(param.Coord.X + shiftWLabel,
                (float)(param.Coord.Y + nHeight + defaultFont.Height * 1.5));
            g.DrawString(this.wavelenLable, this.defaultFont, this.myBrush, startPoint);
        }

    }
}
