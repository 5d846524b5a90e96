using System.Collections.Generic;
using Calvetix.XB.Epma.Condition;
using System.Drawing;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;
using Calvetix.XB.Epma.DrawLib;
using Calvetix.XB.Epma.Data.QLProps;
using Calvetix.XB.Epma.MathLib;

namespace Calvetix.XB.Epma.Data {
    /// <summary>
    /// QLﾃﾞｰﾀの描画GraphQLViewQLの描画クラス
    /// </summary>
    class GraphQLViewQL : GraphQL {

        private CondQLCrystalProp crystalProp;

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

            // The labels are drawn after the graph so they sit on top of it.
            base.Draw(g, width, height);

            // ラベル描画
            this.DrawViewQLLabel(g);
        }

        /// <summary>
        /// 描画パラメータを設定する
        /// </summary>
        /// <param name="param">描画パラメータ</param>
        public void SetDrawParams(DrawParams param) {
            // The tile rectangle is cached for the labels and for DrawBaseLine. This must be
            // called before either of them.
            this.origin = new PointF(param.Coord.X, param.Coord.Y);
            this.width = param.Coord.Width;
            this.height = param.Coord.Height;
            base.SetDrawParams(param);
        }

        /// <summary>
        /// viewQL描画ラベルを描く
        /// </summary>
        /// <param name="graphics">GDIGraphics</param>
        private void DrawViewQLLabel(Graphics graphics) {

            List<string> labelString = new List<string>();
            List<Color> labelColor = new List<Color>();

            // 強度単位ラベル
            labelString.Add("(" + this.drawParams.IntUnit + ")");
            labelColor.Add(this.drawParams.AxisColor);

            // All three labels share the same rectangle and differ only by alignment.
            DrawLabel upLeftlabel = new DrawLabel();
            upLeftlabel.SetOrigin(new PointF(this.origin.X, this.origin.Y), this.width, this.height); // 書出し位置
            upLeftlabel.SetFontSize(this.drawParams.FontSize);
            upLeftlabel.SetLabel(labelString, labelColor, Alignment.UpperLeft, Direction.HORIZONTAL);
            upLeftlabel.Draw(graphics, this.width, this.height);

            // 波長単位ラベル
            labelString = new List<string>();
            labelColor = new List<Color>();

            labelString.Add("(" + this.drawParams.WLUnit + ")");
            labelColor.Add(this.drawParams.AxisColor);

            DrawLabel middleRightLabel = new DrawLabel();
            middleRightLabel.SetOrigin(new PointF(this.origin.X, this.origin.Y), this.width, this.height); // 書出し位置
            middleRightLabel.SetFontSize(this.drawParams.FontSize);
            middleRightLabel.SetLabel(labelString, labelColor, Alignment.MiddleRight, Direction.HORIZONTAL);
            middleRightLabel.Draw(graphics, this.width, this.height);

            // ViewQLパラメータ(Name/CH)ラベル
            string strLable = this.GetLabelString(graphics);

            labelString = new List<string>();
            labelColor = new List<Color>();

            labelString.Add(strLable);
            labelColor.Add(this.drawParams.AxisColor);

            DrawLabel middleLeftLabel = new DrawLabel();
            middleLeftLabel.SetOrigin(new PointF(this.origin.X, this.origin.Y), this.width, this.height); // 書出し位置
            middleLeftLabel.SetFontSize(this.drawParams.FontSize);
            middleLeftLabel.SetLabel(labelString, labelColor, Alignment.MiddleLeft, Direction.HORIZONTAL);
            middleLeftLabel.Draw(graphics, this.width, this.height);
        }

        /// <summary>
        /// CrystalPropのsetter
        /// </summary>
        /// <param name="crystal"></param>
        public void SetCrystalProp(CondQLCrystalProp crystal) {
            this.crystalProp = crystal;
        }

        /// <summary>
        /// ViewQLパラメータラベルの文字列を取得する
        /// </summary>
        /// <param name="graphics">GDIGraphics</param>
        /// <returns>ラベル文字列</returns>
        private string GetLabelString(Graphics graphics) {

            // crystalProp must be set first. The result has the form of the name, then "/CH", then
            // the channel number.
            string channelLabel = "CH" + this.crystalProp.Channel;
            string strChannelName = this.crystalProp.Name + "/" + channelLabel;

            int fontSize = 9;
            Font font = new Font("", fontSize);
            int wdt = 200;
            graphics.MeasureString(strChannelName, font, wdt);
            font.Dispose();

            return strChannelName;
        }


        /// <summary>
        /// QLベースラインを描画する
        /// </summary>
        /// <param name="graphics">GDIGraphicsオブジェクト</param>
        /// <param name="width">描画横</param>
        /// <param name="height">描画高さ</param>
        /// <param name="qlprop">QLProps.QLProcessProp</param>
        public void DrawBaseLine(Graphics graphics, int width, int height, QLProps.QLProcessProp qlprop) {
            QLProps.QLProcessProp qlprocess = qlprop;
            double[] baselineY = new double[base.YValues.Length];
            int unit = 1;

            // With unit A, the wavelengths of the spectral points are divided by 10. For example,
            // 1234 becomes 123.4.
            if (Types.Wavelength.EnvironmentUnit == Types.WavelengthUnit.A) {
                unit = 10;
            }

            // The baseline is drawn only when the baseline is on, the waveform is not SEARCH, and
            // baseline calculation is enabled. Otherwise nothing is drawn.
            if (qlprocess.Baseline && qlprocess.WaveformType != Types.WaveTypes.SEARCH && qlprocess.WaveFormProcess.BaseLineCalc) {

                // A false value fits a curve to the spectral points. A true value derives the
                // baseline from smoothed Y values.
                if (qlprocess.WaveFormProcess.BaseLineCalcType == false) {

                    // Spectral指定の場合波形データ取得し、近似線を作成
                    if (qlprocess.WaveFormProcess.SpectralGraphSetting.Count == 0) {
                        // Without spectral points there is nothing to fit, so no baseline is
                        // drawn.
                        return;
                    }

                    PointF[] points = new PointF[qlprocess.WaveFormProcess.SpectralGraphSetting.Count];

                    for (int pointIndex = 0; pointIndex < qlprocess.WaveFormProcess.SpectralGraphSetting.Count; pointIndex++) {
                        points[pointIndex].X = (float)qlprocess.WaveFormProcess.SpectralGraphSetting[pointIndex].WaveLength / unit;
                        points[pointIndex].Y = (float)qlprocess.WaveFormProcess.SpectralGraphSetting[pointIndex].Intensity;
                    }

                    // 近似曲線:2次曲線回帰
                    ApproxCurve appCurve = new ApproxCurve(0, points);
                    // The curve is evaluated at every X value, so the baseline lines up point for
                    // point with the spectrum.
                    baselineY = appCurve.GetCurve(base.XValues);

                } else {
                    // 作成したスムージング点数、次数、回数からスムージングを作成し、ベースラインを作成
                    int deg = qlprocess.WaveFormProcess.Degree;
                    int cnt = qlprocess.WaveFormProcess.Counts;
                    int pnt = qlprocess.WaveFormProcess.Points;

                    if (qlprocess.WaveFormProcess.Mode == SmoothingMethod.AVERAGE) {
                        // Average mode ignores the set degree and smooths with degree 0.
                        deg = 0;
                    }

                    double[] smoothing = WaveformLib.Smoothing(deg, pnt, cnt, base.YValues);

                    int ptinterval = qlprocess.WaveFormProcess.PickUpInterval;
                    int bgcount = qlprocess.WaveFormProcess.BGCounts;

                    // The background line is taken from the smoothed data, not from the raw Y
                    // values.
                    baselineY = WaveformLib.GetBGLine(ptinterval, bgcount, smoothing);

                }

                DrawData drawData = new DrawData();

                // The cached tile rectangle is used, while width and height from the arguments go
                // only to Draw.
                drawData.SetOrigin(this.origin);
                drawData.SetHeight(this.height);
                drawData.SetWidth(this.width);
                drawData.SetYData(baselineY);
                drawData.SetShiftWavelength(this.drawParams.ShiftWL);
                drawData.SetXValuesXminXmax(base.XValues, this.drawParams.XMin, this.drawParams.XMax);
                // The Y scale comes from the spectrum's intensity limits, so the baseline matches
                // the plotted spectrum.
                drawData.SetYMax(qlprocess.SpectrumDisp.MaxIntensity);
                drawData.SetYMin(qlprocess.SpectrumDisp.MinIntensity);
                drawData.SetColor(Color.Blue);
                drawData.Draw(graphics, width, height);
            }
        }
    }
}
