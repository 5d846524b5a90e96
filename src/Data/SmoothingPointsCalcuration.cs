/*
 * Chooses a smoothing point count for automatic peak-list setup by testing candidate window sizes
 * on a QL spectrum. The constructor stores the processing settings, per-crystal smoothing settings
 * and data. CalcurateSmoothingPoint then finds the strongest processed data point, near the
 * highest peak-list peak if there is one, and derives a tolerance from the square root of that
 * intensity. It tries point counts from the largest down, smoothing a short window around that
 * point each time, and returns the first count whose smoothed value stays within the tolerance, or
 * else the smallest allowed count. GetCurrentAppQLSmoothingProp is a separate static lookup for
 * the per-crystal settings.
 */
using Calvetix.XB.Epma.Data.QLProps;
using Calvetix.XB.Epma.MathLib;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Calvetix.XB.Epma.Data {
    /// <summary>
    /// PeakList自動設定でのスムージング点数計算クラス
    /// </summary>
    public class SmoothingPointsCalcuration {

        /// <summary> 波形処理プロパティ </summary>
        private QLProcessProp _qlProcessProp;

        /// <summary> QLﾋﾟｰﾄ分離アプリケーションコンフィグファイルプロパティ </summary>
        private AppQLConfigProp _appQLConfigProp;

        /// <summary> QLﾋﾟｰﾄ分離アプリケーションコンフィグファイルプロパティの結晶のスムージングプロパティ </summary>
        private AppQLSmoothingProp _appQLSmoothProp;

        /// <summary> ﾃﾞｰﾀ </summary>
        private DataQL _dataQL;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SmoothingPointsCalcuration(QLProcessProp qlProcessProp,
            AppQLConfigProp appQLConfigProp, AppQLSmoothingProp appQLSmoothProp, DataQL dataQL) {
            // Only references are stored; nothing is computed until CalcurateSmoothingPoint runs.
            _qlProcessProp = qlProcessProp;
            _appQLConfigProp = appQLConfigProp;
            _appQLSmoothProp = appQLSmoothProp;
            _dataQL = dataQL;
        }

        /// <summary>
        /// QLﾋﾟｰﾄ分離アプリケーションコンフィグファイルプロパティを結晶のスムージングプロパティから取得する
        /// </summary>
        /// <param name="appQLConfigProp">QLﾋﾟｰﾄ分離アプリケーションコンフィグファイルプロパティ</param>
        /// <param name="dataQL">ﾃﾞｰﾀ</param>
        /// <returns>QLﾋﾟｰﾄ分離アプリケーションコンフィグファイルプロパティの結晶のスムージングプロパティ</returns>
        public static AppQLSmoothingProp GetCurrentAppQLSmoothingProp(AppQLConfigProp appQLConfigProp, DataQL dataQL) {
            // A missing input returns null, and so does a crystal name with no matching entry;
            // when several entries match, the first one wins.
            if (appQLConfigProp == null || dataQL == null) return null;

            // 現在の結晶情報を取得し、結晶名に対応するスムージング条件を取得する
            var crystalProp = dataQL.GetCrystal();
            for (int i = 0; i < appQLConfigProp.ApplicationDispSettings.Smoothings.Count; i++) {
                var currentAppQLSmoothingProp = appQLConfigProp.ApplicationDispSettings.Smoothings[i];
                // Names are compared with string equality, so case must match exactly.
                if (crystalProp.Name == currentAppQLSmoothingProp.CrystalNameSmooth)
                    return currentAppQLSmoothingProp;
            }

            return null;
        }

        /// <summary>
        /// ｽﾑｰｼﾞﾝｸﾞﾎﾟｲﾝﾄを計算する
        /// </summary>
        /// <param name="smoothingPoint">計算するｽﾑｰｼﾞﾝｸﾞﾎﾟｲﾝﾄ</param>
        /// <param name="maxIntensity">ﾋﾟｰｸ波形の最大強度</param>
        /// <param name="maxWavelength">ﾋﾟｰｸ波形の最大波長</param>
        /// <param name="smoothingIntensity">計算ｽﾑｰｼﾞﾝｸﾞﾎﾟｲﾝﾄが適用されたﾋﾟｰｸ波形の強度</param>
        /// <returns>計算可能な場合</returns>
        public bool CalcurateSmoothingPoint(ref int smoothingPoint, ref double maxIntensity
            , ref double maxWavelength, ref double smoothingIntensity) {

            // 指定された結晶名のﾃﾞｰﾀを取得する
            var dataQL = _dataQL;
            var proQLProcess = _qlProcessProp;
            var proQLSmooth = new AppQLSmoothingProp();
            // CopyTo fills a fresh AppQLSmoothingProp from the stored one, and the search below
            // reads its limits and coefficients from that instance.
            _appQLSmoothProp.CopyTo(proQLSmooth);

            // ﾋﾟｰｸ波形の最大強度に対応するｲﾝﾃﾞｯｸｽを求める
            int dataIndex = this.SearchMaximumIntensity(ref maxIntensity, ref maxWavelength, dataQL, proQLProcess, proQLSmooth);
            if (dataIndex < 0) {
                return false;
            }

            // ｼｸﾞﾏﾞ自動設定判定値を求める
            double sigmaAuto = Math.Sqrt(maxIntensity) * proQLSmooth.CoeffSigmaAuto;

            // 波形処理プロパティのｺﾋﾟｰを取得する(ｽﾑｰｼﾞﾝｸﾞ点数を変更しながら、強度を計算するため)
            var proQLProcessCopy = new QLProcessProp();
            (dataQL.DataProp as QLDataProcProp).QLProcess.CopyTo(proQLProcessCopy);

            // Counts step down by 2 from GradeMaxAuto and keep their parity; with a maximum of 11
            // and a minimum of 5 the candidates are 11, 9, 7 and 5. The largest count that keeps
            // the smoothed peak above the threshold is taken.
            for (int points = proQLSmooth.GradeMaxAuto; points >= proQLSmooth.GradeMinAuto; points -= 2) {
                // ﾋﾟｰｸ波形の最大強度に対応するｲﾝﾃﾞｯｸｽの波形を、指定されたｽﾑｰｼﾞﾝｸﾞﾎﾟｲﾝﾄを適用して、強度を計算する
                double intensity = this.CalcurateSmoothingIntensity(dataQL, dataIndex, proQLSmooth, points);
                if (intensity > (maxIntensity - sigmaAuto)) {
                    // ｽﾑｰｼﾞﾝｸﾞﾎﾟｲﾝﾄの候補が見つかった
                    smoothingPoint = points;
                    smoothingIntensity = intensity;
                    return true;
                }
            }

            // ｽﾑｰｼﾞﾝｸﾞﾎﾟｲﾝﾄの候補が見つからなかったので、最小ｽﾑｰｼﾞﾝｸﾞﾎﾟｲﾝﾄを採用する
            smoothingPoint = proQLSmooth.GradeMinAuto;
            smoothingIntensity = this.CalcurateSmoothingIntensity(dataQL, dataIndex, proQLSmooth, smoothingPoint);
            return true;
        }

        /// <summary>
        /// 指定された波形に対し、指定されたｽﾑｰｼﾞﾝｸﾞ条件で、強度を計算する
        /// </summary>
        /// <param name="dataQL">QL測定ﾃﾞｰﾀ</param>
        /// <param name="dataIndex">ﾃﾞｰﾀｲﾝﾃﾞｯｸｽ</param>
        /// <param name="proQLSmooth">ｽﾑｰｼﾞﾝｸﾞ条件</param>
        /// <param name="smoothingPoint">ｽﾑｰｼﾞﾝｸﾞﾎﾟｲﾝﾄ</param>
        /// <returns>変更したｽﾑｰｼﾞﾝｸﾞﾎﾟｲﾝﾄが適用された場合の波形処理済ｽﾍﾟｸﾄﾙのｲﾝﾃﾝｼﾃｨ</returns>
        private double CalcurateSmoothingIntensity(DataQL dataQL, int dataIndex, AppQLSmoothingProp proQLSmooth, int smoothingPoint) {

            // 不正な波形ｲﾝﾃﾞｯｸｽかどうか
            if (dataIndex < 0 || dataIndex >= dataQL.Datacount)
                return 0.0;

            // ｽﾑｰｼﾞﾝｸﾞ条件を作成する
            var smoothParam = new WaveFormTypeProcessProp();
            smoothParam.Mode = proQLSmooth.ModeAuto;
            smoothParam.Degree = proQLSmooth.DegreeAuto;
            smoothParam.Counts = proQLSmooth.NumberofTimesAuto;
            smoothParam.Points = smoothingPoint;
            smoothParam.Smoothing = true;
            smoothParam.BaseLineCalc = false;

            // Average mode forces degree 0. Only Degree, Points and Counts are passed to
            // WaveformLib.Smoothing, so the mode affects the result only through this degree.
            if (smoothParam.Mode == SmoothingMethod.AVERAGE) {
                smoothParam.Degree = 0;
            }

            // 指定された点数に対応する波形のｲﾝﾃﾞｯｸｽを取得する
            var startIndex = dataIndex - smoothingPoint * 2;
            startIndex = (startIndex < 0 ? 0 : startIndex);
            var endIndex = dataIndex + smoothingPoint * 2;
            endIndex = (endIndex >= dataQL.Datacount ? dataQL.Datacount - 1 : endIndex);

            // 指定された点数に対応する波形を抽出する
            var intensitys = dataQL.GetIntensityArray(WaveformType.VESSEL, dataQL.GetCrystal().Name);
            var partIntensitys = new double[endIndex - startIndex + 1];
            // Buffer.BlockCopy works in bytes, so the offset and length are scaled by the element
            // size of double, which is 8 bytes.
            var size = Marshal.SizeOf(partIntensitys.GetType().GetElementType());
            Buffer.BlockCopy(intensitys, startIndex * size, partIntensitys, 0, partIntensitys.Length * size);

            // 抽出された波形から、指定されたｽﾑｰｼﾞﾝｸﾞ実施
            double[] intensitysSmoothing1 = WaveformLib.Smoothing(
                smoothParam.Degree,
                smoothParam.Points,
                smoothParam.Counts,
                partIntensitys);

            // 指定されたｽﾑｰｼﾞﾝｸﾞ(1度)済の波形から、データに対応する波形の強度を取得する
            return intensitysSmoothing1[dataIndex - startIndex];


        }

        /// <summary>
        /// ﾋﾟｰｸ波形の最大強度に対応するｲﾝﾃﾞｯｸｽを求める
        /// </summary>
        /// <param name="dataQL">QL測定ﾃﾞｰﾀ</param>
        /// <param name="proQLProcess">波形処理条件</param>
        /// <param name="proQLSmooth">ｽﾑｰｼﾞﾝｸﾞ条件</param>
        /// <returns>波形の強度が最大となるｲﾝﾃﾞｯｸｽ</returns>
        private int SearchMaximumIntensity(ref double maxIntensity, ref double maxWavelength
            , DataQL dataQL, QLProcessProp proQLProcess, AppQLSmoothingProp proQLSmooth) {
            int start = 0;
            int end = dataQL.Datacount - 1;

            // ﾋﾟｰｸﾘｽﾄがある場合は、各ﾋﾟｰｸのﾋﾟｰｸ強度が最大のﾋﾟｰｸﾘｽﾄを求める
            int maxPkIntensityIndex = -1;
            // Picks the peak-list entry with the highest PkIntensity, and the strict comparison
            // keeps the first entry on ties. An empty list leaves -1, so the whole spectrum is
            // searched.
            for (int i = 0; i < proQLProcess.PeakLists.Count; i++) {
                // ﾋﾟｰｸの波形の最大強度が最大の場合
                if (maxPkIntensityIndex < 0 ||
                    proQLProcess.PeakLists[maxPkIntensityIndex].PkIntensity < proQLProcess.PeakLists[i].PkIntensity) {
                    maxPkIntensityIndex = i;
                }
            }

            // ﾋﾟｰｸﾘｽﾄがある場合
            if (maxPkIntensityIndex >= 0) {
                // 該当のﾋﾟｰｸに対する指定の点数内での波形を抽出する設定をする
                var peakList = proQLProcess.PeakLists[maxPkIntensityIndex];
                var count = dataQL.Datacount;
                // ﾋﾟｰｸ位置を中心に最大ｽﾑｰｼﾞﾝｸﾞ点数の範囲を対象とする
                start = peakList.PeakPos - proQLSmooth.GradeMaxAuto / 2;
                end = peakList.PeakPos + proQLSmooth.GradeMaxAuto / 2;
                start = (start < 0) ? 0 : start;
                end = (end < start) ? start : (end > count - 1) ? count - 1 : end;
            }

            // 波形処理後のﾃﾞｰﾀﾎﾟｲﾝﾄが最大のｲﾝﾃﾝｼﾃｨとなる波形のｲﾝﾃﾞｯｸｽを取得する
            int maxIndex = -1;
            // If there is no data, or start lies past the last data point, end ends up below
            // start; no point is examined and -1 is returned.
            for (int i = start; i <= end; i++) {
                // ﾃﾞｰﾀﾎﾟｲﾝﾄの波長からﾃﾞｰﾀを処理した波形のｲﾝﾃﾝｼﾃｨを取得する
                var waveLength = dataQL.GetWaveLength(i);
                // The intensity is looked up by the point's wavelength in the processed waveform,
                // while the smoothing trials read the VESSEL intensity array by index.
                var intensity = dataQL.GetIntensity(WaveTypes.PROCESSED, waveLength);

                // 最大の波形ｲﾝﾃﾝｼﾃｨ、ｲﾝﾃﾝｼﾃｨに対応する波形ｲﾝﾃﾞｯｸｽを取得する
                if (maxIndex < 0 || maxIntensity < intensity) {
                    maxIndex = i;
                    maxIntensity = intensity;
                    maxWavelength = waveLength;
                }
            }

            return maxIndex;
        }

    }
}
