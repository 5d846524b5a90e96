/*
 * Holds one QL spectrum and everything derived from it: the raw wavelength and intensity samples,
 * the smoothed, baseline and baseline-removed curves, and the peak list and display settings kept
 * in DataProp cast to QLDataProcProp. The measurement event handlers fill the raw arrays stage by
 * stage. OnMeasureEnd then runs ProcessWaveform and PeakSearch to build the derived curves and
 * peaks. The drawing methods convert the arrays to the display wavelength and intensity units and
 * pass them, with peak labels, to the graph helpers. Load and SaveAs persist the sample arrays as
 * a binary "rawdata" file and the settings as Draw.config, guarded by the lck lock and the dirty
 * flag.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;

using Calvetix.XB.Epma.Service;
using Calvetix.XB.Epma.Data.QLProps;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;
using Calvetix.XB.Epma.Condition;
using Calvetix.XB.Epma.Manager;
using Calvetix.XB.Epma.MathLib;
using Calvetix.XB.Epma.DrawLib;
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// QLアプリケーションにおけるスペクトルデータを扱うクラス
    /// </summary>
    public sealed class DataQL : Data, IData, IDisposable
    {
        #region Members

        /* ================================================
         * Variables
         * ================================================*/
        [Serializable]
        internal class Rawdata
        {
            /// <summary>
            /// Wavelength and Intensity are index-aligned. Every derived array is built with the
            /// same length, so one index found by GetIndex addresses all of them.
            /// </summary>
            public double[] Wavelength;
            /// <summary>
            /// Raw counts. UpdateRawdata rebuilds them from the measurement stages, and CopyRawData
            /// or Load replace them wholesale.
            /// </summary>
            internal double[] Intensity;
            /// <summary>
            /// Stays null until ProcessWaveform or CopySmoothData fills it. GetIntensity,
            /// GetBGvals, WaveCharacteristics, PeakSearch and DrawGraphQL index it directly, so it
            /// must exist before they are called.
            /// </summary>
            internal double[] Smoothed;
            /// <summary>
            /// Background line subtracted from Smoothed. ProcessWaveform either computes it, builds
            /// it from user points or fills it with zeros.
            /// </summary>
            internal double[] Baseline;
            /// <summary>
            /// Smoothed minus Baseline, clamped so no element is below zero.
            /// </summary>
            internal double[] BaselineRemoved;
            /// <summary>
            /// Sum of Integral/1000 over the completed integrations. Zero means nothing has been
            /// measured yet: IsMeasureComplete tests it, and DwellTime returns 1.0 instead of zero.
            /// </summary>
            internal double totalDwell;

            /// <summary>
            /// Creates an empty record: all arrays start null and totalDwell starts at zero.
            /// </summary>
            public Rawdata()
            {
            }
        }

        // 描画ターゲットパネルのサイズを格納するメンバー
        private Size targetPanelSize;

        //Viewlist値
        public const double rateLocX = 0.08;
        public const double rateLocY = 0.12;

        // --- データ処理　取得・保管するための変数　-----------
        // Core of the draw data..
        internal Rawdata rawdata = new Rawdata();

        // Draw data.(Converted)
        double[] xValues;      //X軸方向にデータを描画するために必要なX値を格納するプロパティー
        /// <summary>
        /// Keep the arrays from the most recent draw. SetPeakList indexes both by PeakPos, so they
        /// must come from the same draw call as the peak list they label.
        /// </summary>
        double[] yValues;      //X軸方向にデータを描画するために必要なY値(intensity)を格納するプロパティー
        /// <summary>
        /// Created only in SetPeakList. Both SetPeaks overloads write to it, and the seven-argument
        /// overload does so without a null test, so SetPeakList must run first.
        /// </summary>
        private DrawPeakNames peakStrings;

        // For Resample, PeakWL.
        private double[] outWL;
        /// <summary>
        /// outWL and outInten receive the resampled arrays by ref from DataCalcLib.Resampling in
        /// SaveSpectralExtracted.
        /// </summary>
        private double[] outInten;
        //additional measurement position
        private int measurepos;
        /// <summary>
        /// measuring holds the counts of the integration in progress. OnMeasure allocates it
        /// lazily, and OnMeasureIntegralEnd sets it back to null.
        /// </summary>
        private double[] measuring;
        /// <summary>
        /// Running total of every completed position. OnMeasurePositionEnd folds int_measured into
        /// it.
        /// </summary>
        private double[] pos_measured;
        /// <summary>
        /// Running total of the completed integrations at the current position. It is set to null
        /// at position end, and UpdateRawdata reallocates it as zeros.
        /// </summary>
        private double[] int_measured;
        /// <summary>
        /// Serialises the measurement buffers, the Dirty getter, Load and SaveAs against each
        /// other.
        /// </summary>
        private object lck = new System.Object();
        /// <summary>
        /// Set only in SetDefaultSettings when the smoothing intensity is AUTOP. OnMeasureEnd reads
        /// it to decide whether to recompute the smoothing point count.
        /// </summary>
        private bool _smoothingPointAutoCalculation;

        //fillter setting
        private static AppQLUserConfigProp appQLUserProp = UserService.LoadAppConfig(AnalyzerType.QL) as AppQLUserConfigProp;
        /// <summary>
        /// Both configs are static, so every DataQL shares them. SetDefaultSettings,
        /// ProcessWaveform and PeakSearch reassign appQLConfigProp, so a reload by one instance is
        /// seen by all of them.
        /// </summary>
        private static AppQLConfigProp appQLConfigProp = ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp;

        //Data Parameter
        private AppQLGraphDispSettingsProp _workGraphSettingProp = new AppQLGraphDispSettingsProp();
        /// <summary>
        /// Working copy of the process settings. Load, SetDefaultSettings and SetQLProcessProp
        /// refresh it with CopyTo from DataProp.
        /// </summary>
        private QLProcessProp _workQLProcessProp = new QLProcessProp();
        private MultiDisplayProp _multiDispProp = new MultiDisplayProp();

        /// <summary>
        /// Cached copies of Spectrum.IntensityBG and IntensityFS. UpdateRawdata writes them back,
        /// and Load and SetSpectrumProp reload them.
        /// </summary>
        private double _minIntensity;
        private double _maxIntensity;
        /// <summary>
        /// Axis step returned by DrawUtility.ModifyStepValue whenever the maximum changes. The
        /// constructor starts it at 10.
        /// </summary>
        private double _stepValue;

        /// <summary>
        /// Moves NotMeasure, Measuring, OnMeasuring, Measured as the events arrive. Draw and
        /// DrawGraphQL copy it into the draw parameters.
        /// </summary>
        private Measure measureState;

        //data list
        private GraphQL graphQL;
        /// <summary>
        /// One helper per view type, created once and reused. Each draw call overwrites their
        /// parameters before drawing.
        /// </summary>
        private GraphQLViewList graphQLViewList;
        private GraphQLSpectalExtraction graphSpectExt;
        private GraphQLViewQL graphQLViewQL;

        //datacount
        private int datacount;

        //Edited flag 
        private bool dirty;
        #endregion Members

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataQL()
        {

            // Replaces the base DataProp with a QL-specific one. Every later cast of DataProp to
            // QLDataProcProp depends on this.
            DataProp = new QLDataProcProp();
            // Seeds the working graph settings from the shared user config. These are copies, so
            // later edits to the working objects do not touch the config.
            appQLUserProp.QLGraphDisp.CopyTo(_workGraphSettingProp);
            (DataProp as QLDataProcProp).QLProcess.CopyTo(_workQLProcessProp);

            graphQL = new GraphQL();
            graphQLViewList = new GraphQLViewList();
            graphSpectExt = new GraphQLSpectalExtraction();
            // A new instance counts as unmeasured until OnMeasureBegin runs.
            measureState = Measure.NotMeasure;
            graphQLViewQL = new GraphQLViewQL();

            // Default axis step until UpdateRawdata, SetDefaultSettings or Load supplies a
            // computed one.
            _stepValue = 10;
        }

        #endregion Constructor

        #region Functions

        /// <summary>
        /// 波長値の配列を取得します。
        /// </summary>
        /// <returns>波長値の配列</returns>
        public double[] GetWavelengthArray()
        {
            // Returns the stored array itself, not a copy, so a caller that writes into it changes
            // rawdata. The unit conversions in the private overload allocate new arrays instead.
            return rawdata.Wavelength;
        }

        /// <summary>
        /// Chooses smoothing parameters from the config row for the named crystal and the requested
        /// waveform type, then returns either a copy of a stored curve or a freshly smoothed array.
        /// The result is always a new array or null, so callers may scale it in place.
        /// </summary>
        public double[] GetIntensityArray(WaveformType type, string crystalName)
        {
            // With no samples loaded there is nothing to return, and callers receive null.
            if (rawdata.Wavelength == null)
            {
                return null;
            }

            // Smoothing..
            int SmoothingIndex = -1;
            int degree = 0;
            int point = 0;
            int count = 0;

            // Allocated up front with the raw length. A type not listed in the second switch
            // returns it exactly as allocated, all zeros.
            double[] SmoothingData = new double[rawdata.Intensity.Length]; ;


            // Linear search: the first smoothing row whose crystal name matches wins.
            for (int index = 0; index < appQLConfigProp.ApplicationDispSettings.Smoothings.Count; index++)
            {
                if (appQLConfigProp.ApplicationDispSettings.Smoothings[index].CrystalNameSmooth.Equals(crystalName) == true)
                {
                    SmoothingIndex = index;
                    break;
                }
            }

            // The crystal has no smoothing row, so no parameters can be picked.
            if (SmoothingIndex == -1)
            {
                // A clone rather than the stored array, so in-place cps or log scaling by the
                // caller leaves rawdata untouched.
                return (double[])rawdata.Intensity.Clone();
            }

            switch (type)
            {
                #region SRAW
                // SRAW is copied unsmoothed by the second switch, so these values only fill the
                // variables.
                case WaveformType.SRAW:
                    degree = 0;
                    point = 3;
                    count = 1;
                    break;
                #endregion
                #region LSPMOD
                // LSPMOD reads the Mid settings here. In the second switch these are used only if
                // no stored curve exists, and even then they are replaced by the DataProp process
                // values.
                case WaveformType.LSPMOD:
                    degree = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].DegreeMid;
                    // Random mode forces a zero polynomial degree. ProcessWaveform applies the
                    // same rule.
                    if (appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].ModeMid == SmoothingMethod.Random)
                    {
                        degree = 0;
                    }
                    point = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].GradeMid;
                    count = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].NumberofTimesMid;
                    break;
                #endregion
                #region SSP
                // SSP reads the Low column of the crystal's row.
                case WaveformType.SSP:
                    degree = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].DegreeLow;
                    if (appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].ModeLow == SmoothingMethod.Random)
                    {
                        degree = 0;
                    }
                    point = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].GradeLow;
                    count = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].NumberofTimesLow;
                    break;
                #endregion
                #region MSP
                // MSP reads the Mid column, the same as LSPMOD and the default case.
                case WaveformType.MSP:
                    degree = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].DegreeMid;
                    if (appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].ModeMid == SmoothingMethod.Random)
                    {
                        degree = 0;
                    }
                    point = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].GradeMid;
                    count = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].NumberofTimesMid;
                    break;
                #endregion
                #region HSP
                // HSP reads the High column.
                case WaveformType.HSP:
                    degree = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].DegreeHigh;
                    if (appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].ModeHigh == SmoothingMethod.Random)
                    {
                        degree = 0;
                    }
                    point = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].GradeHigh;
                    count = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].NumberofTimesHigh;
                    break;
                #endregion
                #region AUTO
                // AUTOP starts from GradeMaxAuto as the point count. This can be replaced below
                // once measurement is complete.
                case WaveformType.AUTOP:

                    degree = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].DegreeAuto;
                    if (appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].ModeAuto == SmoothingMethod.Random)
                    {
                        degree = 0;
                    }

                    // Pointを3～99の範囲で再計算、測定完了時にPointを自動計算は再計算が行われる
                    point = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].GradeMaxAuto;
                    count = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].NumberofTimesAuto;

                    // Console trace of the chosen parameters, for diagnostics only.
                    Console.WriteLine("★ DataQL.Draw.GetIntensityArray(1 [AUTO]) Degree={0},Points={1},Counts={2}",
                        degree, point, count);

                    break;
                #endregion
                #region others
                // Any other type falls back to the Mid column.
                default:
                    degree = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].DegreeMid;
                    if (appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].ModeMid == SmoothingMethod.Random)
                    {
                        degree = 0;
                    }
                    point = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].GradeMid;
                    count = appQLConfigProp.ApplicationDispSettings.Smoothings[SmoothingIndex].NumberofTimesMid;
                    break;
                #endregion
            }

            // Recalculates the point count only after dwell has accumulated. When auto calculation
            // or smoothing is off, PerformCalcurateSmoothingPoint returns false and GradeMaxAuto
            // stays in force.
            if (IsMeasureComplete == true && type == WaveformType.AUTOP)
            {
                int grade = 0;
                if (PerformCalcurateSmoothingPoint(ref grade) == true)
                {
                    point = grade;
                    Console.WriteLine("★ DataQL.Draw.GetIntensityArray(2) SmoothingPoint={0}", grade);
                }
            }

            // Builds the returned curve from the parameters chosen above.
            switch (type)
            {
                #region SRAW
                case WaveformType.SRAW:
                    // SRAW is the raw intensity, copied into the new buffer.
                    rawdata.Intensity.CopyTo(SmoothingData, 0);
                    break;
                #endregion
                #region LSPMOD
                case WaveformType.LSPMOD:
                    // LSPMOD prefers the most processed curve available: baseline-removed, then
                    // smoothed, and only then a fresh smoothing with the DataProp process
                    // settings.
                    if (rawdata.BaselineRemoved != null)
                    {
                        rawdata.BaselineRemoved.CopyTo(SmoothingData, 0);
                    }
                    else
                    {
                        if (rawdata.Smoothed != null)
                        {
                            rawdata.Smoothed.CopyTo(SmoothingData, 0);
                        }
                        else
                        {
                            // Here the config values are replaced by the per-data process
                            // settings, because no stored curve exists yet.
                            degree = (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.Degree;
                            point = (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.Points;
                            count = (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.Counts;
                            SmoothingData = WaveformLib.Smoothing(degree, point, count, rawdata.Intensity);
                        }
                    }
                    break;
                #endregion
                #region SSP, MSP, HSP, AUTO
                case WaveformType.SSP:
                case WaveformType.MSP:
                case WaveformType.HSP:
                case WaveformType.AUTOP:
                    // Smoothing runs on the raw intensity at every call. The result is not cached
                    // in rawdata.
                    SmoothingData = WaveformLib.Smoothing(degree, point, count, rawdata.Intensity);
                    break;
                #endregion
            }

            return SmoothingData;
        }

        /// <summary>
        /// Reports a background window around a selected wavelength as [start WL, end WL, start
        /// intensity, end intensity, selected intensity, selected index]. Each wavelength is
        /// snapped to its nearest sample first.
        /// </summary>
        public List<double> GetBGvals(WaveTypes waveType, double startRange, double endRange, double selectedWL)
        {
            double[] intensity = null;
            // The array is picked by waveType. Smoothed and BaselineRemoved are null until
            // processing has run.
            if (waveType == WaveTypes.Smoothing)
            {
                intensity = rawdata.Smoothed;
            }
            else if (waveType == WaveTypes.BGRemoval)
            {
                intensity = rawdata.BaselineRemoved;
            }
            else
            {
                intensity = rawdata.Intensity;
            }

            int indexSr = 0, indexEr = 0, indexSel = 0;
            List<double> returnList = new List<double>();

            // All three positions are nearest-sample indices from GetIndex.
            indexSel = GetIndex(selectedWL);
            indexSr = GetIndex(startRange);
            indexEr = GetIndex(endRange);

            // minOne and minTwo track the smallest intensity on the lower-index and higher-index
            // side of the selected sample.
            double minOne = double.MaxValue;
            double minTwo = double.MaxValue;

            // Runs from indexSr up to, but not including, indexEr, and skips the selected index
            // itself. If indexSr is greater than indexEr the loop does not run.
            for (int index = indexSr; index < indexEr; index++)
            {
                if (index < indexSel && minOne > intensity[index])
                {
                    minOne = intensity[index];
                }
                if (index > indexSel && minTwo > intensity[index])
                {
                    minTwo = intensity[index];
                }

            }

            // Example: with wavelengths [5.0, 4.9, 4.8, 4.7], a range of 5.0 to 4.7 and a
            // selection of 4.86, the list starts 5.0, 4.7, then the intensities at indices 0, 3
            // and 1, then 1.
            returnList.Add(rawdata.Wavelength[indexSr]);
            returnList.Add(rawdata.Wavelength[indexEr]);
            returnList.Add(intensity[indexSr]);
            returnList.Add(intensity[indexEr]);
            returnList.Add(intensity[indexSel]);
            // The index is stored as a double, because the list holds doubles.
            returnList.Add(indexSel);

            return returnList;
        }

        /// <summary>
        /// Finds the sample nearest to a wavelength by absolute difference. It builds the
        /// difference list twice, sorts one copy and looks up the smallest value in the unsorted
        /// copy, so ties resolve to the lowest index.
        /// </summary>
        public int GetIndex(double range)
        {
            List<double> wlList = new List<double>();
            List<double> absList = new List<double>();
            int index = 0;
            // Null wavelengths throw here. An empty array leaves both lists empty, and absList[0]
            // below then throws.
            for (index = 0; index < rawdata.Wavelength.Length; index++)
            {
                wlList.Add(Math.Abs(range - rawdata.Wavelength[index]));
                absList.Add(Math.Abs(range - rawdata.Wavelength[index]));
            }

            absList.Sort();

            // Example: wavelengths [5.0, 4.9, 4.8] and range 4.86 give differences [0.14, 0.04,
            // 0.06]. The smallest is 0.04, so the result is 1.
            return wlList.IndexOf(absList[0]);
        }

        #region Interface IData member

        /// <summary>
        /// 指定された波長における強度値を取得します。
        /// </summary>
        /// <param name="waveType">強度値種類</param>
        /// <param name="WLval">波長(オングストローム単位)</param>
        public double GetIntensity(WaveTypes waveType, double WLval)
        {
            // The wavelength is snapped to its nearest sample, so any value, even outside the
            // scanned range, returns an edge intensity.
            int index = GetIndex(WLval);

            if (waveType == WaveTypes.Smoothing)
            {
                // Requires ProcessWaveform or CopySmoothData to have filled Smoothed.
                return rawdata.Smoothed[index];
            }
            else if (waveType == WaveTypes.BGRemoval)
            {
                return rawdata.BaselineRemoved[index];
            }

            // Any waveType other than Smoothing or BGRemoval reads the raw intensity.
            return rawdata.Intensity[index];
        }

        /// <summary>
        /// 指定されたIndexにおける波長値を取得する
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <returns>波長</returns>
        public double GetWaveLength(int index)
        {
            // No bounds check: an out-of-range index throws IndexOutOfRangeException.
            return rawdata.Wavelength[index];
        }

        /// <summary>
        /// 指定された波長範囲内の最大強度を取得します。
        /// </summary>
        /// <param name="waveType">強度値種類</param>
        /// <param name="startWL">範囲の開始波長(オングストローム単位)</param>
        /// <param name="endWL">範囲の終了波長(オングストローム単位)</param>
        /// <returns>最大強度</returns>
        public double GetMaxIntensity(WaveTypes waveType, double startWL, double endWL)
        {
            // Both limits are snapped to their nearest samples.
            int startIndex = GetIndex(startWL);
            int endIndex = GetIndex(endWL);

            // -1 is returned when the loop covers no samples.
            double maxIntensity = -1;
            double[] intensity = null;
            if (waveType == WaveTypes.Smoothing)
            {
                intensity = rawdata.Smoothed;
            }
            else if (waveType == WaveTypes.BGRemoval)
            {
                intensity = rawdata.BaselineRemoved;
            }
            else
            {
                intensity = rawdata.Intensity;
            }

            // Scans from endIndex up to startIndex inclusive, so it covers samples only when endWL
            // resolves to the lower index. Example: with wavelengths [7, 8, 9, 10], startWL 9.6
            // and endWL 7.9 give indices 3 and 1, and indices 1 to 3 are scanned.
            for (int index = endIndex; index <= startIndex; index++)
            {
                if (maxIntensity < intensity[index])
                {
                    maxIntensity = intensity[index];
                }
            }

            return maxIntensity;
        }

        /// <summary>
        /// 波形チャンネル特性値を取得します。
        /// </summary>
        /// <param name="waveType">強度値種類</param>
        /// <param name="bSearchBG">バックグラウンド波長検索</param>
        /// <param name="rangefrom">検索範囲の開始波長(オングストローム単位)</param>
        /// <param name="rangeto">検索範囲の終了波長(オングストローム単位)</param>
        /// <param name="peakPos">ピーク位置</param>
        /// <returns>リストの戻り値は、0：半値幅, 1：特性波長, 
        /// 2：バックグラウンド強度, 3：下限位置, 4：上限位置</returns>
        public List<double> WaveCharacteristics(WaveTypes waveType, bool bSearchBG, double rangefrom, double rangeto, int peakPos)
        {
            // Converts both range ends to sample indices and hands the chosen curve to
            // PeakAnalysis.SearchCharacteristicWL. The result comes back through its ref
            // arguments.
            List<double> returnList = new List<double>();
            int start = GetIndex(rangefrom);
            int end = GetIndex(rangeto);

            double halfWidth = 0.0;
            int high = 0, low = 0;
            double peakWl = 0.0, bgInt = 0.0;
            double[] intensity = null;

            // Smoothed and BaselineRemoved must already be computed when they are requested.
            if (waveType == WaveTypes.Smoothing)
            {
                intensity = rawdata.Smoothed;
            }
            else if (waveType == WaveTypes.BGRemoval)
            {
                intensity = rawdata.BaselineRemoved;
            }
            else
            {
                intensity = rawdata.Intensity;
            }

            // The 0.5 is the height fraction passed with the search. The documented first result
            // is the half width.
            PeakAnalysis.SearchCharacteristicWL(bSearchBG, intensity, start, end, peakPos, 0.5, ref low, ref high, ref halfWidth, ref peakWl, ref bgInt);

            returnList.Add(halfWidth);
            returnList.Add(peakWl);
            returnList.Add(bgInt);
            // The low and high indices are stored as doubles in the returned list.
            returnList.Add(low);
            returnList.Add(high);

            return returnList;
        }


        /// <summary>
        /// スペクトルデータのビューリスト化の描画処理に必要となるパラメータを算出して返却する。
        /// </summary>
        /// <param name="graphics">描画対象のGraphicsオブジェクト</param>
        /// <param name="width">キャンバス横幅(Ptr)</param>
        /// <param name="height">キャンバス高さ(Ptr)</param>
        /// <returns>DrawParamsオブジェクト</returns>
        public DrawParams CreateViewListDrawParams(Graphics graphics, int width, int height)
        {
            // Derives the font size and the plot margins for a view-list page from the canvas size
            // and measured text, then copies line, axis and peak styling from the spectrum and
            // user settings.
            DrawParams param = new DrawParams();

            //フォントサイズ算出
            float fMaxDrawCharWidth = width / 40f;
            int baseFontSize = (int)(ServiceBase<ConfigService>.Provider.SysGlobal.GraphFontSize);
            string fontFamily = ServiceBase<ConfigService>.Provider.SysGlobal.GraphFontName;
            int intMaxDrawCharWidth = (int)fMaxDrawCharWidth;
            if (intMaxDrawCharWidth > baseFontSize)
            {
                intMaxDrawCharWidth = baseFontSize;

                // Integer division: 1300/200 is 6 and keeps the base size, while 1400/200 is 7 and
                // drops the font to 8.
                if ((width / height) > 6)
                {
                    intMaxDrawCharWidth = 8;
                }
            }
            else if (intMaxDrawCharWidth < 8)
            {
                intMaxDrawCharWidth = 8;
            }


            // The font is only used to measure text and is disposed once the margins are known.
            using (Font bodyFont = new Font(fontFamily, intMaxDrawCharWidth))
            {
                // A six-digit sample string sizes the tick labels, and the unit label sizes the
                // margin opposite them.
                SizeF width6CharSize = graphics.MeasureString("000000", bodyFont);
                SizeF wlUnitSize = graphics.MeasureString("(" + ServiceBase<ConfigService>.Provider.SysEnv.Application.WLUnit.ToString() + ")", bodyFont);

                // The left margin is three character widths, but at least the six-digit label
                // width plus 7. Example: font 12 gives 36; if the label measures 40 wide, 36 <= 45
                // holds and the margin becomes 47.
                int viewListLocX = intMaxDrawCharWidth * 3;
                if (viewListLocX <= width6CharSize.Width + 5)
                {
                    viewListLocX = (int)(width6CharSize.Width) + 7;
                }
                int viewListLocY = intMaxDrawCharWidth * 3;
                if (viewListLocY <= (width6CharSize.Height + 5))
                {
                    viewListLocY = (int)(width6CharSize.Height) + 7;
                }
                // The unit label sizes the right and top margins. The top also gains half a label
                // height.
                int viewListMaxX = (int)(wlUnitSize.Width) + 3;
                int viewListMaxY = (int)(wlUnitSize.Height) + 3;
                viewListMaxY += (int)(width6CharSize.Height * 0.5);

                // The plot area is the canvas minus both margins on each axis. It can go negative
                // on a very small canvas.
                int drawWidth = width - (viewListLocX + viewListMaxX);
                int drawHeight = height - (viewListLocY + viewListMaxY);


                param.ViewType = ViewType.ViewList;
                param.PeakDisplay = true;
                param.Coord.X = viewListLocX;
                // The plot's top edge is the unit-label margin. viewListLocY is only subtracted
                // from the height, so that space is left below the plot.
                param.Coord.Y = viewListMaxY;
                param.FontSize = intMaxDrawCharWidth;
                param.Coord.Width = drawWidth;
                param.Coord.Height = drawHeight;
            }

            //スペクトルパラメータ取得
            SpectrumDispProp spectProp = (DataProp as QLDataProcProp).Spectrum;
            param.LineColor = spectProp.SpectrumLineColor;
            param.LineStyle = spectProp.SpectrumLineStyle;
            // XMin comes from the end wavelength and XMax from the start, both in Å, so start is
            // the larger value.
            param.XMin = spectProp.WavelengthEnd.GetValue(WavelengthUnit.AA);
            param.XMax = spectProp.WavelengthStart.GetValue(WavelengthUnit.AA);
            param.YMax = spectProp.IntensityFS;
            param.YMin = spectProp.IntensityBG;
            param.PeakColor = spectProp.PeakLabelColor;
            param.PeakFontSize = spectProp.PeakLabelFontSize;
            // Colours and grid switches come from the shared user config, not from this data's
            // DataProp.
            param.BackColor = AppQLUserProp.GraphDispSettings.GraphInBkgColor;
            param.BorderColor = AppQLUserProp.GraphDispSettings.AxisColor;
            param.GridColor = AppQLUserProp.GraphDispSettings.GridColor;
            param.XGridRequirement = AppQLUserProp.GraphDispSettings.XAxis;
            param.YGridRequirement = AppQLUserProp.GraphDispSettings.YAxis;
            param.AxisColor = AppQLUserProp.GraphDispSettings.AxisColor;
            param.PeakVertical = AppQLUserProp.ViewlistDispSettings.Vertical;
            param.Xray = AppQLUserProp.ViewlistDispSettings.XRay;
            param.WaveFormType = AppQLUserProp.ViewlistDispSettings.WaveformType;

            return param;
        }


        /// <summary>
        /// スペクトルデータのビューリストページの画像を通知する
        /// ※表示切替画面の画像作成で使用する
        /// </summary>
        /// <param name="width">画像の横幅</param>
        /// <param name="height">画像の高さ</param>
        /// <param name="props">描画を行うためのパラメータ</param>
        /// <returns>作成した画像</returns>
        public override MemoryStream MakeImage(int width, int height, PropsBase props)
        {
            // Records the drawing into an enhanced metafile and returns the metafile's stream. The
            // reference is taken inside the using block, before the metafile is disposed.
            MemoryStream memoryStream;
            using (EnhancedMetafile emf = new EnhancedMetafile(width, height))
            {
                // Quality hints are set before Draw, so all recorded primitives use them.
                emf.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                emf.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                emf.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                Draw(emf.Graphics, width, height, props);

                memoryStream = emf.MemoryStream;
            }
            return memoryStream;
        }

        /// <summary>
        /// 渡されたパラメータに基づいたデータを描画する。
        /// </summary>
        /// <param name="graphics">描画対象のGraphicsオブジェクト</param>
        /// <param name="width">キャンバス横幅(Ptr)</param>
        /// <param name="height">キャンバス高さ(Ptr)</param>
        /// <param name="drawProps">描画に必要なパラメータ</param>
        public override void Draw(Graphics graphics, int width, int height, PropsBase drawProps)
        {
            // drawProps must be a DrawParams. Any other type becomes null and fails at the first
            // member access.
            DrawParams param = drawProps as DrawParams;

            //波形データ更新
            xValues = GetWavelengthArray(param, xValues);

            // The y values come from the crystal's smoothing settings and may be divided to cps or
            // turned to log10 by the private overload.
            yValues = GetIntensityArray(param, yValues);


            // The measurement progress is copied in so the drawers can reflect a spectrum that is
            // still being measured.
            param.MeasureState = this.measureState;
            param.MeasurePos = this.measurepos;
            param.TotalDwellTime = this.DwellTime();

            // Remembers the target panel size from the latest draw.
            this.targetPanelSize.Width = width;
            this.targetPanelSize.Height = height;


            // DrawData receives the converted arrays, the plot rectangle and the axis limits
            // before it draws.
            DrawData drawData = new DrawData();
            drawData.SetColor(param.LineColor);
            drawData.SetLineStyle(param.LineStyle);
            drawData.SetOrigin(new PointF(param.Coord.X, param.Coord.Y));
            drawData.SetXValues(xValues);
            drawData.SetYData(yValues);
            drawData.SetWidth(param.Coord.Width);
            drawData.SetHeight(param.Coord.Height);
            drawData.SetxMin(param.XMin);
            drawData.SetXMax(param.XMax);
            drawData.SetxMinCond(param.XMinCond);
            drawData.SetxMaxCond(param.XMaxCond);
            drawData.SetYMin(param.YMin);
            drawData.SetYMax(param.YMax);

            // An eV axis is always drawn left to right, whatever direction the caller set.
            if (param.WLUnit == WavelengthUnit.EV.ToString())
            {
                param.DrawDirection = DrawDirection.Left2Right;
            }
            drawData.SetDirection(param.DrawDirection);

            // The shift is stored in Å. It is converted for nm and set to zero for eV, and the
            // value given to the drawer is also written back into param.
            double globalShiftWL = (DataProp as QLDataProcProp).QLProcess.SpectrumDisp.ShiftWL;

            if (param.WLUnit.Equals(WavelengthUnit.AA.ToString()))
            {
                drawData.SetShiftWavelength(globalShiftWL);
                param.ShiftWL = globalShiftWL;

            }
            else if (param.WLUnit.Equals(WavelengthUnit.NM.ToString()))
            {
                double newVal = Wavelength.ConvertTo(globalShiftWL, WavelengthUnit.AA, WavelengthUnit.NM);
                drawData.SetShiftWavelength(newVal);
                param.ShiftWL = newVal;
            }
            else
            {//WavelengthUnit.EV
                double newVal = 0.0;
                drawData.SetShiftWavelength(newVal);
                param.ShiftWL = newVal;
            }

            // Sets the x values again together with the limits.
            drawData.SetXValuesXminXmax(xValues, param.XMin, param.XMax);

            //描画する。
            PointF[] points = param.GraphicsPath.GetPoint();
            // Clips to the caller's polygon when one is given, otherwise to the plot rectangle, so
            // the line cannot spill into the margins.
            if (points != null && points.Length > 0)
            {
                System.Drawing.Drawing2D.GraphicsPath grpPath = new System.Drawing.Drawing2D.GraphicsPath();
                grpPath.AddPolygon(points);
                graphics.SetClip(grpPath);
                // The clip region is set from the path, so the path can be released at once.
                grpPath.Dispose();
            }
            else
            {
                graphics.SetClip(new System.Drawing.Rectangle(param.Coord.X, param.Coord.Y, param.Coord.Width, param.Coord.Height));
            }

            drawData.SetLineWidth(param.SpectrumLineWidth);
            drawData.Draw(graphics, width, height);
            // The clip is reset before the peak names are drawn, so labels can extend beyond the
            // plot.
            graphics.ResetClip();

            if ((DataProp as QLDataProcProp).QLProcess.PeakLists.Count > 0)
            {
                // SetPeakList creates a new peakStrings, which the axis setters below then
                // configure.
                SetPeakList((DataProp as QLDataProcProp).QLProcess.PeakLists, param);

                // 対軸の上限・下限を設定する(ピーク名描画処理にて使用)
                peakStrings.SetXMax(param.XMax);
                peakStrings.SetYMax(param.YMax);
                peakStrings.SetXMin(param.XMin);
                peakStrings.SetYMin(param.YMin);
                peakStrings.SetXMaxCond(param.XMaxCond);
                peakStrings.SetXMinCond(param.XMinCond);
                peakStrings.SetLogScale(param.ScaleType);

                // 特性Ｘ線名を描画する。
                peakStrings.Draw(graphics, width, height);

            }
        }

        /// <summary>
        /// X軸の波長値を取得する
        /// </summary>
        /// <param name="param">波形描画のパラメータ</param>
        /// <param name="xValues">抽出した値を格納する配列</param>
        /// <returns>波長配列</returns>
        private double[] GetWavelengthArray(DrawParams param, double[] xValues)
        {
            // Returns null when no samples exist. The incoming array is not read; its parameter is
            // only reused for the result.
            if (rawdata.Wavelength == null)
            {
                return null;
            }
            //波形データ更新
            xValues = this.GetWavelengthArray();

            // Å is the stored unit, so the live rawdata array is returned unchanged.
            if (param.WLUnit.Equals(WavelengthUnit.AA.ToString()) == true)
            {
                // 何もしない
            }
            // eV and nm each produce a newly allocated array through GetNewWaveLengthUnit.
            if (param.WLUnit.Equals(WavelengthUnit.EV.ToString()) == true)
            {
                //波長をｅＶに変換する。

                xValues = GetNewWaveLengthUnit(xValues, WavelengthUnit.EV);
            }
            if (param.WLUnit.Equals(WavelengthUnit.NM.ToString()) == true)
            {
                //波長をｎｍに変換する。
                xValues = GetNewWaveLengthUnit(xValues, WavelengthUnit.NM);
            }

            return xValues;
        }

        /// <summary>
        /// Y軸の強度値の配列を返却する
        /// </summary>
        /// <param name="param">波形描画のパラメータ</param>
        /// <param name="yValues">抽出した値を格納する配列</param>
        /// <returns>強度値配列</returns>
        private double[] GetIntensityArray(DrawParams param, double[] yValues)
        {
            // GetCrystal returns null when the sequence has no crystal for this channel, and
            // crystal.Name then throws.
            CondQLCrystalProp crystal = this.GetCrystal();
            yValues = GetIntensityArray(param.WaveFormType, crystal.Name);

            // cps divides by the dwell. DwellTime already substitutes 1.0 for zero, and the
            // threshold also skips near-zero values. Example: 500 counts over a 2.5 dwell gives
            // 200.
            if (param.IntUnit == IntensityType.cps.ToString() && DwellTime() > 0.0000001)
            {
                for (int i = 0; i < yValues.Length; i++)
                {
                    yValues[i] = yValues[i] / DwellTime();
                }
            }

            // For a log scale, values below 1 become 0 so no logarithm is negative. Example: 1000
            // becomes 3.
            if (param.ScaleType == IntensityScaleTypes.LOG)
            {
                for (int j = 0; j < yValues.Length; j++)
                {
                    if (yValues[j] < 1)
                    {
                        yValues[j] = 0.0;
                    }
                    else
                    {
                        yValues[j] = Math.Log10(yValues[j]);
                    }
                }
            }

            return yValues;
        }

        /// <summary>
        /// ピーク名に表示するピークをセットする
        /// </summary>
        /// <param name="peakList">ピークリスト</param>
        /// <param name="param">ページごとの描画パラメータ</param>
        public void SetPeakList(PropsList<PeakListProp> peakList, DrawParams param)
        {
            // A new DrawPeakNames replaces any earlier one at each call, so settings from an
            // earlier draw do not carry over.
            if (null != peakList && peakList.Count > 0)
            {
                peakStrings = new DrawPeakNames();

                // The arrays hold one slot per peak. Peaks with an empty name leave a null name
                // and zero coordinates.
                double[] peakWL = new double[peakList.Count];
                double[] peakInt = new double[peakList.Count];
                string[] peakNames = new string[peakList.Count];
                for (int idx = 0; idx < peakList.Count; idx++)
                {
                    if (string.IsNullOrEmpty(peakList[idx].PeakName) == false)
                    {
                        peakNames[idx] = peakList[idx].PeakName;

                        // Without X-ray notation only the text before the first space is kept.
                        // Example: "ABC DEF" becomes "ABC".
                        if (param.Xray == false)
                        {
                            // X線の定数を除去する。
                            int index = peakNames[idx].IndexOf(" ");
                            if (index != -1)
                            {
                                peakNames[idx] = peakNames[idx].Substring(0, index);
                            }
                        }

                        // PeakPos indexes the arrays from the latest draw, so those arrays must
                        // already hold the current spectrum. The shift is added in the display
                        // unit.
                        peakWL[idx] = xValues[peakList[idx].PeakPos] + param.ShiftWL;
                        peakInt[idx] = yValues[peakList[idx].PeakPos];
                    }
                }

                // Horizontal labels unless the parameters ask for vertical ones.
                Direction direction = Calvetix.XB.Epma.DrawLib.Direction.Horizontal;
                if (param.PeakVertical == true)
                {
                    direction = Calvetix.XB.Epma.DrawLib.Direction.Vertical;
                }

                // Continues in the overload that applies the stored label offsets from Peakpos.
                SetPeaks(peakNames, peakWL, peakInt, direction, param.PeakColor, (DataProp as QLDataProcProp).QLProcess.Peakpos, param);

            }
        }

        /// <summary>
        /// ピーク名を表示する為のメソッド
        /// </summary>
        /// <param name="peakNames">ピーク名の配列</param>
        /// <param name="peakWL">表示するピークの波長値</param>
        /// <param name="peakInt">表示するピークの強度値</param>
        /// <param name="direction">ピーク名の表示向きフラグ(横方向か縦方向か)</param>
        /// <param name="pkColor">ピーク名の色</param>
        /// <param name="param">ページごとの描画パラメータ</param>
        public void SetPeaks(string[] peakNames, double[] peakWL, double[] peakInt,
            Calvetix.XB.Epma.DrawLib.Direction direction, Color pkColor, DrawParams param)
        {
            // Does nothing without peakStrings or names. Otherwise it writes plot geometry into
            // each matching Peakpos entry and configures the label drawer.
            if (null != this.peakStrings && null != peakNames && peakNames.Length > 0)
            {
                float[] peakX = new float[peakNames.Length];
                float[] peakY = new float[peakNames.Length];

                // Resolves the display units once, so peak coordinates can be converted back to Å
                // and raw counts.
                Calvetix.XB.Epma.Types.WavelengthUnit enviromentWLUnit = Calvetix.XB.Epma.Types.WavelengthUnit.AA;
                if (param.WLUnit.ToString() == Calvetix.XB.Epma.Types.WavelengthUnit.NM.ToString())
                {
                    enviromentWLUnit = Calvetix.XB.Epma.Types.WavelengthUnit.NM;
                }
                else if (param.WLUnit.ToString() == Calvetix.XB.Epma.Types.WavelengthUnit.EV.ToString())
                {
                    enviromentWLUnit = Calvetix.XB.Epma.Types.WavelengthUnit.EV;
                }

                // Any intensity unit other than cps is treated as kcps.
                Calvetix.XB.Epma.Types.IntensityType enviromentIntUnit = Calvetix.XB.Epma.Types.IntensityType.kcps;
                if (param.IntUnit.ToString() == Calvetix.XB.Epma.Types.IntensityType.cps.ToString())
                {
                    enviromentIntUnit = Calvetix.XB.Epma.Types.IntensityType.cps;
                }

                for (int i = 0; i < peakNames.Length; i++)
                {
                    QLProcessProp qlProcessProp = (DataProp as QLDataProcProp).QLProcess;

                    peakX[i] = (float)peakWL[i];
                    peakY[i] = (float)peakInt[i];

                    // Only peaks with a matching Peakpos entry receive geometry. Load,
                    // OnMeasureEnd and SetSpectrumProp keep Peakpos the same length as PeakLists.
                    if (i < qlProcessProp.Peakpos.Count)
                    {
                        PeakPosProp peakPosition = qlProcessProp.Peakpos[i];

                        peakPosition.GraphLocX = param.Coord.X;
                        peakPosition.GraphLocY = param.Coord.Y;
                        peakPosition.Width = param.Coord.Width;
                        peakPosition.Height = param.Coord.Height;
                        // Each entry gets its own GraphicsPathProp holding the points of the
                        // current clip polygon.
                        peakPosition.GraphicsPath = new GraphicsPathProp();
                        peakPosition.GraphicsPath.SetPoint(param.GraphicsPath.GetPoint());
                        // XMax maps to StartWL and XMin to EndWL, each converted from the display
                        // unit back to Å.
                        peakPosition.StartWL = Wavelength.ConvertTo(param.XMax, enviromentWLUnit, WavelengthUnit.AA);
                        peakPosition.EndWL = Wavelength.ConvertTo(param.XMin, enviromentWLUnit, WavelengthUnit.AA);
                        peakPosition.RPx = (float)Wavelength.ConvertTo(peakWL[i], enviromentWLUnit, WavelengthUnit.AA);

                        // Undoes the display transforms, the log first and then the cps division.
                        // Example: a log YMax of 3 becomes 1000, and with cps and a dwell of 2
                        // that becomes 2000.
                        double max = param.YMax;
                        double min = param.YMin;
                        double rpy = peakInt[i];
                        if (param.ScaleType == IntensityScaleTypes.LOG)
                        {
                            max = Math.Pow(10.0, max);
                            min = Math.Pow(10.0, min);
                            // The value is cast to float here, before the cps multiplication.
                            rpy = (float)Math.Pow(10.0, rpy);
                        }
                        if (enviromentIntUnit == IntensityType.cps)
                        {
                            max = max * DwellTime();
                            min = min * DwellTime();
                            rpy = rpy * DwellTime();
                        }

                        peakPosition.MaxInt = max;
                        peakPosition.MinInt = min;
                        peakPosition.RPy = (float)rpy;

                        // While the data is unedited, the layout values written above are not
                        // allowed to mark this peak entry as edited.
                        if (this.dirty == false)
                        {
                            peakPosition.ClearDirty();
                        }
                    }
                }

                // The label drawer gets the plot rectangle as its origin.
                peakStrings.SetOrigin(new PointF(param.Coord.X, param.Coord.Y));
                peakStrings.SetOriginWidthHeight(param.Coord.Width, param.Coord.Height);
                PointF[] AreaPoints = param.GraphicsPath.GetPoint();
                System.Drawing.Drawing2D.GraphicsPath GraphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
                // The name area is the bounding box of the clip polygon, when one exists.
                if (AreaPoints != null && AreaPoints.Length > 0)
                {
                    GraphicsPath.AddPolygon(AreaPoints);
                }

                if (GraphicsPath.PointCount != 0)
                {
                    RectangleF rect = GraphicsPath.GetBounds();
                    peakStrings.SetOriginName(new PointF(rect.X, rect.Y));
                    peakStrings.SetOriginWidthHeightName(rect.Width, rect.Height);
                }
                GraphicsPath.Dispose();

                // Names, colour, positions, orientation and font are handed over last, after the
                // geometry.
                peakStrings.SetPeaks(peakNames);
                peakStrings.SetPKColor(pkColor);
                peakStrings.SetPeakPos(peakX, peakY);
                peakStrings.SetDirection(direction);
                peakStrings.SetDrawDirection(param.DrawDirection);
                peakStrings.SetFont(param.DefaultFontName, param.PeakFontSize);
                peakStrings.SetLogScale(param.ScaleType);
            }
        }

        /// <summary>
        /// 各スペクトルの描画情報、ピーク名や座標情報を格納、描画の設定を行う
        /// </summary>
        /// <param name="peakNames">ピーク名の配列</param>
        /// <param name="peakWL">表示するピークの波長値</param>
        /// <param name="peakInt">表示するピークの強度値</param>
        /// <param name="direction">ピーク名の表示向きフラグ(横方向か縦方向か)</param>
        /// <param name="pkColor">ピーク名の色</param>
        /// <param name="peakPositions">ピーク座標</param>
        /// <param name="param">ページごとの描画パラメータ</param>
        public void SetPeaks(string[] peakNames, double[] peakWL, double[] peakInt,
            Direction direction, Color pkColor, PropsList<PeakPosProp> peakPositions, DrawParams param)
        {
            // Converts each stored label offset to the display units and hands the offsets to the
            // label drawer, then runs the six-argument overload.
            if (null != peakPositions && peakPositions.Count > 0)
            {
                float[] peakX = new float[peakPositions.Count];
                float[] peakY = new float[peakPositions.Count];

                for (int i = 0; i < peakPositions.Count; i++)
                {
                    peakX[i] = peakPositions[i].RPSx;

                    // nm offsets are the stored value divided by 10.
                    if (param.WLUnit == WavelengthUnit.NM.ToString())
                    {
                        peakX[i] = peakPositions[i].RPSx / 10f;
                    }
                    else if (param.WLUnit == WavelengthUnit.EV.ToString())
                    {
                        // For eV the constant is divided by the offset plus the peak's reference
                        // position. A zero offset yields 0.
                        if (peakPositions[i].RPSx != 0) peakX[i] = 12.398173f / (peakPositions[i].RPSx + peakPositions[i].RPx);
                        else peakX[i] = 0f;
                    }

                    peakY[i] = peakPositions[i].RPSy;

                    if (param.IntUnit == IntensityType.cps.ToString())
                    {
                        // For cps the offset is divided by the dwell.
                        peakY[i] = peakPositions[i].RPSy / (float)DwellTime();
                    }

                    if (param.ScaleType == IntensityScaleTypes.LOG)
                    {
                        // On a log axis the offset becomes a difference of logs above the peak.
                        // Example: peakInt 2 and offset 900 give log10(900 + 100) - 2 = 1.
                        peakY[i] = (float)(Math.Log10(peakY[i] + Math.Pow(10.0, peakInt[i])) - peakInt[i]);
                    }
                }

                // Labels can be moved only when stored offsets exist.
                peakStrings.SetPeakMovmentSupport(Required.Support);
                peakStrings.SetPeakOffsets(peakX, peakY);
            }
            else
            {
                // This path also writes to peakStrings, so SetPeakList must have created it.
                peakStrings.SetPeakMovmentSupport(Required.NotSupport);
            }

            this.SetPeaks(peakNames, peakWL, peakInt, direction, pkColor, param);
        }

        /// <summary>
        /// ピークマーカーの再描画時、画像ファイルを返却する処理
        /// </summary>
        /// <param name="width">画像横幅</param>
        /// <param name="height">画像高さ</param>
        /// <param name="param">各スペクトルの描画情報</param>
        /// <param name="processProps">プロセス情報</param>
        /// <returns>画像ファイル</returns>
        public override MemoryStream MakeSpecificImage(int width, int height, PropsBase param, PropsBase processProps)
        {
            // Same metafile pipeline as MakeImage, but draws through DrawGraphQL with explicit
            // process settings.
            MemoryStream memoryStream;
            using (EnhancedMetafile emf = new EnhancedMetafile(width, height))
            {
                emf.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                emf.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                emf.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                // Both arguments are cast with as. A mismatched type arrives as null.
                DrawGraphQL(emf.Graphics, width, height, param as DrawParams, processProps as QLProcessProp);

                memoryStream = emf.MemoryStream;
            }
            return memoryStream;
        }

        /// <summary>
        /// QLクラスのグラフ描画の処理を行う
        /// </summary>
        /// <param name="graphics">描画先のグラフィックス</param>
        /// <param name="width">Ptr単位の幅</param>
        /// <param name="height">Ptr単位の高さ</param>
        /// <param name="param">表示条件</param>
        /// <param name="qlprops">各スペクトルの描画情報</param>
        public void DrawGraphQL(Graphics graphics, int width, int height, DrawParams param, QLProcessProp qlprops)
        {
            #region Error check

            // Works on a copy, so the unit and limit changes below do not alter the caller's
            // parameters.
            DrawParams props = new DrawParams();
            param.CopyTo(props);

            #endregion

            var crystal = this.GetCrystal();

            // Without a crystal or a data file nothing is drawn, not even the background.
            if (crystal == null || this.DataFile == null)
            {
                return;
            }

            props.MeasureState = this.measureState;
            props.MeasurePos = this.measurepos;
            props.TotalDwellTime = this.DwellTime();

            // The outer background colour comes from a different user settings section for the
            // view list than for the other views.
            if (props.ViewType == ViewType.ViewList)
            {
                using (Brush bgColor = new SolidBrush(this.AppQLUserProp.GraphDispSettings.GraphOutBkgColor))
                {
                    graphics.FillRectangle(bgColor, 0, 0, width, height);
                }
            }
            else
            {
                using (Brush bgColor = new SolidBrush(this.AppQLUserProp.QLGraphDisp.GraphOutBkgColor))
                {
                    graphics.FillRectangle(bgColor, 0, 0, width, height);
                }
            }

            switch (props.ViewType)
            {
                #region ViewType.ViewList
                // View list: the y curve comes from the crystal smoothing settings. Units are then
                // forced to the environment wavelength unit and kcps.
                case ViewType.ViewList:

                    // Y軸WaveFormを強度値に応じて更新
                    this.yValues = this.GetIntensityArray(props.WaveFormType, crystal.Name);

                    props.WLUnit = ServiceBase<ConfigService>.Provider.SysEnv.Application.WLUnit.ToString();
                    props.IntUnit = IntensityType.kcps.ToString();

                    // X軸波長値を更新
                    this.xValues = this.GetWavelengthArray(props, this.xValues);

                    // 最小値、最大値をユーザー単位に応じて更新
                    if (props.WLUnit.Equals(WavelengthUnit.NM.ToString()) == true)
                    {
                        // Limits are stored in Å and converted only for nm. Other units keep them
                        // as stored.
                        props.XMin = Wavelength.ConvertTo(props.XMin, WavelengthUnit.AA, WavelengthUnit.NM);
                        props.XMax = Wavelength.ConvertTo(props.XMax, WavelengthUnit.AA, WavelengthUnit.NM);
                    }

                    #region スペクトルのWavelength Shift値を取得し企画側に渡す

                    // WavelengthShiftの取得　2010/12/23
                    var globalShiftWL = (this.DataProp as QLDataProcProp).QLProcess.SpectrumDisp.ShiftWL;

                    // 波長単位を強度単位と一致させる。
                    if (props.WLUnit == WavelengthUnit.NM.ToString())
                    {
                        // The shift is taken from DataProp and divided by 10 for nm.
                        globalShiftWL = globalShiftWL / 10;
                    }

                    // 波長単位反映後の値を保存しておく(同じ値を計算しなおすので保存しておくようにした)
                    props.ShiftWL = globalShiftWL;

                    // Shift値をviewListにセットする
                    this.graphQLViewList.SetShiftWavelength(globalShiftWL);
                    #endregion

                    //overrideとDrawGraph開始
                    graphQLViewList.SetCondProp((this.DataFile.Condition as CondQLProp));
                    graphQLViewList.SetCrystalProp(this.GetCrystal());
                    graphQLViewList.SetDrawParams(props);
                    graphQLViewList.SetXValuesXminXmax(xValues, props.XMin, props.XMax);
                    graphQLViewList.SetYValuesYminYmax(yValues, props.YMin, props.YMax);
                    props.TotalDwellTime = this.DwellTime();
                    // The view list takes its peaks from DataProp, not from the qlprops argument.
                    graphQLViewList.SetPeakList((this.DataProp as QLDataProcProp).QLProcess, props);
                    graphQLViewList.Draw(graphics, width, height);
                    break;
                #endregion
                #region ViewType.ViewQL
                // QL view: the shift comes from the caller's parameters instead of DataProp.
                case ViewType.ViewQL:


                    // 波長単位、強度単位、WavelengthShift値をDispSetting画面より取得し企画側に渡す
                    props.WLUnit = ServiceBase<ConfigService>.Provider.SysEnv.Application.WLUnit.ToString();
                    // Intensity is always kcps here, whatever the caller passed.
                    props.IntUnit = IntensityType.kcps.ToString();

                    // X軸波長値を更新
                    this.xValues = this.GetWavelengthArray(props, this.xValues);

                    // 最小値、最大値をユーザー単位に応じて更新
                    if (props.WLUnit.Equals(WavelengthUnit.NM.ToString()) == true)
                    {
                        props.XMin = Wavelength.ConvertTo(props.XMin, WavelengthUnit.AA, WavelengthUnit.NM);
                        props.XMax = Wavelength.ConvertTo(props.XMax, WavelengthUnit.AA, WavelengthUnit.NM);
                    }
                    // プロパティを設定する。
                    graphQLViewQL.SetCrystalProp(this.GetCrystal());
                    #region スペクトルのWavelength Shift値を取得し企画側に渡す

                    if (props.WLUnit == WavelengthUnit.NM.ToString())
                    {
                        // The caller's shift is in Å and is divided by 10 for nm.
                        props.ShiftWL = props.ShiftWL / 10;
                    }

                    #endregion
                    graphQLViewQL.SetShiftWavelength(props.ShiftWL);

                    graphQLViewQL.SetDrawParams(props);

                    //オーバーライトし、グラフを作る

                    this.yValues = new double[xValues.Length];

                    //表示波形の設定 SearchState.AddLib.AddLibProp.DispWave
                    switch (props.WaveFormType)
                    {
                        // The curve is chosen by props.WaveFormType. LSPMOD shows the
                        // baseline-removed curve only when qlprops enables the baseline. Smoothed
                        // and BaselineRemoved must already exist.
                        case WaveformType.SRAW:
                            rawdata.Intensity.CopyTo(yValues, 0);
                            break;
                        case WaveformType.SSP:
                            rawdata.Smoothed.CopyTo(yValues, 0);
                            break;
                        case WaveformType.LSPMOD:
                            if (qlprops.WaveFormProcess.BaseLineCalc == true)
                            {
                                rawdata.BaselineRemoved.CopyTo(yValues, 0);
                            }
                            else
                            {
                                rawdata.Smoothed.CopyTo(yValues, 0);
                            }
                            break;
                        default:
                            rawdata.Intensity.CopyTo(yValues, 0);
                            break;
                    }

                    graphQLViewQL.SetXValuesXminXmax(xValues, props.XMin, props.XMax);
                    graphQLViewQL.SetYValuesYminYmax(yValues, props.YMin, props.YMax);
                    props.TotalDwellTime = this.DwellTime();

                    #region Ver10.20.00_QLData設計書 集計結果レポート印刷 needUpdate check
                    // Peaks come from the qlprops argument, not from DataProp.
                    graphQLViewQL.SetPeakList(qlprops, props);
                    #endregion
                    graphQLViewQL.Draw(graphics, width, height);

                    //for baseLine value
                    graphics.SetClip(new System.Drawing.Rectangle(props.Coord.X, props.Coord.Y, props.Coord.Width, props.Coord.Height));
                    // The baseline is drawn clipped to the plot rectangle, and the clip is reset
                    // afterwards.
                    graphQLViewQL.DrawBaseLine(graphics, width, height, qlprops);
                    graphics.ResetClip();

                    break;
                #endregion
                #region ViewType.BackgrounSubtract
                // Only the background is painted for this view.
                case ViewType.BackgrounSubtract:
                    break;
                #endregion
                #region ViewType.SpectrumExtract
                // Spectrum extraction chooses its curve by qlprops.WaveformType rather than by the
                // draw parameters.
                case ViewType.SpectrumExtract:


                    // A fresh array, so the graph never writes into rawdata.
                    this.yValues = new double[rawdata.Intensity.Length];

                    switch (qlprops.WaveformType)
                    {
                        case WaveTypes.Raw:
                            rawdata.Intensity.CopyTo(yValues, 0);
                            break;
                        case WaveTypes.Smoothing:
                            rawdata.Smoothed.CopyTo(yValues, 0);
                            break;
                        case WaveTypes.BGRemoval:
                            if (qlprops.WaveFormProcess.BaseLineCalc == true)
                            {
                                rawdata.BaselineRemoved.CopyTo(yValues, 0);
                            }
                            else
                            {
                                rawdata.Smoothed.CopyTo(yValues, 0);
                            }
                            break;
                        default:
                            rawdata.Intensity.CopyTo(yValues, 0);
                            break;
                    }

                    props.WLUnit = ServiceBase<ConfigService>.Provider.SysEnv.Application.WLUnit.ToString();
                    props.IntUnit = IntensityType.kcps.ToString();

                    // X軸波長値を更新
                    this.xValues = this.GetWavelengthArray(props, this.xValues);

                    // 最小値、最大値をユーザー単位に応じて更新
                    if (props.WLUnit.Equals(WavelengthUnit.NM.ToString()) == true)
                    {
                        props.XMin = Wavelength.ConvertTo(props.XMin, WavelengthUnit.AA, WavelengthUnit.NM);
                        props.XMax = Wavelength.ConvertTo(props.XMax, WavelengthUnit.AA, WavelengthUnit.NM);
                    }

                    // グラフ描画パラメータを再設定、再描画。
                    graphSpectExt.SetDrawParams(props);
                    // Axes and peaks are set before Draw, as in the other views.
                    graphSpectExt.SetXValuesXminXmax(xValues, props.XMin, props.XMax);
                    graphSpectExt.SetYValuesYminYmax(yValues, props.YMin, props.YMax);
                    props.TotalDwellTime = this.DwellTime();

                    // ピーク名描画位置を再設定
                    #region Ver10.20.00_QLData設計書 集計結果レポート印刷 needUpdate check
                    graphSpectExt.SetPeakList(qlprops, props);
                    #endregion

                    graphSpectExt.Draw(graphics, width, height);

                    break;
                #endregion
                #region Default
                default:
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// スペクトル抽出後のデータを保存する
        /// </summary>
        /// <param name="processProp">プロセス情報</param>
        public void SaveSpectralExtracted(QLProcessProp processProp)
        {
            //最大波長、最小波長のIndexを取得する
            int startWL = GetIndex(processProp.SpectralMaxWL);
            // startWL is the index of the largest wavelength and endWL that of the smallest.
            // Example: indices 10 and 40 give 31 samples. If endWL is smaller than startWL, the
            // allocation gets a negative size and throws.
            int endWL = GetIndex(processProp.SpectralMinWL);
            int index = 0;

            double[] wlArray = new double[endWL - startWL + 1];
            double[] intArray = new double[endWL - startWL + 1];
            // Copies the raw, unsmoothed samples between the two indices, inclusive.
            for (int i = startWL; i <= endWL; i++)
            {
                wlArray[index] = this.rawdata.Wavelength[i];
                intArray[index] = rawdata.Intensity[i];
                index++;
            }

            //confのサンプル情報
            SampleProp sampleProp = new SampleProp();

            // The path is split on backslashes, and the three directory names just above the file
            // become group, sample and subset. Example: X:\a\G\S\U\f gives G, S and U, and dirPath
            // becomes X:\a.
            string[] fileTokens = this.DataFile.FilePath.Split('\\');
            sampleProp.GroupName = fileTokens[fileTokens.Length - 4];
            sampleProp.SampleName = fileTokens[fileTokens.Length - 3];
            sampleProp.SubsetName = fileTokens[fileTokens.Length - 2];
            sampleProp.SampleComment = this.DataFile.Props.Comment;
            sampleProp.Analyzer = ServiceBase<UserService>.Provider.CurrentUser.Name;
            sampleProp.FileName = processProp.SavePath;
            sampleProp.TimeStamp = DataFileNameTimeStamp.Yes;

            string dirPath = string.Empty;
            // Rejoins the tokens above the group folder into the parent directory handed to
            // CreateST.
            for (int loopLength = 0; loopLength < fileTokens.Length - 4; loopLength++)
            {
                if (dirPath != string.Empty)
                {
                    dirPath = dirPath + "\\" + fileTokens[loopLength];
                }
                else
                {
                    dirPath = fileTokens[loopLength];
                }
            }

            // _stxファイルのレコードを作成
            CondSTProp st = new CondSTProp();

            // A clone of the condition, so the references copied into st never reach the stored
            // condition.
            CondQLProp condition = Calvetix.XB.Epma.Base.PropsBase.Clone(this.DataFile.Condition) as CondQLProp;
            st.AutoSequence = condition.AutoSequence;
            st.Beam = condition.Beam;
            st.BeamMonitor = condition.BeamMonitor;
            st.FileProperty = condition.FileProperty;
            st.GetPositionImage = condition.GetPositionImage;
            st.ManualPosition = condition.ManualPosition;
            st.PositionCondition = condition.PositionCondition;
            // Only the first position is carried over. A condition with no positions throws here.
            st.Positions.Add(condition.Positions[0]);
            st.TimeMode = true;

            // Sequence
            CondMeasureSeqProp newMeasureSeqProp = new CondMeasureSeqProp();

            // Set measure condition of the sequence(ChannelSample1).
            for (int chIndex = 0; chIndex < 5 ; chIndex++)
            {
                // Five sequence slots: this data's channel gets 0 and the others -1. Example:
                // channel 2 sets slot 1 to 0.
                if( chIndex == Channel - 1 )
                {
                    newMeasureSeqProp[(CondMeasureSeqProp.Item)chIndex] = 0;
                }else{
                    newMeasureSeqProp[(CondMeasureSeqProp.Item)chIndex] = -1;
                }
            }

            st.Sequences.Add(newMeasureSeqProp);

            st.StopAtPositions = condition.StopAtPositions;

            // qlx crystal
            Calvetix.XB.Epma.Condition.CondQLCrystalProp qlx = this.GetCrystal();

            // stx xray
            Calvetix.XB.Epma.Props.XRayProp xray = new XRayProp();
            xray.Channel = this.Channel;
            xray.CrystalDir = qlx.Dir;
            xray.CrystalName = qlx.Name;
            xray.CrystalType = qlx.Type;
            // The search range is the extracted range in Å.
            xray.PKSearchWLMax = new Wavelength(processProp.SpectralMaxWL, WavelengthUnit.AA);
            xray.PKSearchWLMin = new Wavelength(processProp.SpectralMinWL, WavelengthUnit.AA);

            // その他
            xray.PeakSearchType = PeakSearchType.Max;
            xray.PeakSearchPitch = qlx.PitchWL;
            // The dwell recorded for the new file is the accumulated total of this spectrum.
            xray.PeaKSearchDwell = rawdata.totalDwell;
            xray.Integral = 1;

            // The element and X-ray fields are filled only for a valid typical-peak index.
            // Otherwise they keep the defaults of a new XRayProp.
            if (-1 < processProp.TypicalPeakIndex && processProp.TypicalPeakIndex < processProp.TypicalPeakList.Count)
            {
                xray.Element = processProp.TypicalPeakList[processProp.TypicalPeakIndex].Element;
                xray.XRayType = processProp.TypicalPeakList[processProp.TypicalPeakIndex].XRayType;
                xray.XRayName = processProp.TypicalPeakList[processProp.TypicalPeakIndex].XRayName;
            }

            #region AddLib 付加情報連動 need not update  スペクトル抽出

            // Stxファイルのピークリストを作成する
            MeasureSimulate.TypicalPeakList.Clear();
            // The typical peak list is copied field by field into MeasureSimulate's static list,
            // which is cleared first, so each call replaces the previous contents.
            foreach (PeakListProp item in processProp.TypicalPeakList)
            {
                Service.MeasureSimulate.PeakListProp tmpItem = new Service.MeasureSimulate.PeakListProp();
                tmpItem.Element = item.Element;
                tmpItem.XRayType = item.XRayType;
                tmpItem.XRayName = item.XRayName;
                tmpItem.PeakWL = item.PeakWL;
                tmpItem.HalfMargin = item.HalfMargin;
                tmpItem.RtHalfMargin = item.RtHalfMargin;
                tmpItem.LeftHalfMargin = item.LeftHalfMargin;
                tmpItem.PkIntensity = item.PkIntensity;
                tmpItem.BGIntensity = item.BGIntensity;
                tmpItem.BGPlusWL = item.BGPlusWL;
                tmpItem.BGMinusWL = item.BGMinusWL;
                tmpItem.BGPlusInten = item.BGPlusInten;
                tmpItem.BGMinusInten = item.BGMinusInten;
                tmpItem.NetIntensity = item.NetIntensity;
                tmpItem.Class = item.Class;
                tmpItem.IntensityRatio = item.IntensityRatio;
                tmpItem.PeakPos = item.PeakPos;
                tmpItem.RtHalfMarginPos = item.RtHalfMarginPos;
                tmpItem.LeftHalfMarginPos = item.LeftHalfMarginPos;
                tmpItem.PeakType = item.PeakType;
                MeasureSimulate.TypicalPeakList.Add(tmpItem);
            }
            #endregion

            // ComboIndex 0 writes the extracted samples unchanged. Any other value resamples them
            // with the cubic method, passing ComboIndex as its parameter.
            if (processProp.ComboIndex == 0)
            {
                st.XRays.Add(xray);

                // 再試作版(10.15.00)と同じファイル名で_stx/_confファイルを作成する
                FileStream fs = MeasureSimulate.CreateST(sampleProp, st, wlArray, intArray, dirPath);
                // The stream returned by CreateST is closed at once.
                fs.Close();

            }
            else
            {
                // The results land in the outWL and outInten fields through ref.
                DataCalcLib.Resampling(DataCalcLib.ProfileResamplingType.Cubic, processProp.ComboIndex, wlArray, intArray,
                           ref outWL, ref outInten);
                {
                    // PKSearchUDefPitch(再設定したPitch値)を再計算する。
                    double searchRangeWidth = xray.PKSearchWLMax.GetValue(Types.Wavelength.EnvironmentUnit) - xray.PKSearchWLMin.GetValue(Types.Wavelength.EnvironmentUnit);
                    // The pitch is the range width divided by the resampled point count. Example:
                    // a width of 1.0 and 200 points give 0.005, in the environment unit.
                    xray.PKSearchUDefPitch.SetValue(searchRangeWidth / outWL.Length, Types.Wavelength.EnvironmentUnit);
                    st.XRays.Add(xray);
                    // 再試作版(10.15.00)と同じファイル名で_stx/_confファイルを作成する
                    FileStream fs = MeasureSimulate.CreateST(sampleProp, st, outWL, outInten, dirPath);
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// DBクリック時のグラフ再描画の処理
        /// </summary>
        /// <param name="g">描画先のグラフィックス</param>
        /// <param name="width">Ptr単位の幅</param>
        /// <param name="height">Ptr単位の高さ</param>
        /// <param name="mprops">選択したディスプレイのプロパティ</param>
        public void DrawGraph(Graphics g, int width, int height, MultiDisplaySettingsProp mprops)
        {
            // Draws the raw intensity only, using the first SpectrumDisp entry of a copy of the
            // settings.
            MultiDisplaySettingsProp props = new MultiDisplaySettingsProp();
            mprops.CopyTo(props);

            graphQL.SetOrigin(new PointF(props.CoordinateProp.X, props.CoordinateProp.Y));
            graphQL.SetWidth(props.CoordinateProp.Width);
            graphQL.SetHeight(props.CoordinateProp.Height);
            // XMin comes from the end wavelength and XMax from the start, both in Å, as in
            // CreateViewListDrawParams.
            graphQL.SetXValuesXminXmax(rawdata.Wavelength, props.SpectrumDisp[0].WavelengthEnd.GetValue(WavelengthUnit.AA), props.SpectrumDisp[0].WavelengthStart.GetValue(WavelengthUnit.AA));
            graphQL.SetYValuesYminYmax(rawdata.Intensity, props.SpectrumDisp[0].IntensityBG, props.SpectrumDisp[0].IntensityFS);
            graphQL.SetDataLineColor(props.SpectrumDisp[0].SpectrumLineColor);
            graphQL.Draw(g, width, height);
        }
        #endregion

        /// <summary>
        /// 波長単位切替時の波長値を算出する
        /// </summary>
        /// <param name="wavelength">波長値の配列</param>
        /// <param name="wavelenUnit">波長単位</param>
        /// <returns>波長値の配列</returns>
        private static double[] GetNewWaveLengthUnit(double[] wavelength, WavelengthUnit wavelenUnit)
        {
            // A unit other than EV or NM returns an array of zeros of the same length.
            double[] newWavelengthUnit = new double[wavelength.Length];

            if (wavelenUnit == WavelengthUnit.EV)
            {
                for (int i = 0; i < wavelength.Length; i++)
                {
                    // A zero wavelength maps to 0, avoiding a division by zero.
                    if (wavelength[i] == 0.0)
                    {
                        newWavelengthUnit.SetValue(0, i);
                    }
                    else
                    {
                        // eV is the constant divided by the wavelength. Example: a wavelength of
                        // 2.0 gives half the constant.
                        newWavelengthUnit.SetValue(12.398173542694 / wavelength[i], i);
                    }
                }
            }
            else if (wavelenUnit == WavelengthUnit.NM)
            {
                for (int i = 0; i < wavelength.Length; i++)
                {
                    // nm values come from Wavelength.ConvertTo, element by element.
                    newWavelengthUnit.SetValue(Wavelength.ConvertTo(wavelength[i], Calvetix.XB.Epma.Types.WavelengthUnit.AA, Calvetix.XB.Epma.Types.WavelengthUnit.NM), i);
                }
            }

            return newWavelengthUnit;
        }

        /// <summary>
        /// デフォルト値の取得、更新をおこなう
        /// </summary>
        private void SetDefaultSettings()
        {
            // Fills DataProp with defaults for this crystal from the shared config. OnMeasureBegin
            // calls it. A null crystal throws at the first member access.
            CondQLCrystalProp crystal = GetCrystal();

            (DataProp as QLDataProcProp).QLProcess.QualIdentifier = crystal.Identification;
            // Reloads the shared static config, which every instance sees.
            appQLConfigProp = ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp;


            // Search default smoothing
            for (int i = 0; i < appQLConfigProp.ApplicationDispSettings.Smoothings.Count; i++)
            {
                // Only the first row for the crystal is used, because of the break.
                if (appQLConfigProp.ApplicationDispSettings.Smoothings[i].CrystalNameSmooth.Equals(crystal.Name) == true)
                {
                    string target_point = string.Empty;
                    string target_number = string.Empty;
                    string target_degree = string.Empty;
                    string target_mode = string.Empty;

                    // Each branch picks item names as strings. The smoothing row is then indexed
                    // by those names to read points, counts, degree and mode.
                    if (appQLConfigProp.ApplicationDispSettings.SmoothingIntensity == SmoothingType.HIGH)
                    {
                        target_point = AppQLSmoothingProp.Item.GradeHigh.ToString();
                        target_number = AppQLSmoothingProp.Item.NumberofTimesHigh.ToString();
                        target_degree = AppQLSmoothingProp.Item.DegreeHigh.ToString();
                        target_mode = AppQLSmoothingProp.Item.ModeHigh.ToString();
                    }
                    else if (appQLConfigProp.ApplicationDispSettings.SmoothingIntensity == SmoothingType.LOW)
                    {
                        target_point = AppQLSmoothingProp.Item.GradeLow.ToString();
                        target_number = AppQLSmoothingProp.Item.NumberofTimesLow.ToString();
                        target_degree = AppQLSmoothingProp.Item.DegreeLow.ToString();
                        target_mode = AppQLSmoothingProp.Item.ModeLow.ToString();
                    }
                    else if (appQLConfigProp.ApplicationDispSettings.SmoothingIntensity == SmoothingType.RAW)
                    {
                        target_point = AppQLSmoothingProp.Item.GradeRaw.ToString();
                        target_number = AppQLSmoothingProp.Item.NumberofTimesRaw.ToString();
                        target_degree = AppQLSmoothingProp.Item.DegreeRaw.ToString();
                        target_mode = AppQLSmoothingProp.Item.ModeRaw.ToString();
                    }
                    else if (appQLConfigProp.ApplicationDispSettings.SmoothingIntensity == SmoothingType.AUTOP)
                    {
                        //ポイント数自動計算
                        if (appQLConfigProp.SmoothingPointAutoCalculation)
                        {
                            // AUTOP with auto calculation reads the Auto columns; without it, it
                            // falls back to the Low columns.
                            target_point = AppQLSmoothingProp.Item.GradeMaxAuto.ToString();
                            target_number = AppQLSmoothingProp.Item.NumberofTimesAuto.ToString();
                            target_degree = AppQLSmoothingProp.Item.DegreeAuto.ToString();
                            target_mode = AppQLSmoothingProp.Item.ModeAuto.ToString();
                        }
                        else
                        {
                            target_point = AppQLSmoothingProp.Item.GradeLow.ToString();
                            target_number = AppQLSmoothingProp.Item.NumberofTimesLow.ToString();
                            target_degree = AppQLSmoothingProp.Item.DegreeLow.ToString();
                            target_mode = AppQLSmoothingProp.Item.ModeLow.ToString();
                        }
                        // The flag is captured only on the AUTOP path. OnMeasureEnd reads it
                        // later.
                        _smoothingPointAutoCalculation = appQLConfigProp.SmoothingPointAutoCalculation;
                    }

                    (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.Smoothing = true;
                    (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.Points = (int)appQLConfigProp.ApplicationDispSettings.Smoothings[i][target_point];
                    (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.Counts = (int)appQLConfigProp.ApplicationDispSettings.Smoothings[i][target_number];
                    (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.Degree = (int)appQLConfigProp.ApplicationDispSettings.Smoothings[i][target_degree];
                    (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.Mode = (SmoothingMethod)appQLConfigProp.ApplicationDispSettings.Smoothings[i][target_mode];
                    (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.BaseLineCalc = false;

                    //Baselineで最初に計算の方法はLinear
                    (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.BaseLineCalcType = true;

                    // Smoothing is switched on and the baseline off, with the linear type preset
                    // for when the baseline is turned on.
                    break;
                }
            }

            for (int i = 0; i < appQLConfigProp.ApplicationDispSettings.WaveformProcesses.Count; i++)
            {
                // The pick-up interval and background counts come from the first waveform row for
                // the crystal.
                if (appQLConfigProp.ApplicationDispSettings.WaveformProcesses[i].CrystalNameWaveform.Equals(crystal.Name) == true)
                {
                    (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.PickUpInterval = appQLConfigProp.ApplicationDispSettings.WaveformProcesses[i].PickUpInterval;
                    (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.BGCounts = appQLConfigProp.ApplicationDispSettings.WaveformProcesses[i].NumberofTimes;
                    break;
                }
            }

            (DataProp as QLDataProcProp).QLProcess.KLMMarker.KaColor = appQLConfigProp.ApplicationColorSettings.Color1;
            (DataProp as QLDataProcProp).QLProcess.KLMMarker.LaColor = appQLConfigProp.ApplicationColorSettings.Color2;
            (DataProp as QLDataProcProp).QLProcess.KLMMarker.MaColor = appQLConfigProp.ApplicationColorSettings.Color3;
            (DataProp as QLDataProcProp).QLProcess.KLMMarker.KbColor = appQLConfigProp.ApplicationColorSettings.Color4;
            (DataProp as QLDataProcProp).QLProcess.KLMMarker.LbColor = appQLConfigProp.ApplicationColorSettings.Color5;
            (DataProp as QLDataProcProp).QLProcess.KLMMarker.MbColor = appQLConfigProp.ApplicationColorSettings.Color6;

            (DataProp as QLDataProcProp).QLProcess.KLMMarker.KaVisible = true;
            (DataProp as QLDataProcProp).QLProcess.KLMMarker.LaVisible = true;
            (DataProp as QLDataProcProp).QLProcess.KLMMarker.MaVisible = true;
            (DataProp as QLDataProcProp).QLProcess.PeakSearch.Sensitivity = GetPeakDetectionSensitivity();
            (DataProp as QLDataProcProp).QLProcess.PeakSearch.BGSearchRange = GetBGSearchRange();
            (DataProp as QLDataProcProp).QLProcess.PeakSearch.PeakSearchRange = true;

            //標準強度は共有。
            foreach (StdIntensityProp item in Calvetix.XB.Epma.Base.ServiceBase<Calvetix.XB.Epma.Service.ConfigService>.Provider.ChannelCrystals[crystal.Channel][crystal.Dir].Parameter.StdIntensities)
            {
                (DataProp as QLDataProcProp).StdIntensities.Add(Calvetix.XB.Epma.Base.PropsBase.Clone(item) as StdIntensityProp);
            }

            //Crystal Condition
            CondQLProp condition = DataFile.Condition as CondQLProp;
            // Every crystal of the condition is appended as a copy. Repeated calls add to the list
            // and do not replace it.
            for (int i = 0; i < condition.Crystals.Count; i++)
            {
                CondQLCrystalProp crystalProp = new CondQLCrystalProp();
                condition.Crystals[i].CopyTo(crystalProp);
                (DataProp as QLDataProcProp).QLProcess.CrystalProps.Add(crystalProp);
            }

            for (int i = 0; i < appQLConfigProp.ApplicationDispSettings.IntensitySettings.Count; i++)
            {
                if (appQLConfigProp.ApplicationDispSettings.IntensitySettings[i].CrystalNameIntensity.Equals(crystal.Name) == true)
                {
                    // The full scale starts from the configured MinFS. ModifyStepValue may adjust
                    // it through ref and returns the matching step.
                    _maxIntensity = appQLConfigProp.ApplicationDispSettings.IntensitySettings[i].MinFS;
                    _stepValue = DrawUtility.ModifyStepValue(ref _maxIntensity);
                    break;
                }
            }


            // Adds one spectrum entry per data item in the same file. StrtWL and EndWL are
            // overwritten on each pass, so the last item with a crystal decides them.
            int count = DataFile.DataList.Count;
            for (int i = 0; i < count; i++)
            {
                DataQL item = DataFile.DataList[i] as DataQL;
                int seq = item.Sequence;
                var prop = item.GetCrystal();
                if (prop != null)
                {
                    // Example: crystal X on channel 2 gives "X/CH2".
                    var dataname = prop.Name + "/CH" + prop.Channel;
                    var crystalname = prop.Name;
                    var channel = prop.Channel;
                    var file = item.DataFile;

                    var ssp = new SpectrumProp();

                    ssp.Channel = channel;
                    ssp.CrystalName = crystalname;
                    ssp.CrystalData = dataname;
                    ssp.DataFileName = Path.GetFileName(file.FilePath);
                    ssp.Sequence = seq;

                    (DataProp as QLDataProcProp).QLProcess.Spectrum1.Add(ssp);

                    (DataProp as QLDataProcProp).QLProcess.SpectrumDisp.StrtWL = prop.StartWL.GetValue(Types.WavelengthUnit.AA);
                    (DataProp as QLDataProcProp).QLProcess.SpectrumDisp.EndWL = prop.EndWL.GetValue(Types.WavelengthUnit.AA);

                    (DataProp as QLDataProcProp).QLProcess.CrystalData = dataname;
                    (DataProp as QLDataProcProp).QLProcess.ROI = true;
                    (DataProp as QLDataProcProp).QLProcess.WaveformType = WaveTypes.Smoothing;
                }
            }

            (DataProp as QLDataProcProp).QLProcess.PeakMarker.LowIntensityRatio = appQLUserProp.LowestIntensityRatio;

            (DataProp as QLDataProcProp).QLProcess.CopyTo(_workQLProcessProp);

            // Runs after _maxIntensity is set, because it copies that value into IntensityFS.
            InitializeSpectrumProp(crystal);


        }

        /// <summary>
        /// Sets the line colour and style from the drawing settings matching the crystal's channel
        /// and direction, then sets the wavelength limits, full scale and identity fields of
        /// Spectrum.
        /// </summary>
        private void InitializeSpectrumProp(Calvetix.XB.Epma.Condition.CondQLCrystalProp condQlCrystalProp)
        {
            //Color 色の取得
            for (int i = 0; i < appQLConfigProp.ApplicationDispSettings.DrawingSettings.Count; i++)
            {
                // A row must match both channel and direction. Without a match the colours stay as
                // they were.
                if (appQLConfigProp.ApplicationDispSettings.DrawingSettings[i].Channel == condQlCrystalProp.Channel &&
                    appQLConfigProp.ApplicationDispSettings.DrawingSettings[i].Dir == condQlCrystalProp.Dir)
                {
                    (DataProp as QLDataProcProp).Spectrum.SpectrumLineColor = appQLConfigProp.ApplicationDispSettings.DrawingSettings[i].LineColor;
                    (DataProp as QLDataProcProp).Spectrum.SpectrumLineStyle = appQLConfigProp.ApplicationDispSettings.DrawingSettings[i].LineStyle;

                    //Peak color、初期値は黒色。スペクトルが１ch or シングル測定の場合は黒色。
                    (DataProp as QLDataProcProp).Spectrum.PeakLabelColor = Color.Black;

                    //２ch、未知試料同時測定の場合はスペクトル色と同じ色(ｄParam)
                    if (ServiceBase<ConfigService>.Provider.SysEnv.Option.QLQNMulti == true)
                    {
                        (DataProp as QLDataProcProp).Spectrum.PeakLabelColor = (DataProp as QLDataProcProp).Spectrum.SpectrumLineColor;
                    }

                    (DataProp as QLDataProcProp).Spectrum.PeakLabelFontSize = 9;
                    // Only the first match is applied.
                    break;
                }
            }

            (DataProp as QLDataProcProp).Spectrum.WavelengthStart = condQlCrystalProp.StartWL;
            (DataProp as QLDataProcProp).Spectrum.WavelengthEnd = condQlCrystalProp.EndWL;
            (DataProp as QLDataProcProp).Spectrum.IntensityFS = this._maxIntensity;
            (DataProp as QLDataProcProp).Spectrum.IntensityBG = 0;
            (DataProp as QLDataProcProp).Spectrum.Channel = this.Channel;
            (DataProp as QLDataProcProp).Spectrum.Sequence = this.Sequence;
            (DataProp as QLDataProcProp).Spectrum.CrystalName = condQlCrystalProp.Name;
            (DataProp as QLDataProcProp).Spectrum.CrystalType = condQlCrystalProp.Type;
            (DataProp as QLDataProcProp).Spectrum.SpectrumFileName = this.DataFile.FilePath;
            (DataProp as QLDataProcProp).Spectrum.DataName = condQlCrystalProp.Name + "/CH" + condQlCrystalProp.Channel;
            (DataProp as QLDataProcProp).Spectrum.Multi = false;

            (DataProp as QLDataProcProp).Spectrum.CopyTo((DataProp as QLDataProcProp).Spectrum);
        }

        /// <summary>
        /// Returns the first matching row's sensitivity, or 0.0 when the crystal has no waveform
        /// row.
        /// </summary>
        private double GetPeakDetectionSensitivity()
        {
            string crystalName = this.GetCrystal().Name;
            double peakDetectionSensitivity = 0.0;

            foreach (AppQLWaveformProcessingProp item in appQLConfigProp.ApplicationDispSettings.WaveformProcesses)
            {
                if (item.CrystalNameWaveform == crystalName)
                {
                    peakDetectionSensitivity = item.PeakDetectionSensitivity;
                    break;
                }
            }

            return peakDetectionSensitivity;
        }

        /// <summary>
        /// Derives a background search width in samples from the base peak range and the crystal
        /// pitch. It falls back to 10.
        /// </summary>
        private int GetBGSearchRange()
        {
            int defaultValue = 10;

            CondQLCrystalProp crystal = this.GetCrystal();
            if ( ServiceBase<ConfigService>.Provider.ChannelCrystals.ContainsKey(crystal.Channel)
                    && ServiceBase<ConfigService>.Provider.ChannelCrystals[this.Channel].ContainsKey(crystal.Dir) )
            {
                double pitch = crystal.PitchWL.GetValue(WavelengthUnit.AA);
                double basePeakRange = ServiceBase<ConfigService>.Provider.ChannelCrystals[crystal.Channel][crystal.Dir].Parameter.BasePKRange.GetValue(WavelengthUnit.AA);
                // A zero pitch keeps the default instead of dividing. Example: 0.5 / 0.02 gives
                // 25. The cast truncates, so 0.5 / 0.03 gives 16.
                if (pitch != 0.0)
                {
                    defaultValue = (int)(basePeakRange / pitch);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// rawデータの処理を行い、保存する
        /// </summary>
        private void UpdateRawdata()
        {
            //データ経過処理
            if (this.pos_measured == null)
            {
                // Missing accumulators are allocated as zeros of datacount length. This also
                // restores int_measured after a position ends.
                pos_measured = new double[datacount];
            }
            if (this.int_measured == null)
            {
                int_measured = new double[datacount];
            }
            if (rawdata.Intensity == null)
            {
                rawdata.Intensity = new double[datacount];
                rawdata.Wavelength = new double[datacount];
            }
            // Each intensity is the sum of three stages: the integration in progress, the
            // completed integrations at this position, and the completed positions. measuring must
            // be at least as long as Intensity.
            for (int i = 0; i < rawdata.Intensity.GetLength(0); i++)
            {
                rawdata.Intensity[i] = measuring[i] + int_measured[i] + pos_measured[i];
                //Intensity max update
                if (this._maxIntensity < rawdata.Intensity[i])
                {
                    // The maximum only grows, and each increase recomputes the step. Lower values
                    // never shrink the full scale.
                    this._maxIntensity = rawdata.Intensity[i];
                    //update step value
                    this._stepValue = DrawUtility.ModifyStepValue(ref this._maxIntensity);
                }
            }

            //保存
            (DataProp as QLDataProcProp).Spectrum.IntensityFS = this._maxIntensity;
            (DataProp as QLDataProcProp).Spectrum.IntensityBG = this._minIntensity;
            (DataProp as QLDataProcProp).Spectrum.StepValue = this._stepValue;

        }

        #region Measure Events
        /// <summary>
        /// measure prepare event.
        /// </summary>
        /// <param name="size">psize, isize, csize</param>
        public override void OnMeasurePrepareData(params int[] size)
        {
            //最大ポイント数の更新
            if (rawdata.Intensity == null)
            {
                // size[0] is the point count. Only the first call allocates, so later calls keep
                // the existing arrays and datacount.
                datacount = size[0];
                rawdata.Intensity = new double[datacount];
                rawdata.Wavelength = new double[datacount];
            }
            // The spectrum's end wavelength follows the crystal condition before data arrives.
            CondQLCrystalProp crystal = this.GetCrystal();
            (DataProp as QLDataProcProp).Spectrum.WavelengthEnd = crystal.EndWL.Clone();
            (DataProp as QLDataProcProp).QLProcess.SpectrumDisp.EndWL = crystal.EndWL.GetValue(WavelengthUnit.AA);

        }
        /// <summary>
        /// measure begin event.
        /// </summary>
        public override void OnMeasureBegin()
        {
            // The state changes first, so a redraw already shows the spectrum as measuring.
            measureState = Measure.Measuring;
            lock (lck)
            {
                // The dwell is cleared so IsMeasureComplete is false until an integration
                // completes.
                rawdata.totalDwell = 0;
                base.OnMeasureBegin();
            }
            // The defaults are filled outside the lock, after the base handler has run.
            SetDefaultSettings();
        }

        /// <summary>
        /// positionnbegin event.
        /// </summary>
        /// <param name="position">position count</param>
        public override void OnMeasurePositionBegin(int position)
        {
            //position
            lock (lck)
            {
            }
        }

        /// <summary>
        /// integral begin event.
        /// </summary>
        /// <param name="integralCnt">integreal count</param>
        public override void OnMeasureIntegralBegin(int integralCnt)
        {
            lock (lck)
            {
                // Each integration writes from index 0, overwriting the previous integration's
                // points in measuring.
                measurepos = 0;
            }
        }

        /// <summary>
        /// measure data event.
        /// </summary>
        /// <param name="eventType">event type</param>
        /// <param name="data">received data</param>
        public override void OnMeasure(DComEvent eventType, object data)
        {
            // Allocated lazily, because OnMeasureIntegralEnd sets it to null after folding it in.
            if (measuring == null)
            {
                measuring = new double[datacount];
            }

            if (eventType == DComEvent.GetData)
            {
                lock (lck)
                {
                    measureState = Measure.OnMeasuring;
                    
                    // The payload must be a DComRecvXrayProfile. Any other type makes the cast
                    // throw.
                    DComRecvXrayProfile info = (DComRecvXrayProfile)data;
                    for (int i = 0; i < info.FstXray.Length; i++)
                    {
                        // Points beyond datacount are dropped, so a larger payload cannot overrun
                        // the buffers.
                        if (measurepos >= measuring.Length)
                        {
                            break;
                        }
                        // Each point's wavelength is recorded at the same index as its counts.
                        measuring[measurepos] = info.FstXray[i];
                        rawdata.Wavelength[measurepos] = info.WaveLength[i];
                        measurepos++;
                    }
                    // Intensity is rebuilt after every batch, so drawing shows the partial
                    // spectrum.
                    UpdateRawdata();
                }
            }
        }

        /// <summary>
        /// OnMeasureCurrent event.
        /// </summary>
        /// <param name="current"></param>
        public override void OnMeasureCurrent(DComSamplingCurrent current)
        {
            // Beam current correction applies only when the beam monitor is on. It adjusts
            // measuring in place and then rebuilds Intensity.
            CondQLProp condition = (CondQLProp)DataFile.Condition;
            if (condition.BeamMonitor == true)
            {
                LinearCorrection.Correct(
                            condition.Beam.BeamCurrent.GetValue(Types.CurrentUnit.uA),
                            current.StartBC,
                            current.EndBC,
                            measuring
                            );
                UpdateRawdata();
            }
        }
        

        /// <summary>
        /// integral end event.
        /// </summary>
        /// <param name="integralCount">intergral cnt</param>
        public override void OnMeasureIntegralEnd(int integralCount)
        {
            lock (lck)
            {
                // When the sequence has stopped or the connection is closed, the integration is
                // folded into int_measured and its dwell is added. Otherwise measuring is replaced
                // with zeros and Intensity rebuilt.
                if ((ServiceBase<DComService>.Provider.RunningMeasureSequence == false) || (ServiceBase<DComService>.Provider.DComResult == DComResult.Closed))
                {
                    for (int i = 0; i < int_measured.Length; i++)
                    {
                        int_measured[i] += measuring[i];
                    }
                    // Example: an Integral of 500 adds 0.5 to totalDwell.
                    rawdata.totalDwell += (double)(this.GetCrystal().Integral) / 1000;
                }
                else
                {
                    measuring = new double[datacount];
                    UpdateRawdata();
                }
                // Cleared so the next OnMeasure allocates a fresh buffer.
                measuring = null;
            }
        }

        /// <summary>
        /// position end event
        /// </summary>
        /// <param name="position">position count</param>
        public override void OnMeasurePositionEnd(int position)
        {
            lock (lck)
            {
                // The position's integrations are folded into the position total. int_measured
                // then becomes null, so UpdateRawdata starts the next position from zeros.
                for (int i = 0; i < int_measured.Length; i++)
                {
                    pos_measured[i] += int_measured[i];
                }
                int_measured = null;
            }
        }

        /// <summary>
        /// measure end event.
        /// </summary>
        public override void OnMeasureEnd()
        {
            // Post-processing runs only when dwell has accumulated.
            if (IsMeasureComplete)
            {
                int grade = 0;
                // The point count is recomputed only when SetDefaultSettings captured the auto
                // flag, and only if the calculation succeeds.
                if (_smoothingPointAutoCalculation && PerformCalcurateSmoothingPoint(ref grade))
                {
                    (DataProp as QLDataProcProp).QLProcess.WaveFormProcess.Points = grade;
                    this.dirty = true;
                    Console.WriteLine("★ DataQL.Measure.OnMeasureEnd(1) Calcurate SmoothingPoint={0}", grade);
                }

                // Builds the smoothed and baseline curves. This must come before PeakSearch, which
                // reads Smoothed.
                ProcessWaveform((DataProp as QLDataProcProp).QLProcess);
                (DataProp as QLDataProcProp).QLProcess.PeakSearch.PeakSearchRange = true;
                // With PeakSearchRange true, PeakSearch discards all existing peaks instead of
                // only those in range.
                PropsList<PeakListProp> pkList = PeakSearch((DataProp as QLDataProcProp).QLProcess);

                // The results are copied item by item into DataProp's peak list.
                PeakList.Clear();
                foreach (var item in pkList)
                {

                    PeakListProp props = new PeakListProp();
                    item.CopyTo(props);

                    PeakList.Add(props);
                }

                // One zeroed Peakpos entry is appended per peak, so the label layout has a slot
                // for each one.
                for (int i = 0; i < PeakList.Count; i++)
                {
                    PeakPosProp peak = new PeakPosProp();

                    peak.GraphLocX = 0;
                    peak.GraphLocY = 0; ;
                    peak.Width = 0;
                    peak.Height = 0;
                    peak.RPx = 0;
                    peak.RPy = 0;
                    peak.RPSx = 0;
                    peak.RPSy = 0;

                    (DataProp as QLDataProcProp).QLProcess.Peakpos.Add(peak);
                }

                PeakPosProp notelabel = new PeakPosProp()
                {
                    GraphLocX = 0,
                    GraphLocY = 0,
                    Width = 0,
                    Height = 0,
                    RPx = 0,
                    RPy = 0,
                    RPSx = 0,
                    RPSy = 0,
                };

                // The note label position is reset to zeros.
                notelabel.CopyTo((DataProp as QLDataProcProp).QLProcess.DrawNoteLablePos);

                measureState = Measure.Measured;
            }
        }

        /// <summary>
        /// 測定が完了しているかを取得する。
        /// </summary>
        public override bool IsMeasureComplete
        {
            get
            {
                // True once any integration has added dwell, or SetDwellTime or Load supplied a
                // nonzero value.
                return rawdata.totalDwell > 0.0;
            }
        }

        /// <summary>
        /// Perform calcurate smoothing point.
        /// </summary>
        /// <param name="smoothingPoint">算出したスムージングポイント数を返却する引数</param>
        /// <returns></returns>
        private bool PerformCalcurateSmoothingPoint(ref int smoothingPoint)
        {
            // False when auto calculation is off in the config, or when smoothing is off for this
            // data.
            if (appQLConfigProp.SmoothingPointAutoCalculation == false)
            {
                return false;
            }

            QLProcessProp prop = (this.DataProp as QLDataProcProp).QLProcess;
            if (prop.WaveFormProcess.Smoothing == false)
            {
                return false;
            }

            double inputPossibleWL = 0.0;
            double inputPossibleIntensity = 0.0;
            double inputPossibleCount = 0.0;

            AppQLSmoothingProp appQLSmoothingProp = SmoothingPointsCalcuration.GetCurrentAppQLSmoothingProp(appQLConfigProp, this);
            SmoothingPointsCalcuration calcuration = new SmoothingPointsCalcuration(prop, appQLConfigProp, appQLSmoothingProp, this);

            // SmoothingPointsCalcuration receives the process settings, config, current smoothing
            // row and this data. Only the point count is returned to the caller.
            return calcuration.CalcurateSmoothingPoint(ref smoothingPoint, ref inputPossibleWL, ref inputPossibleIntensity, ref inputPossibleCount);
        }

        /// <summary>
        /// プロセスパラメータを再計算する
        /// </summary>
        /// <param name="processProp"></param>
        public void ProcessWaveform(QLProcessProp processProp)
        {
            // Works on a copy of the settings. The results go into rawdata, and the settings
            // object is not changed.
            QLProcessProp props = new QLProcessProp();
            processProp.CopyTo(props);

            // Reloads the shared config so the crystal rows used below are current.
            appQLConfigProp = ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp;
            string crystalName = this.GetCrystal().Name;

            // Smoothing.
            if (props.WaveFormProcess.Smoothing == true)
            {
                int degree = props.WaveFormProcess.Degree;
                int counts = props.WaveFormProcess.Counts;
                int points = props.WaveFormProcess.Points;
                // Random mode forces degree 0, the same rule as in GetIntensityArray.
                if (props.WaveFormProcess.Mode == SmoothingMethod.Random)
                {
                    degree = 0;
                }
                this.rawdata.Smoothed = WaveformLib.Smoothing(degree, points, counts, this.rawdata.Intensity);
            }
            else
            {
                // Without smoothing, Smoothed is a plain copy of the raw intensity, so later steps
                // can always read it.
                this.rawdata.Smoothed = new double[this.rawdata.Intensity.Length];
                this.rawdata.Intensity.CopyTo(this.rawdata.Smoothed, 0);
            }

            // BaselineRemoved.
            if (props.WaveFormProcess.BaseLineCalc == true)
            {
                // A true type computes the baseline from the crystal's interval and counts; a
                // false type fits a curve through the user's points.
                if (props.WaveFormProcess.BaseLineCalcType)
                {
                    int interval = 0;
                    int BGCounts = 0;
                    foreach (AppQLWaveformProcessingProp item in appQLConfigProp.ApplicationDispSettings.WaveformProcesses)
                    {
                        if (item.CrystalNameWaveform == crystalName)
                        {
                            interval = item.PickUpInterval;
                            BGCounts = item.NumberofTimes;
                            break;
                        }
                    }

                    // When both config values are zero, the baseline is flat zero instead of
                    // calling GetBGLine.
                    if (interval != 0 || BGCounts != 0)
                    {
                        // The baseline is derived from the smoothed curve, not from the raw
                        // intensity.
                        this.rawdata.Baseline = WaveformLib.GetBGLine(interval, BGCounts, this.rawdata.Smoothed);
                    }
                    else
                    {
                        this.rawdata.Baseline = new double[this.rawdata.Wavelength.Length];
                        for (int index = 0; index < this.rawdata.Wavelength.Length; index++)
                        {
                            this.rawdata.Baseline[index] = 0.0;
                        }
                    }
                }
                else
                {
                    if (props.WaveFormProcess.SpectralGraphSetting.Count > 0)
                    {
                        PointF[] basePartsPoints = new PointF[props.WaveFormProcess.SpectralGraphSetting.Count];
                        for (int i = 0; i < props.WaveFormProcess.SpectralGraphSetting.Count; i++)
                        {
                            basePartsPoints[i].X = (float)props.WaveFormProcess.SpectralGraphSetting[i].WaveLength;
                            basePartsPoints[i].Y = (float)props.WaveFormProcess.SpectralGraphSetting[i].Intensity;
                        }

                        // The curve is fitted to user points given as (wavelength, intensity) and
                        // evaluated at every sample wavelength.
                        ApproxCurve ac = new ApproxCurve(0, basePartsPoints);
                        this.rawdata.Baseline = ac.GetCurve(this.rawdata.Wavelength);
                    }
                    else
                    {
                        this.rawdata.Baseline = new double[this.rawdata.Wavelength.Length];
                        for (int index = 0; index < this.rawdata.Wavelength.Length; index++)
                        {
                            this.rawdata.Baseline[index] = 0.0;
                        }
                    }
                }
            }
            else
            {
                // With the baseline off, a flat zero baseline makes BaselineRemoved equal to
                // Smoothed.
                this.rawdata.Baseline = new double[this.rawdata.Wavelength.Length];
                for (int index = 0; index < this.rawdata.Wavelength.Length; index++)
                {
                    this.rawdata.Baseline[index] = 0.0;
                }
            }

            // Differences below zero are clamped. Example: smoothed 50 and baseline 60 give 0,
            // while 80 and 60 give 20.
            this.rawdata.BaselineRemoved = new double[this.rawdata.Wavelength.Length];
            for (int index = 0; index < this.rawdata.Smoothed.Length; index++)
            {
                this.rawdata.BaselineRemoved[index] = this.rawdata.Smoothed[index] - this.rawdata.Baseline[index];
                if (0.0 > this.rawdata.BaselineRemoved[index])
                {
                    this.rawdata.BaselineRemoved[index] = 0.0;
                }
            }

            // Marks the data edited, so SaveAs writes rawdata.
            dirty = true;
        }

        /// <summary>
        /// 特性X線の検出処理を実行する
        /// </summary>
        /// <param name="qlProcessProp">プロセス情報</param>
        /// <returns>特性X線のビュー情報</returns>
        public PropsList<PeakListProp> PeakSearch(QLProcessProp qlProcessProp)
        {
            // --- プロパティを保持する -------

            QLProcessProp props = new QLProcessProp();
            // Works on a copy and returns the copy's peak list. The caller decides whether to
            // store it.
            qlProcessProp.CopyTo(props);

            appQLConfigProp = ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp;
            string crystalName = this.GetCrystal().Name;

            // Check existed line.
            foreach (AppQLWaveformProcessingProp item in appQLConfigProp.ApplicationDispSettings.WaveformProcesses)
            {
                if (item.CrystalNameWaveform == crystalName)
                {
                    break;
                }
            }

            //ピークサーチ感度
            double sensitivity = 1.0 - props.PeakSearch.Sensitivity / 100.0;

            //ピークサーチ範囲
            int rangeLeng;

            //---レンジの算出

            switch (this.GetCrystal().Type)
            {
                // The window size passed to the search depends only on crystal type, and unlisted
                // types use the LiF value. The sensitivity computed above turns a percentage into
                // a fraction: 20 gives 0.8.
                case CrystalType.LiF:
                    rangeLeng = 19;
                    break;
                case CrystalType.PET:
                    rangeLeng = 15;
                    break;
                case CrystalType.LDE:
                    rangeLeng = 17;
                    break;
                case CrystalType.RAP:
                    rangeLeng = 13;
                    break;
                default:
                    rangeLeng = 19;
                    break;
            }

            // A non-positive range is replaced by the pitch-derived range from GetBGSearchRange.
            if (props.PeakSearch.BGSearchRange <= 0)
            {
                //pitchが0ならとりあえずインターバルを初期値に設定
                props.PeakSearch.BGSearchRange = GetBGSearchRange();
            }

            // ピークサーチ処理
            List<WaveformLib.PeakSearchData1600> peakResults =
                               Calvetix.XB.Epma.MathLib
                                   .WaveformLib
                                   .PeakSearch(rangeLeng, sensitivity, props.PeakSearch.BGSearchRange, this.rawdata.Smoothed, this.rawdata.Smoothed);

            // True discards every existing peak. False keeps peaks outside the display range and
            // replaces only those inside it.
            bool clearAllPeaks = props.PeakSearch.PeakSearchRange;
            double startWL = props.SpectrumDisp.StrtWL;
            double endWL = props.SpectrumDisp.EndWL;
            // The insert position is computed once, for the first in-range result. It then
            // advances after each insert, so the new peaks stay together in result order.
            bool isFind = true;
            int peakIndex = -1;

            // ピーク範囲外にある削除対象となるピークを削除する。
            if (clearAllPeaks == false)
            {
                RemovePeaks(startWL, endWL, props);
            }
            else
            {
                props.PeakLists.Clear();
            }

            // A null result returns the already cleared or trimmed list.
            if (peakResults == null)
            {
                return props.PeakLists;
            }

            // ピークサーチ結果を表示する。
            for (int index = 0; index < peakResults.Count; index++)
            {
                // ピーク座標に相当する情報を作る。
                PeakListProp peakParam = new PeakListProp();
                peakParam.PeakPos = peakResults[index].PeakPos;
                peakParam.RtHalfMarginPos = peakResults[index].HWRPos;
                peakParam.LeftHalfMarginPos = peakResults[index].HWLPos;
                // Peak and background intensities are read from the smoothed curve at the indices
                // reported by the search.
                peakParam.PkIntensity = rawdata.Smoothed[peakResults[index].PeakPos];
                peakParam.BGIntensity = peakResults[index].dBgInt;
                peakParam.NetIntensity = peakParam.PkIntensity - peakParam.BGIntensity;
                peakParam.PeakWL = rawdata.Wavelength[peakParam.PeakPos];

                int BgMinus = peakResults[index].BGMinusPos;
                int BgPlus = peakResults[index].BGPlusPos;
                // The background wavelengths and intensities are looked up at the search's
                // background indices.
                peakParam.BGPlusWL = rawdata.Wavelength[BgPlus];
                peakParam.BGMinusWL = rawdata.Wavelength[BgMinus];
                peakParam.BGPlusInten = rawdata.Smoothed[BgPlus];
                peakParam.BGMinusInten = rawdata.Smoothed[BgMinus];

                peakParam.LeftHalfMargin = Math.Abs(rawdata.Wavelength[peakParam.RtHalfMarginPos] - peakParam.PeakWL);
                peakParam.RtHalfMargin = Math.Abs(rawdata.Wavelength[peakParam.LeftHalfMarginPos] - peakParam.PeakWL);
                // HalfMargin is the sum of the two distances from the peak to its half-height
                // positions. Example: peak 5.00 with positions at 4.98 and 5.03 gives 0.05.
                peakParam.HalfMargin = peakParam.LeftHalfMargin + peakParam.RtHalfMargin;

                // WL値Update
                peakParam.Element = Element.X;
                // New peaks start unassigned: placeholder element and X-ray type, empty name and
                // class 0.
                peakParam.XRayType = XRayType.X;
                peakParam.XRayName = string.Empty;
                peakParam.PeakType = XRayPeakType.Original;
                peakParam.Class = 0;

                // 描画範囲のピークか？
                if (!clearAllPeaks)
                {
                    // In range means between endWL and startWL inclusive, so startWL is the larger
                    // value.
                    if (peakParam.PeakWL <= startWL && peakParam.PeakWL >= endWL)
                    {// 描画範囲内
                        if (isFind)
                        {// 挿入位置を見つけたら isFind = false
                            isFind = false;
                            peakIndex = GetPeakInsertIndex(peakParam.PeakWL, props);
                        }

                        // With no insert position, or one past the end, the peak is appended.
                        if (peakIndex == -1 || peakIndex >= props.PeakLists.Count)
                        {
                            props.PeakLists.Add(peakParam);
                        }
                        else
                        {   // 挿入位置が見つかれば、そこを維持する。
                            props.PeakLists.Insert(peakIndex, peakParam);
                            peakIndex++;
                        }
                    }
                }
                else
                {
                    // When the whole list was cleared, every result is appended in search order.
                    props.PeakLists.Add(peakParam);
                }
            }

            return props.PeakLists;
        }

        private static void RemovePeaks(double startWL, double endWL, QLProcessProp processProp)
        {
            // Iterates backwards, so removing an element does not shift the ones still to be
            // visited.
            for (int index = processProp.PeakLists.Count - 1; index >= 0; index--)
            {
                // 同一範囲のピークが見つかったので、削除する。
                PeakListProp peak = processProp.PeakLists[index];
                if (peak.PeakWL <= startWL && peak.PeakWL >= endWL)
                {
                    processProp.PeakLists.Remove(peak);
                }
            }
        }

        /// <summary>
        /// 挿入位置を算出する。
        /// </summary>
        /// <param name="wavelength">ピーク探索用の波長値</param>
        /// <param name="processProp">探索のプロパティ</param>
        /// <returns>ピーク位置、算出できない時は-1を返す。</returns>
        private static int GetPeakInsertIndex(double wavelength,QLProcessProp processProp)
        {
            // Returns the index of the first peak whose wavelength is at or below the new one,
            // which keeps a list ordered by descending wavelength. Example: [6.0, 5.0, 4.0] with
            // 5.5 gives 1. It returns -1 when every peak is larger.
            int insertIndex = -1;
            int index = 0;

            foreach (PeakListProp item in processProp.PeakLists)
            {
                if (item.PeakWL <= wavelength)
                {
                    insertIndex = index;
                    break;
                }
                index++;
            }

            return insertIndex;
        }

        /// <summary>
        /// 特性X線の検出結果を返却する
        /// </summary>
        public PropsList<PeakListProp> PeakList
        {
            get
            {
                // The live list inside DataProp. Clearing or adding through it changes the stored
                // peaks.
                return (DataProp as QLDataProcProp).QLProcess.PeakLists;
            }
        }
        #endregion Front measure Events


        /// <summary>
        /// 標準強度に最新の情報を反映させる
        /// </summary>
        public void UpdateStdIntensities()
        {
            //清掃
            (DataProp as QLDataProcProp).StdIntensities.Clear();

            //標準強度は共有。
            var crystal = this.GetCrystal();
            // Replaces the data's standard intensities with clones of the shared entries for this
            // crystal's channel and direction.
            foreach (var item in Base.ServiceBase<Service.ConfigService>.Provider.ChannelCrystals[crystal.Channel][crystal.Dir].Parameter.StdIntensities)
            {
                (DataProp as QLDataProcProp).StdIntensities.Add(Base.PropsBase.Clone(item) as StdIntensityProp);
            }
        }

        #region Light Access
        /// <summary>
        /// 強度最大値を取得（設定）する。
        /// </summary>
        public double MaxIntensity
        {
            get
            {
                return _maxIntensity;
            }
            set
            {
                _maxIntensity = value;
            }
        }

        /// <summary>
        /// 強度最小値を取得（設定）する。
        /// </summary>
        public double MinIntensity
        {
            get
            {
                return _minIntensity;

            }
            set
            {
                _minIntensity = value;
            }
        }
        /// <summary>
        /// 収集回数を取得する。
        /// </summary>
        public int Datacount
        {
            get
            {
                // Point count set by OnMeasurePrepareData or Load.
                return this.datacount;
            }
        }


        /// <summary>
        /// 画像作成ファイルを取得する。
        /// </summary>
        public AppQLUserConfigProp AppQLUserProp
        {
            get { return appQLUserProp; }
        }

        /// <summary>
        /// AppPropsBaseを取得する。
        /// </summary>
        public AppQLConfigProp AppPropsBase
        {
            get { return appQLConfigProp; }
        }

        /// <summary>
        /// Display物性情報を取得する。
        /// </summary>
        public MultiDisplayProp MultiDispProp
        {
            get { return _multiDispProp; }
        }

        /// <summary>
        /// Reports edits from either this class or the base. When the own flag is clear, a dirty
        /// base latches the own flag to true, so later reads stay true until SaveAs or Load resets
        /// it.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                lock (lck)
                {
                    // Once set, the own flag answers without consulting the base.
                    if (this.dirty == true)
                    {
                        return this.dirty;
                    }

                    // 抽出元が編集されている
                    this.dirty = true;

                    //becasue save() method confirm this value 
                    if (base.Dirty == true)
                    {
                        return this.dirty;
                    }

                    // Neither side is dirty, so the temporary true is undone.
                    this.dirty = false;
                    return this.dirty;
                }
            }
        }

        /// <summary>
        /// QLスペクトルの結晶情報を返却する
        /// </summary>
        /// <returns>結晶情報</returns>
        public CondQLCrystalProp GetCrystal()
        {
            //null check
            if (this.DataFile == null || this.DataFile.Condition == null)
            {
                // Null when there is no file or condition to read.
                return null;
            }

            int seq = Sequence;//1,2,...
            int channel = Channel;//1,2,3,4,5,others//
            CondQLProp condition = DataFile.Condition as CondQLProp;
            // Sequence is 1-based, so seq - 1 selects the sequence. The channel's position within
            // that sequence indexes the crystal list. Example: sequence 1 with channel 3 at
            // position 2 returns Crystals[2].
            int index = condition.Sequences[seq - 1].IndexOfChannel(channel);
            if (index != -1)
            {
                return condition.Crystals[index];
            }
            // Null when the sequence does not contain this channel.
            return null;
        }

        /// <summary>
        /// 収集時間を取得する。
        /// </summary>
        /// <returns></returns>
        public double DwellTime()
        {
            // A zero dwell reports 1.0, so callers dividing by it never divide by zero and leave
            // counts unscaled.
            if (rawdata.totalDwell == 0.0)
            {
                return 1.0;
            }

            return rawdata.totalDwell;
        }

        public void SetDwellTime(double totalDwell)
        {
            // Any nonzero value makes IsMeasureComplete true.
            rawdata.totalDwell = totalDwell;
        }

        /// <summary>
        /// 収集開始波長を取得する。
        /// </summary>
        /// <returns></returns>
        public Wavelength GetStartWavelength()
        {
            var crystal = GetCrystal();
            if (crystal != null)
            {
                return crystal.StartWL;
            }
            return null;
        }

        /// <summary>
        /// Rawデータをコピーをして保持する
        /// </summary>
        /// <param name="wavelength">波長値</param>
        /// <param name="intensity">強度値</param>
        public void CopyRawData(double[] wavelength, double[] intensity)
        {
            // Stores independent copies of both arrays. Derived curves and datacount are left as
            // they were.
            rawdata.Wavelength = null;
            rawdata.Wavelength = new double[wavelength.Length];
            wavelength.CopyTo(rawdata.Wavelength, 0);

            rawdata.Intensity = null;
            rawdata.Intensity = new double[intensity.Length];
            rawdata.Intensity.Initialize();
            intensity.CopyTo(rawdata.Intensity, 0);
        }

        /// <summary>
        /// スムージング後の強度値の配列をコピー保持する
        /// </summary>
        /// <param name="intensity">強度値</param>
        public void CopySmoothData(double[] intensity)
        {
            rawdata.Smoothed = null;
            rawdata.Smoothed = new double[intensity.Length];
            rawdata.Smoothed.Initialize();
            intensity.CopyTo(rawdata.Smoothed, 0);
            // Unlike CopyRawData, this marks the data edited.
            dirty = true;
        }

        /// <summary>
        /// 収集終了波長を取得する。
        /// </summary>
        /// <returns></returns>
        public Wavelength GetEndWavelength()
        {
            var crystal = GetCrystal();
            if (crystal != null)
            {
                return crystal.EndWL;
            }
            return null;
        }
        #endregion

        #region File access methods.

        private void SaveData(string name, Rawdata data)
        {
            // Creates or overwrites the named file in DataFolderPath without sharing it while
            // writing.
            using (Stream stream = new System.IO.FileStream(DataFolderPath + "\\" + name, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                BinaryFormatter format = new BinaryFormatter();
                // Writes the whole Rawdata object, including totalDwell.
                format.Serialize(stream, data);
            }
        }

        private Rawdata LoadData(string name)
        {
            using (Stream stream = new FileStream(DataFolderPath + "\\" + name, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                BinaryFormatter format = new BinaryFormatter();
                // Type resolution during reading is delegated to RawdataBinder.
                format.Binder = new RawdataBinder();
                return (Rawdata)format.Deserialize(stream);
            }
        }

        /// <summary>
        /// Scans every sample instead of snapping to indices, so sample order does not matter.
        /// Returns -1 when no wavelength lies between end and start in Å. Example: with start 9 and
        /// end 8, only samples from 8 to 9 are compared.
        /// </summary>
        public double GetMaxIntensity(Wavelength start, Wavelength end)
        {
            double max = -1;
            for (int i = 0; i < rawdata.Intensity.Length; i++)
            {
                if (rawdata.Wavelength[i] <= start.GetValue(WavelengthUnit.AA) &&
                    rawdata.Wavelength[i] >= end.GetValue(WavelengthUnit.AA)
                    )
                {
                    if (max < rawdata.Intensity[i])
                    {
                        max = rawdata.Intensity[i];
                    }
                }
            }

            return max;
        }

        /// <summary>
        /// QLデータを読み込む
        /// </summary>
        /// <param name="path">QLデータのパス</param>
        public override void Load(string path)
        {
            lock (lck)
            {
                // The base load runs first and supplies DataFolderPath and DataFile, which are
                // used below.
                base.Load(path);

                this.rawdata = this.LoadData("rawdata");

                // datacount is recovered from the loaded intensity length, so later measurement
                // buffers match.
                this.datacount = this.rawdata.Intensity.GetLength(0);

                string filePath = path + "\\Draw.config";
                if (File.Exists(filePath))
                {
                    // When Draw.config exists, its settings are loaded and Peakpos is rebuilt as
                    // blank entries if its count differs from the peak count.
                    DataProp.Load(filePath);

                    //Peak Positionクリア処理が動く際、経過情報として存在するProps_QLを用いて
                    //ピーク数チェック
                    if ((DataProp as QLDataProcProp).QLProcess.Peakpos == null
                        || (DataProp as QLDataProcProp).QLProcess.PeakLists == null
                        || (DataProp as QLDataProcProp).QLProcess.PeakLists.Count != (DataProp as QLDataProcProp).QLProcess.Peakpos.Count)
                    {
                        (DataProp as QLDataProcProp).QLProcess.Peakpos.Clear();

                        // One blank position per peak keeps the two lists the same length.
                        foreach (var item in (DataProp as QLDataProcProp).QLProcess.PeakLists)
                        {
                            PeakPosProp peakPos = new PeakPosProp();
                            (DataProp as QLDataProcProp).QLProcess.Peakpos.Add(peakPos);
                        }
                    }

                    (DataProp as QLDataProcProp).Spectrum.SpectrumFileName = this.DataFile.FilePath;
                    (DataProp as QLDataProcProp).Spectrum.ClearDirty();
                }
                else
                {
                    // Without Draw.config, only the line colour and style are taken from the first
                    // drawing row matching the crystal name.
                    for (int i = 0; i < appQLConfigProp.ApplicationDispSettings.DrawingSettings.Count; i++)
                    {
                        CondQLCrystalProp crystal = this.GetCrystal();

                        if (appQLConfigProp.ApplicationDispSettings.DrawingSettings[i].CrystalName.Equals(crystal.Name) == true)
                        {
                            (DataProp as QLDataProcProp).Spectrum.SpectrumLineColor = appQLConfigProp.ApplicationDispSettings.DrawingSettings[i].LineColor;
                            (DataProp as QLDataProcProp).Spectrum.SpectrumLineStyle = appQLConfigProp.ApplicationDispSettings.DrawingSettings[i].LineStyle;
                            break;
                        }
                    }
                }

                // The intensity caches are restored from the loaded or default spectrum settings.
                _maxIntensity = (DataProp as QLDataProcProp).Spectrum.IntensityFS;
                _minIntensity = (DataProp as QLDataProcProp).Spectrum.IntensityBG;
                _stepValue = (DataProp as QLDataProcProp).Spectrum.StepValue;

                (DataProp as QLDataProcProp).QLProcess.CopyTo(_workQLProcessProp);

                // Freshly loaded data counts as unedited.
                this.dirty = false;
            }
        }

        /// <summary>
        /// QLスペクトルのデータ処理のプロパティを設定する。
        /// 主に、2016Xsoftwareと現行バージョンの共通QLスペクトルデータファイルを読み込んだ場合に有効とする
        /// </summary>
        /// <param name="prop">QLスペクトルのデータ処理と表示設定</param>
        public void SetSpectrumProp(PropsBase prop)
        {
            (DataProp as QLDataProcProp).Spectrum.Channel = (prop as SpectrumDispProp).Channel;
            (DataProp as QLDataProcProp).Spectrum.CrystalName = (prop as SpectrumDispProp).CrystalName;
            (DataProp as QLDataProcProp).Spectrum.CrystalType = (prop as SpectrumDispProp).CrystalType;
            (DataProp as QLDataProcProp).Spectrum.DataName = (prop as SpectrumDispProp).DataName;
            (DataProp as QLDataProcProp).Spectrum.IntensityAuto = (prop as SpectrumDispProp).IntensityAuto;
            (DataProp as QLDataProcProp).Spectrum.IntensityBG = (prop as SpectrumDispProp).IntensityBG;
            (DataProp as QLDataProcProp).Spectrum.IntensityFS = (prop as SpectrumDispProp).IntensityFS;
            (DataProp as QLDataProcProp).Spectrum.Multi = (prop as SpectrumDispProp).Multi;
            (DataProp as QLDataProcProp).Spectrum.Note = (prop as SpectrumDispProp).Note;
            (DataProp as QLDataProcProp).Spectrum.PeakLabelColor = (prop as SpectrumDispProp).PeakLabelColor;
            (DataProp as QLDataProcProp).Spectrum.PeakLabelFontSize = (prop as SpectrumDispProp).PeakLabelFontSize;
            (DataProp as QLDataProcProp).Spectrum.SpectrumFileName = (prop as SpectrumDispProp).SpectrumFileName;
            (DataProp as QLDataProcProp).Spectrum.SpectrumLineColor = (prop as SpectrumDispProp).SpectrumLineColor;
            (DataProp as QLDataProcProp).Spectrum.SpectrumLineStyle = (prop as SpectrumDispProp).SpectrumLineStyle;
            (DataProp as QLDataProcProp).Spectrum.StepValue = (prop as SpectrumDispProp).StepValue;
            (DataProp as QLDataProcProp).Spectrum.WavelengthEnd = (prop as SpectrumDispProp).WavelengthEnd;
            (DataProp as QLDataProcProp).Spectrum.WavelengthStart = (prop as SpectrumDispProp).WavelengthStart;

            (DataProp as QLDataProcProp).QLProcess.Peakpos.Clear();
            // Peakpos is rebuilt as one blank entry per existing peak, discarding any saved label
            // offsets.
            for (int i = 0; i < (DataProp as QLDataProcProp).QLProcess.PeakLists.Count; i++)
            {
                PeakPosProp peakPos = new PeakPosProp();
                (DataProp as QLDataProcProp).QLProcess.Peakpos.Add(peakPos);
            }

            // The full scale and step caches follow the copied settings. _minIntensity keeps its
            // previous value.
            _maxIntensity = (DataProp as QLDataProcProp).Spectrum.IntensityFS;
            _stepValue = (DataProp as QLDataProcProp).Spectrum.StepValue;
        }

        /// <summary>
        /// QLスペクトルのデータ処理のプロセスを設定する
        /// 主に、2016Xsoftwareと現行バージョンの共通QLスペクトルデータファイルを読み込んだ場合に有効とする
        /// </summary>
        /// <param name="prop">QLスペクトルのデータ処理のプロセス</param>
        public void SetQLProcessProp(PropsBase prop)
        {
            (prop as QLProcessProp).CopyTo((DataProp as QLDataProcProp).QLProcess);
            (prop as QLProcessProp).CopyTo(_workQLProcessProp);
        }

        /// <summary>
        /// 指定パスディレクトリにデータを保存する
        /// </summary>
        /// <param name="path">データ保存フォルダパス</param>
        public override void SaveAs(string path)
        {
            lock (this.lck)
            {
                // The sample arrays are written only when this class is dirty, and base.SaveAs
                // runs first.
                if (dirty == true)
                {
                    base.SaveAs(path);

                    SaveData("rawdata", this.rawdata);

                    // Cleared after the write, so an unchanged spectrum is not rewritten on the
                    // next save.
                    dirty = false;
                }
                if (this.DataProp.Dirty == true && this.DataProp != null)
                {
                    // Draw.config is written independently, whenever the settings report their own
                    // edits.
                    this.DataProp.SaveAs(path + "\\Draw.config");
                }
            }
        }
        #endregion

        // --- Static method ----

        /// <summary>
        /// 同時定量定性処理画面の結果一覧エリアの表示に必要となるデータを用意する。
        /// </summary>
        /// <param name="class1">分類１に登録された元素</param>
        /// <param name="class2">分類２に登録された元素</param>
        /// <param name="class3">分類３に登録された元素</param>
        /// <param name="dataList">探索対象スペクトルデータ</param>
        public static void MakeIdentificationElements(List<Element> class1, List<Element> class2, List<Element> class3, IList<IData> dataList)
        {
            // The three lists are emptied first, so they reflect only dataList.
            class1.Clear();
            class2.Clear();
            class3.Clear();

            foreach (IData data in dataList)
            {
                // Each item must be a DataQL, otherwise the cast throws.
                foreach (PeakListProp ppeak in (((DataQL)data).DataProp as QLDataProcProp).QLProcess.PeakLists)
                {
                    switch (ppeak.Class)
                    {
                        case 1:
                            // An element sits only in the lowest class number seen for it. Class 1
                            // removes it from 2 and 3, and class 2 removes it from 3. Example:
                            // class 3 in one spectrum and class 1 in another leaves it only in
                            // class 1.
                            if (!class1.Contains(ppeak.Element))
                            {
                                class1.Add(ppeak.Element);
                                class2.Remove(ppeak.Element);
                                class3.Remove(ppeak.Element);
                            }
                            break;
                        case 2:
                            if (!class2.Contains(ppeak.Element) && !class1.Contains(ppeak.Element))
                            {
                                class2.Add(ppeak.Element);
                                class3.Remove(ppeak.Element);
                            }
                            break;
                        case 3:
                            if (!class3.Contains(ppeak.Element) && !class2.Contains(ppeak.Element) && !class1.Contains(ppeak.Element))
                            {
                                class3.Add(ppeak.Element);
                            }
                            break;
                    }
                }
            }

            // Each list is sorted by Element's default ordering. Peaks with a class other than 1
            // to 3 never reach any list.
            class1.Sort();
            class2.Sort();
            class3.Sort();
        }

        /// <summary>
        /// QLスペクトルの波長値と強度値の一覧を割り付けする
        /// </summary>
        /// <param name="wavelength">波長値</param>
        /// <param name="Intensity">強度値</param>
        /// <returns>割り付けられた文字列の配列</returns>
        public List<string> ExportRawData(string wavelength, string Intensity)
        {
            // Produces text rows: the header lines, then one row per sample with wavelength and
            // raw intensity.
            List<string> returnList = new List<string>();

            string reportSpaceBuf = "  " ;
            //帳票IO部品呼び出し   
            TextTableMan FileOut_Report = new TextTableMan(TextTableDir.Horizontal);
            // Columns are separated by tabs.
            FileOut_Report.Gap = "\t";

            FileOut_Report.BeginData();
            // 波長(Ang)や強度などを切替可能なため、最大文字数を取得する
            int maxLengthWavelength = GetArrayMaxLength(this.rawdata.Wavelength);
            // Column widths come from the longest F5 text of any value in each array.
            int maxLengthIntensity = GetArrayMaxLength(this.rawdata.Intensity);

            // 見出しをRowStringDataに格納する
            FileOut_Report.AddHeader(reportSpaceBuf + wavelength, maxLengthWavelength + 2);
            FileOut_Report.AddHeader(reportSpaceBuf + Intensity, maxLengthIntensity + 2);
            // The header is split on newlines, and the newline is restored on every piece except
            // the last.
            string[] titleRow = FileOut_Report.TitleRow.Split('\n');
            for (int i = 0; i < titleRow.Length - 1; i++)
            {
                titleRow[i] = titleRow[i] + "\n";
            }
            returnList.AddRange(titleRow);

            // Å values are shown with four decimals. nm divides by 10 and shows five. Example:
            // 12.3456 Å becomes 1.23456.
            int wavelengthDivisor = 1;
            string wavelengthFormat = "F4";
            if (Wavelength.EnvironmentUnit == WavelengthUnit.NM)
            {
                wavelengthDivisor = 10;
                wavelengthFormat = "F5";
            }

            for (int i = 0; i < rawdata.Intensity.Length; i++)
            {
                // rawdataの場合指定波長1000の領域で波長値が1ずつ増え強度が0で保存されている
                // それですと必要のない情報が延々と帳票に出力されるため、不要な情報の場合処理を抜ける
                if (rawdata.Wavelength[i] == 0)
                {
                    break;
                }

                // Each sample gets its own data row, with both values right-aligned and in
                // invariant culture.
                FileOut_Report.BeginData();

                //Add
                FileOut_Report.AddData(reportSpaceBuf + (rawdata.Wavelength[i] / wavelengthDivisor).ToString(wavelengthFormat, CultureInfo.InvariantCulture), TextTableAlign.Right);
                //Add
                FileOut_Report.AddData(reportSpaceBuf + rawdata.Intensity[i].ToString("F2", CultureInfo.InvariantCulture), TextTableAlign.Right);
                FileOut_Report.EndData();

                returnList.Add(FileOut_Report.DataRow);
            }

            return returnList;
        }

        /// <summary>
        /// ExportRawData用の小数点5桁の文字列なので、小数点5桁
        /// </summary>
        /// <param name="data">対象値</param>
        /// <returns>配列の最大長さ</returns>
        private static int GetArrayMaxLength(double[] data)
        {
            // Returns the longest invariant F5 text length. Example: 123.4 formats as "123.40000",
            // length 9. An empty array gives 0.
            int maxLeng = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (maxLeng < data[i].ToString("F5", CultureInfo.InvariantCulture).Length)
                {
                    maxLeng = data[i].ToString("F5", CultureInfo.InvariantCulture).Length;
                }
            }
            return maxLeng;
        }
        #endregion Functions
    }
}
