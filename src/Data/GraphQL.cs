using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Data.QLProps;
using Calvetix.XB.Epma.DrawLib;
using EPMA_DC = Calvetix.XB.Epma.Data.DataConstants;
using Calvetix.XB.Epma.Props;
using DC = Calvetix.XB.Epma.Data.DataConstants;

namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// Graph for a QL spectrum. On top of the base graph it draws peak-name labels when
    /// MeasureState is BG_D or CR, and an online marker when MeasureState is ONLINE_MAP.
    /// </summary>
    class GraphQL : DrawGraph
    {
        protected DrawParams drawParams;
        private float[] xPoints;
        private float[] yPoints;
        private float[] xOffsets;
        private float[] yOffsets;

        DrawPeakNames peakStrings;

        public GraphQL()
        {
            this.peakStrings = new DrawPeakNames();
            drawParams = new DrawParams();
        }

        /// <summary>
        /// X軸の表示方向を設定します。
        /// </summary>
        /// <param name="direction">X軸の表示方向</param>
        public void SetXScaleDirection(DrawDirection direction)
        {
            XScale.SetDirection(direction);
        }
        public override void Draw(Graphics g, int width, int height)
        {
            base.Draw(g, width, height);

            // 元素名などの描画
            if (drawParams.MeasureState == Measure.BG_D || drawParams.MeasureState == Measure.CR)
            {
                // The label layer gets this graph's current origin, size and axis ranges on every
                // draw, so labels track the latest zoom and scale.
                peakStrings.SetOrigin(this.Origin);
                peakStrings.SetOriginWidthHeight(this.Width, this.Height);
                peakStrings.SetXMax(this.XMax);
                peakStrings.SetYMax(this.YMax);
                peakStrings.SetXMin(this.XMin);
                peakStrings.SetYMin(this.YMin);
                peakStrings.SetXMaxCond(this.XMax);
                peakStrings.SetXMinCond(this.XMin);
                peakStrings.SetLogScale(drawParams.ScaleType);

                // Clips to the plot rectangle so labels outside it are cut off. ResetClip
                // afterwards keeps later drawing unclipped.
                g.SetClip(new Rectangle(drawParams.Coord.X, drawParams.Coord.Y, drawParams.Coord.Width, drawParams.Coord.Height));
                peakStrings.Draw(g, width, height);
                g.ResetClip();
            }
            if (drawParams.MeasureState == Measure.ONLINE_MAP)
            {
                // QLマップのオンライン時のマーカー描画
                DrawOnlineMarker(g, drawParams);
            }
        }

        /// <summary>
        /// 原点
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="width">描画グラフ領域幅</param>
        /// <param name="height">描画グラフ領域高さ</param>
        public override void SetOriginWidthHeight(PointF origin, int width, int height)
        {
            base.SetOriginWidthHeight(origin, width, height);
        }

        public override void SetFontSize(int fntSize)
        {
        }

        public void SetDrawParams(DrawParams props)
        {
            // Kept in this.drawParams because Draw reads MeasureState and Coord from it.
            props.CopyTo(this.drawParams);

            base.SetDrawParams(props);
        }


        public virtual void SetPeakList(QLProcessProp qlProcess, DrawParams param)
        {
            PropsList<PeakListProp> peakList = qlProcess.PeakLists;
            // A null or empty peak list clears names and positions, so labels from an earlier
            // process are not drawn again.
            if (peakList == null || peakList.Count <= 0)
            {
                this.peakStrings.SetPeaks(null);
                this.peakStrings.SetPeakPos(null, null);
                return;
            }

            double[] wavelength = new double[peakList.Count];
            double[] intensity = new double[peakList.Count];

            string[] peakNames = new string[peakList.Count];

            for (int i = 0; i < peakList.Count; i++)
            {
                peakNames[i] = peakList[i].PeakName;

                // Without Xray the name is cut at the first space, e.g. "Fe Ka" becomes "Fe".
                if (!param.Xray)
                {
                    int index = peakNames[i].IndexOf(" ");
                    if (index != -1)
                    {
                        peakNames[i] = peakNames[i].Substring(0, index);
                    }
                }

                // PeakWL is held in AKR. Other units are converted to TWOD, and ShiftWL is added
                // after any conversion.
                if (param.WLUnit == Types.WavelengthUnit.AKR.ToString())
                {
                    wavelength[i] = peakList[i].PeakWL + param.ShiftWL;
                }
                else
                {
                    wavelength[i] = Calvetix.XB.Epma.Types.Wavelength.ConvertTo(peakList[i].PeakWL, Types.WavelengthUnit.AKR,
                        Types.WavelengthUnit.TWOD) + param.ShiftWL;
                }

                // PeakPos is used as an index into YValues, so it must lie within the loaded
                // spectrum.
                intensity[i] = YValues[peakList[i].PeakPos];
            }

            DrawLib.Direction direction = DrawLib.Direction.HORZ;
            if (param.PeakVertical)
            {
                direction = DrawLib.Direction.VERT;
            }

            // Passing null peak positions turns label movement off.
            SetPeaks(peakNames, wavelength, intensity, direction, param.PeakColor, null, param);

        }

        /// <summary>
        /// Does nothing when peakNames is null or empty, so earlier positions remain. Otherwise
        /// param must be non-null, and peakWL and peakInt must hold at least peakNames.Length
        /// items.
        /// </summary>
        public void SetPeaks(string[] peakNames, double[] peakWL, double[] peakInt,
            DrawLib.Direction direction, System.Drawing.Color pkColor, DrawParams param)
        {
            if ((this.peakStrings != null && peakNames != null) && 0 != peakNames.Length)
            {
                int nLength = peakNames.Length;

                xPoints = new float[nLength];
                yPoints = new float[nLength];

                for (int i = 0; i < peakNames.Length; i++)
                {
                    xPoints[i] = (float)peakWL[i];
                    yPoints[i] = (float)peakInt[i];
                }

                peakStrings.SetOrigin(new PointF(param.Coord.X, param.Coord.Y));
                peakStrings.SetOriginWidthHeight(param.Coord.Width, param.Coord.Height);

                this.peakStrings.SetPeaks(peakNames);
                this.peakStrings.SetPKColor(pkColor);
                this.peakStrings.SetPeakPos(xPoints, yPoints);
                this.peakStrings.SetDirection(direction);
                this.peakStrings.SetDrawDirection(param.DrawDirection);

                this.peakStrings.SetFont(param.DefaultFontName, param.PeakFontSize);
                this.peakStrings.SetLogScale(param.ScaleType);
            }
        }

        public void SetPeaks(string[] peakNames, double[] peakWL, double[] peakInt, DrawLib.Direction direction, Color pkColor,
            PropsList<PeakPosProp> peakPositions, DrawParams param)
        {
            if (peakPositions != null && peakPositions.Count > 0)
            {
                xOffsets = new float[peakPositions.Count];
                yOffsets = new float[peakPositions.Count];
                for (int i = 0; i < peakPositions.Count; i++)
                {
                    xOffsets[i] = peakPositions[i].RPSx;
                    if (param.WLUnit == Types.WavelengthUnit.TWOD.ToString())
                    {
                        // In TWOD units the horizontal label shift is scaled down by 10.
                        xOffsets[i] = peakPositions[i].RPSx / 10f;
                    }

                    yOffsets[i] = peakPositions[i].RPSy;
                    if (param.IntUnit == Types.IntensityType.CPS.ToString())
                    {
                        // In CPS the vertical shift is divided by TotalDwellTime, matching
                        // intensities shown per second.
                        yOffsets[i] = peakPositions[i].RPSy / (float)param.TotalDwellTime;
                    }
                    if (param.ScaleType == IntensityScaleTypes.LOG)
                    {
                        // Treats peakInt[i] as a log10 value and turns the linear shift into a
                        // log-space difference. For example, peak 2 (100 counts) with shift 900
                        // gives log10(1000) - 2 = 1.
                        yOffsets[i] = (float)(Math.Log10(yOffsets[i] + Math.Pow(10, peakInt[i])) - peakInt[i]);
                    }
                }
                // Offsets are set before the other overload runs. That overload replaces names and
                // positions but leaves the offsets alone.
                this.peakStrings.SetPeakMovmentSupport(Required.YES);
                this.peakStrings.SetPeakOffsets(xOffsets, yOffsets);
            }
            else
            {
                this.peakStrings.SetPeakMovmentSupport(Required.NO);
            }
            SetPeaks(peakNames, peakWL, peakInt, direction, pkColor, param);
        }
    }
}
