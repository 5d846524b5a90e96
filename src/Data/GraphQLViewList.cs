/*
 * Draws one QL spectrum through the base GraphQL drawing and then overlays three labels on it: the
 * intensity unit, the wavelength unit and the measurement condition. SetDrawParams caches the plot
 * rectangle, and SetCrystalProp and SetCondProp supply the crystal and the condition. Draw reads
 * all of these fields, so they must be set before Draw is called. The condition label is measured
 * against the plot width, and it falls back to a short crystal-name/channel form when the full
 * form would not fit.
 */
using System.Collections.Generic;
using Calvetix.XB.Epma.Condition;
using System.Drawing;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;
using System.Globalization;
using Calvetix.XB.Epma.DrawLib;

namespace Calvetix.XB.Epma.Data {
    /// <summary>
    /// QLﾃﾞｰﾀの描画クラス
    /// </summary>
    class GraphQLViewList : GraphQL {

        /// <summary>
        /// Set through SetCrystalProp; it supplies the name and channel shown in the condition
        /// label.
        /// </summary>
        private CondQLCrystalProp crystalProp;

        /// <summary>
        /// Set through SetCondProp; it supplies the beam voltage and current for the full label
        /// form.
        /// </summary>
        private CondQLProp cond;

        /// <summary>
        /// Copied from the DrawParams given to SetDrawParams; all three labels are anchored to this
        /// rectangle.
        /// </summary>
        private PointF origin;
        private int width;
        private int height;

        /// <summary>
        /// QLデータ描画
        /// </summary>
        /// <param name="g">描画するグラフィックス</param>
        /// <param name="width">横幅</param>
        /// <param name="height">高さ</param>
        public override void Draw(Graphics g, int width, int height) {

            // The base draws the graph first so that the labels are painted on top of it.
            base.Draw(g, width, height);

            // ラベル描画
            this.DrawViewListLabel(g);
        }

        /// <summary>
        /// 描画パラメータを設定する
        /// </summary>
        /// <param name="param">描画パラメータ</param>
        public void SetDrawParams(DrawParams param) {
            // The rectangle is cached here before the parameters are passed on to the base.
            this.origin = new PointF(param.Coord.X, param.Coord.Y);
            this.width = param.Coord.Width;
            this.height = param.Coord.Height;
            base.SetDrawParams(param);
        }

        /// <summary>
        /// viewList描画ラベルを描く
        /// </summary>
        /// <param name="graphics">GDIGraphics</param>
        private void DrawViewListLabel(Graphics graphics) {

            // Each DrawLabel takes parallel lists of strings and colors. New lists are built for
            // each label so that entries from one label do not carry over to the next.
            List<string> labelString = new List<string>();
            List<Color> labelColor = new List<Color>();

            // 強度単位ラベル
            labelString.Add("(" + this.drawParams.IntUnit + ")");
            labelColor.Add(this.drawParams.AxisColor);

            DrawLabel upLeftlabel = new DrawLabel();
            upLeftlabel.SetOrigin(new PointF(this.origin.X, this.origin.Y), this.width, this.height); // 書出し位置
            upLeftlabel.SetFontSize(this.drawParams.FontSize);
            upLeftlabel.SetLabel(labelString, labelColor, Alignment.UpperLeft, Direction.HORIZONTAL);
            upLeftlabel.Draw(graphics, this.width, this.height);

            // 波長単位ラベル
            labelString = new List<string>();
            labelColor = new List<Color>();

            // The wavelength unit goes at the middle right.
            labelString.Add("(" + this.drawParams.WLUnit + ")");
            labelColor.Add(this.drawParams.AxisColor);

            DrawLabel middleRightLabel = new DrawLabel();
            middleRightLabel.SetOrigin(new PointF(this.origin.X, this.origin.Y), this.width, this.height); // 書出し位置
            middleRightLabel.SetFontSize(this.drawParams.FontSize);
            middleRightLabel.SetLabel(labelString, labelColor, Alignment.MiddleRight, Direction.HORIZONTAL);
            middleRightLabel.Draw(graphics, this.width, this.height);

            // ViewListパラメータ(Name/CH)ラベル
            string strLable = this.GetLabelString(graphics);

            labelString = new List<string>();
            labelColor = new List<Color>();

            // The condition label goes at the middle left; its text depends on the available
            // width.
            labelString.Add(strLable);
            labelColor.Add(this.drawParams.AxisColor);

            DrawLabel middleLeftLabel = new DrawLabel();
            middleLeftLabel.SetOrigin(new PointF(this.origin.X, this.origin.Y), this.width, this.height); // 書出し位置
            middleLeftLabel.SetFontSize(this.drawParams.FontSize);
            middleLeftLabel.SetLabel(labelString, labelColor, Alignment.MiddleLeft, Direction.HORIZONTAL);
            middleLeftLabel.Draw(graphics, this.width, this.height);
        }

        /// <summary>
        /// ViewQLパラメータラベルの文字列を取得する
        /// </summary>
        /// <param name="graphics">GDIGraphics</param>
        /// <returns>ラベル文字列</returns>
        private string GetLabelString(Graphics graphics) {

            // Short form, for example Name "ABC" with Channel 2 gives "ABC/CH2".
            string channelLabel = "CH" + this.crystalProp.Channel;
            string strChannelName = this.crystalProp.Name + "/" + channelLabel;

            string strChannelNameChannel = string.Empty;
            string wavelengthUnitLabel = "(" + this.drawParams.WLUnit + ")";

            // 始めに完全形式をｾｯﾄし、Rectangleに収まるかどうか試す。
            // 加速電圧
            VoltageUnit accVoltageUnit = cond.Beam.AccVoltage.GetUnit();
            // The voltage is shown in its own stored unit with one decimal and invariant culture,
            // so a value of 15 becomes "15.0" followed by the unit name.
            string strAccVoltage = cond.Beam.AccVoltage.GetValue(accVoltageUnit).ToString("F1", CultureInfo.InvariantCulture) + accVoltageUnit.ToString();

            // ビ－ム電流
            CurrentUnit beamCurrentUnit = cond.Beam.BeamCurrent.GetUnit();
            // The current uses default formatting plus a trailing space, which separates it from
            // the crystal name in the full form.
            string strBeamCurrent = cond.Beam.BeamCurrent.GetValue(beamCurrentUnit).ToString(CultureInfo.InvariantCulture) + beamCurrentUnit.ToString() + " ";

            string strChannelNameChannelVoltageCurrentIntensity = string.Empty;

            SizeF strSizeAccVoltage;
            SizeF strSizeBeamCurrent;
            SizeF strSizeChannel;
            SizeF strSizeWavelengthUnit;


            int fontSize = 9;
            // Widths are measured with a temporary 9-point font and a 200-pixel layout width,
            // regardless of the font size the labels are drawn with. The font is disposed right
            // after measuring.
            Font font = new Font("", fontSize);
            int wdt = 200;
            strSizeAccVoltage = graphics.MeasureString(strAccVoltage, font, wdt);
            strSizeBeamCurrent = graphics.MeasureString(strBeamCurrent, font, wdt);
            strSizeChannel = graphics.MeasureString(strChannelName, font, wdt);
            strSizeWavelengthUnit = graphics.MeasureString(wavelengthUnitLabel, font, wdt);
            font.Dispose();

            // 文字列幅の計算（必要な幅で計算する）
            if (this.width > strSizeAccVoltage.Width + strSizeBeamCurrent.Width + strSizeChannel.Width + strSizeWavelengthUnit.Width) {
                // 完全形式で収まる
                strChannelNameChannel = strAccVoltage + "-" + strBeamCurrent + strChannelName;
            } else {
                strChannelNameChannel = strChannelName;
            }
            return strChannelNameChannel;
        }

        /// <summary>
        /// CrystalPropのsetter
        /// </summary>
        /// <param name="crystal"></param>
        public void SetCrystalProp(CondQLCrystalProp crystal) {
            this.crystalProp = crystal;
        }

        /// <summary>
        /// CondQLPropのsetter
        /// </summary>
        /// <param name="cond"></param>
        public void SetCondProp(CondQLProp cond) {
            this.cond = cond;
        }
    }
}
