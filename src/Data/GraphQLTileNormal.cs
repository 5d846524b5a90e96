/*
 * Draws a grid of calibration-curve graphs where each graph has its own wavelength range and its
 * own pair of axis labels. Cells are filled column by column with one spectrum per cell, and
 * shiftHeight and shiftWidth gaps separate the graphs. After each graph is drawn through the
 * inherited per-graph Draw overload, its wavelength label goes underneath it and a rotated
 * intensity label goes beside it.
 */
using System;
using System.Drawing;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.DrawLib;
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data {
    /// <summary>
    /// 検量線グラフ描写クラス
    /// </summary>
    class GraphQLTileNormal : GraphQLTile {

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
            // One DrawParams is reused for every cell, so each field the graph depends on is set
            // again for each cell.
            drawParams = new DrawParams();

            for (int dispHorz = 0; dispHorz < multiProp.MultiDisplay.Horz; dispHorz++) {
                for (int dispVert = 0; dispVert < multiProp.MultiDisplay.Vert; dispVert++) {

                    // 全グラフ描写 
                    if (graphCount < multiProp.SpectrumDisp.Count) {

                        drawParams.Coord.X = (int)(origin.X + marginLeft + shiftW);
                        drawParams.Coord.Y = (int)(origin.Y + graphTitleSpace + shiftH);
                        drawParams.Coord.Width = nWidth;
                        drawParams.Coord.Height = nHeight;

                        drawParams.GraphicsPath = null;
                        drawParams.YInnerDisplay = DrawLib.Required.FALSE;
                        // The X bounds come from this spectrum's start and end wavelengths, read
                        // in AKR units, so each graph is scaled to its own range.
                        drawParams.XMax = multiProp.SpectrumDisp[graphCount].WavelengthStart.GetValue(Types.WavelengthUnit.AKR);
                        drawParams.XMin = multiProp.SpectrumDisp[graphCount].WavelengthEnd.GetValue(Types.WavelengthUnit.AKR);
                        this.AdjustXMinMax(drawParams);
                        this.Draw(g, width, height, graphCount, drawParams);

                        graphCount++; // 描画数

                        // 波長ラベル
                        this.DrawWavelengthUnitLabel(g, drawParams);

                        // 強度単位ラベル
                        this.DrawIntenUnitLbel(g, drawParams);
                    }
                    // Rows advance by the graph height plus the shiftHeight gap, and empty cells
                    // advance the offset as well.
                    shiftH += shiftHeight + nHeight;
                }

                shiftH = 0;
                shiftW += shiftWidth + nWidth;
            }

        }

        /// <summary>
        /// 波長値を描画する
        /// </summary>
        /// <param name="g">グラフィック</param>
        /// <param name="param">描画範囲</param>
        private void DrawWavelengthUnitLabel(Graphics g, DrawParams param) {

            this.myBrush.Color = this.multiProp.GraphDisplay.AxisColor;
            SizeF labelSize = g.MeasureString(this.wavelenLable, this.defaultFont);
            // Example: nWidth 300 and a label 80 wide give a left offset of 110. The label sits
            // 1.5 font heights below the graph.
            int shiftWLabel = (this.nWidth - (int)labelSize.Width) / 2;


            PointF startPoint = new PointF(param.Coord.X + shiftWLabel,
                (float)(param.Coord.Y + nHeight + defaultFont.Height * 1.5));
            g.DrawString(wavelenLable, this.defaultFont, this.myBrush, startPoint);
        }

        /// <summary>
        /// 検量線強度単位ラベルを描画する
        /// </summary>
        /// <param name="g">graphics</param>
        /// <param name="param">描画位置</param>
        private void DrawIntenUnitLbel(Graphics g, DrawParams param) {

            // Save and Restore keep the rotation from affecting later drawing.
            System.Drawing.Drawing2D.GraphicsState gs = g.Save();
            SizeF labelSize = g.MeasureString(this.intensityLable, this.defaultFont);
            // Centers the label along this graph's own height: a Coord.Height of 200 and a label
            // 60 wide give 70.
            int shiftWLabel = (param.Coord.Height - (int)labelSize.Width) / 2;

            // Translating one label-width below the graph top and then rotating 270° makes the
            // text run upward. In the example it spans Y+130 to Y+70, centered within the
            // 200-pixel graph.
            g.TranslateTransform(param.Coord.X - this.marginLeft + this.marginLeft / 5, param.Coord.Y + labelSize.Width);
            g.RotateTransform(270.0f);
            g.DrawString(this.intensityLable, this.defaultFont, this.myBrush,
                -shiftWLabel, 0);

            g.Restore(gs);

        }
    }
}
