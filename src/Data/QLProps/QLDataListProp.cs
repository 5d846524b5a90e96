/*
 * Holds a list of qualitative-analysis spectra and runs peak identification and quantitative ZAF
 * calculation over them. Identify sends the peaks of each finished, identification-enabled
 * spectrum to QualService.Provider, runs the identification, then copies the element, X-ray line
 * and class back onto each peak by index. Quantitize gathers candidate elements from a data file,
 * keeps or picks one measurement per element, orders them by element number, passes them to
 * ZafService.Provider and fills two result tables in QNProcessProp. SaveXRays rebuilds the data
 * file's X-ray conditions from its peaks and stores per-element quantities taken from the Results
 * that Quantitize left behind. MakeQNMeasureProp turns one peak into a measurement record and is
 * used both when picking measurements and when saving.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Condition;
using static Calvetix.XB.Epma.MathLib.WaveformLib;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Service;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// Persists two child props keyed by Item, a display setting and a quantitation process; the
    /// spectrum list below is held alongside them but is not one of the keyed items.
    /// </summary>
    [PropsClass]
    public class QLDataListProp : PropsBase
    {
        /// <summary>
        /// Set only by the list constructor; Identify and the one-argument Quantitize read it, so
        /// an instance built with the parameterless constructor must not call them.
        /// </summary>
        private DataQLList _dataList;

        //-------------------------------------------------------------------------
        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QLDataListProp()
            : base(typeof(QLDataListProp.Item), "1.00")
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataList">QLデータリスト</param>
        public QLDataListProp(DataQLList dataList)
            : this()
        {
            this._dataList = dataList;
        }

        #endregion

        //-------------------------------------------------------------------------
        #region Enum

        [PropsEnum]
        public enum Item
        {
            /// <summary>
            /// 表示設定
            /// </summary>
            [PropItem(typeof(MultiDisplaySettingsProp))]
            MultiDispSettings,
            /// <summary>
            /// 定量処理
            /// </summary>
            [PropItem(typeof(QNProcessProp))]
            QNProcess
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// 同定を実行する。
        /// </summary>
        public void Identify()
        {
            // Fallback precision passed to the identification when no QL analyzer configuration is
            // available.
            double precision = 3.0;

            // 同定設定読み込み
            AppQLConfigProp config = ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp;
            if (config != null)
            {
                // The class judgement option from the configuration replaces the fallback
                // precision.
                precision = config.ApplicationDispSettings.ElementIdentification.ClassJudgementOption;
            }

            //書式改1600 同定設定
            QualService.Provider.SetIdentifyCondition(true, 2, precision);

            // ピークサーチ結果設定
            foreach (DataQL dataql in this._dataList)
            {
                // Only measured spectra with identification enabled register their peaks; every
                // other spectrum has its peak identification reset so that results from an earlier
                // run do not linger.
                if (dataql.IsMeasureComplete && ((dataql.DataProp as QLDataProcProp).QLProcess.QualIdentifier))
                {
                    // Each peak is copied into the provider's search-result form: position, left
                    // and right half-width margins, and background intensity.
                    List<PeakSearchData1600> foundPeaks = new List<PeakSearchData1600>();
                    foreach (PeakListProp peak in dataql.PeakList)
                    {
                        PeakSearchData1600 data = new PeakSearchData1600();
                        data.PeakPos = peak.PeakPos;
                        data.HWLPos = peak.LeftHalfMarginPos;
                        data.HWRPos = peak.RtHalfMarginPos;
                        data.dBgInt = peak.BGIntensity;
                        foundPeaks.Add(data);
                    }

                    // Peaks are registered together with the raw wavelength and intensity arrays,
                    // keyed by the spectrum's crystal type.
                    QualService.Provider.AddFoundPeaks(dataql.GetCrystal().Type, dataql.rawdata.Wavelength, dataql.rawdata.Intensity, foundPeaks);
                }
                else
                {
                    // This reset clears element, line, name and class but leaves PeakType as it
                    // was, unlike the null-result branch further down.
                    foreach (PeakListProp peak in dataql.PeakList)
                    {
                        peak.Element = Element.None;
                        peak.XRayType = XRayType.Unknown;
                        peak.XRayName = string.Empty;
                        peak.Class = 0;
                    }
                }
            }

            // 同定実行
            if (!QualService.Provider.Identify())
            {
                // On failure nothing is copied back; peaks of registered spectra keep their
                // previous values, while the reset ones stay reset.
                return;
            }

            // 同定結果を取得
            foreach (DataQL dataql in this._dataList)
            {
                // This pass checks only the identification flag, not IsMeasureComplete, so it also
                // asks for results for spectra that were not registered above.
                if ((dataql.DataProp as QLDataProcProp).QLProcess.QualIdentifier)
                {
                    List<PeakProp> peakList = new List<PeakProp>();
                    List<int> classList = new List<int>();

                    // The returned lists are read by the same index as dataql.PeakList, so they
                    // must be at least as long and in the same order as that spectrum's peaks.
                    QualService.Provider.GetIdentifiedPeaks(dataql.GetCrystal().Type, ref peakList, ref classList);

                    // 結果をデータに格納する
                    for (int i = 0; i < dataql.PeakList.Count; i++)
                    {
                        // A null entry means the provider found no assignment for that peak, so it
                        // gets the defaults: no element, unknown line, main peak type and class 0.
                        if (peakList[i] != null)
                        {
                            dataql.PeakList[i].Element = peakList[i].Element;
                            dataql.PeakList[i].XRayType = peakList[i].XRayType;
                            dataql.PeakList[i].XRayName = peakList[i].XRayName;
                            dataql.PeakList[i].PeakType = peakList[i].PeakType;
                            dataql.PeakList[i].Class = classList[i];
                        }
                        else
                        {
                            dataql.PeakList[i].Element = Element.None;
                            dataql.PeakList[i].XRayType = XRayType.Unknown;
                            dataql.PeakList[i].XRayName = string.Empty;
                            dataql.PeakList[i].PeakType = XRayPeakType.Main;
                            dataql.PeakList[i].Class = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 定量を実行する。
        /// </summary>
        /// <param name="autoSelect">新しい元素・ピークを自動選択するか</param>
        public void Quantitize(bool autoSelect)
        {
            // Uses the data file of the first spectrum, so the list must not be empty.
            Quantitize(autoSelect, this._dataList[0].DataFile, this.QNProcess);
        }

        /// <summary>
        /// 元素の選択チェック
        /// 毎回配置が変わるとき以外で、
        /// 集計処理パラメータの入れ替え時や、前回とは別のデータファイルを開くと、含まれる元素が変化して、
        /// 定量計算の前提が変わり、定量計算に使うピークIDを取りなおさないと計算できなくなる
        /// </summary>
        /// <param name="autoSelect">新しい元素・ピークを自動選択するか</param>
        /// <param name="dataFile">データファイル</param>
        /// <param name="qnProcess">定量条件</param>
        public static void Quantitize(bool autoSelect, DataFile dataFile, QNProcessProp qnProcess)
        {
            // When the caller asks to keep previous choices, any stored measurement with a Version
            // below 3 switches to automatic selection for the whole list.
            if (!autoSelect)
            {
                foreach (QNMeasureProp qnMeasure in qnProcess.MeasureDatas)
                {
                    if (qnMeasure.Version < 3)
                    {
                        //文字列指定であれば、表示や条件NO、配置の履歴に依存してしまうので、一時的にロックしておく。
                        autoSelect = true;
                        break;
                    }
                }
            }

            // Maps each element to its chosen measurement; null means none chosen yet. Add throws
            // on a repeated key, so the three element lists must not share an element or contain
            // repeats.
            Dictionary<Element, QNMeasureProp> measureDatas = new Dictionary<Element, QNMeasureProp>();

            List<Element> analyzedElements = new List<Element>();
            List<Element> class2Elements = new List<Element>();
            List<Element> class3Elements = new List<Element>();
            // Fills the analysed, class 2 and class 3 element lists from all spectra in the data
            // file; class 2 and class 3 elements join only when the process enables them.
            DataQL.MakeIdentificationElements(analyzedElements, class2Elements, class3Elements, dataFile.DataList);

            foreach (Element elm in analyzedElements)
            {
                measureDatas.Add(elm, null);
            }

            // 分類２が定量する場合
            if (qnProcess.Class2)
            {
                foreach (Element elm in class2Elements)
                {
                    measureDatas.Add(elm, null);
                }
            }

            // 分類３が定量する場合
            if (qnProcess.Class3)
            {
                foreach (Element elm in class3Elements)
                {
                    measureDatas.Add(elm, null);
                }
            }

            //使うのは表示で定量順にソートしたとすると、
            List<Element> elements = new List<Element>(measureDatas.Keys);

            //採用済みのデータは採用したままとする
            if (!autoSelect)
            {
                // The loops below write into measureDatas, which is why they walk this separate
                // key list instead of the dictionary itself.
                foreach (Element element in elements)
                {
                    // Only the first stored measurement for the element is considered.
                    QNMeasureProp newQnData = null;
                    //配置変更などがあった場合はファイルに記録されないものもある
                    foreach (QNMeasureProp qnData in qnProcess.MeasureDatas)
                    {
                        if (qnData.Element == element)
                        {
                            newQnData = qnData;
                            break;
                        }
                    }

                    if (newQnData != null)
                    {
                        // The previous choice survives only if a spectrum with the same channel
                        // and direction still has a peak with the same element and X-ray name;
                        // otherwise the entry stays null and is picked anew below.
                        PropsList<PeakListProp> newPeakList = null;
                        foreach (DataQL dataQL in dataFile.DataList)
                        {
                            CondQLCrystalProp crystal = dataQL.GetCrystal();
                            if (crystal.Channel == newQnData.Channel
                                && crystal.Dir == newQnData.Dir)
                            {
                                // Looks in the process's PeakLists, not in dataQL.PeakList.
                                newPeakList = (dataQL.DataProp as QLDataProcProp).QLProcess.PeakLists;
                                break;
                            }
                        }

                        if (newPeakList != null)
                        {
                            foreach (PeakListProp peak in newPeakList)
                            {
                                if (peak.Element == newQnData.Element
                                    && peak.XRayName == newQnData.XRayName)
                                {
                                    // The stored object itself is reused, so its intensities are
                                    // not recomputed from the current peak.
                                    measureDatas[peak.Element] = newQnData;
                                    break;
                                }
                            }
                        }
                    }

                }
            }

            // なかったら新設定
            foreach (Element element in elements)
            {
                // まだ未設定なら初期値選択する
                if (measureDatas[element] == null)
                {
                    // Default selection scans every spectrum and skips peaks with an unknown line
                    // or any of the three background types.
                    foreach (DataQL dataQL in dataFile.DataList)
                    {
                        foreach (PeakListProp peak in (dataQL.DataProp as QLDataProcProp).QLProcess.PeakLists)
                        {
                            if (peak.Element == element)
                            {
                                if (peak.XRayType != XRayType.Unknown
                                    && peak.XRayType != XRayType.WBg
                                    && peak.XRayType != XRayType.WIBg
                                    && peak.XRayType != XRayType.EBg)
                                {
                                    // A later peak replaces the current pick if its XRayType value
                                    // is lower or its net intensity is higher. Example: current
                                    // type 3 with net 500; a peak of type 1 with net 300 wins by
                                    // the first test, one of type 5 with net 600 by the second, so
                                    // the outcome depends on scan order.
                                    if (measureDatas[peak.Element] == null)
                                    {
                                        measureDatas[peak.Element] = QLDataListProp.MakeQNMeasureProp(dataQL, peak);
                                    }
                                    else if (peak.XRayType < measureDatas[peak.Element].XRayType
                                        || measureDatas[peak.Element].NetIntensity < peak.NetIntensity)
                                    {
                                        measureDatas[peak.Element] = QLDataListProp.MakeQNMeasureProp(dataQL, peak);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Elements that found no usable peak remain null and are dropped when the list is
            // rebuilt.
            qnProcess.MeasureDatas.Clear();

            // Rebuilds MeasureDatas in ascending element number; an element whose numeric value is
            // outside 0 to 99 is never added.
            for (int index = 0; index < 100; index++)
            {
                foreach (QNMeasureProp measureData in measureDatas.Values)
                {
                    if (measureData != null
                         && (int)measureData.Element == index)
                    {
                        qnProcess.MeasureDatas.Add(measureData);
                        break;
                    }
                }
            }

            // Acceleration voltage is read from the condition of the first spectrum's own data
            // file, so DataList must not be empty.
            ZafCondition zafCondition = new ZafCondition();

            zafCondition.AccVoltage = (dataFile.DataList[0].DataFile.Condition as CondQLProp).Beam.AccVoltage.GetValue(VoltageUnit.kV);    // 加速電圧 [kV]
            zafCondition.Method = qnProcess.Quantitize.Method;      // 定量手法
            zafCondition.OxygenCount = qnProcess.Quantitize.OxideCount;       // 酸素数
            zafCondition.WaterInclusion = qnProcess.Quantitize.WaterInclusion;   // 含水率を反映するならTRUE

            //coating 
            List<Element> excludedElements = new List<Element>();
            // Coating elements are excluded from the calculation, each added once even if listed
            // several times.
            foreach (CondQuantitizeCoatingProp coating in qnProcess.Quantitize.CoatingElements)
            {
                if (!excludedElements.Contains(coating.Element))
                {
                    excludedElements.Add(coating.Element);
                }
            }

            // 酸素を計算対象から除く
            if (qnProcess.Quantitize.Method == QuantitizeMethod.ZAF4)
            {
                // With ZAF4, oxygen is added to the excluded list only when no measurement carries
                // it and it is not already excluded.
                bool containsO = false;
                foreach (QNMeasureProp measureData in qnProcess.MeasureDatas)
                {
                    if (measureData.Element == Element.O)
                    {
                        containsO = true;
                        break;
                    }
                }
                // 測定に酸素がなくてリストにも登録なし
                if (!containsO 
                    && !excludedElements.Contains(Element.O))
                {
                    excludedElements.Add(Element.O);
                }
            }

            // Parameters follow MeasureDatas order, minus excluded elements; Compound is left
            // null.
            List<ZafQLParam> zafQLParams = new List<ZafQLParam>();

            foreach (QNMeasureProp measureData in qnProcess.MeasureDatas)
            {
                if (!excludedElements.Contains(measureData.Element))
                {
                    ZafQLParam qLParam = new ZafQLParam();

                    qLParam.Compound = null;
                    qLParam.Element = measureData.Element;
                    qLParam.XRayType = measureData.XRayType;
                    // Intensity is the peak's net intensity, and StdIntensity is the standard
                    // intensity already scaled by beam current and dwell time in
                    // MakeQNMeasureProp.
                    qLParam.Intensity = measureData.Intensity;
                    qLParam.StdIntensity = measureData.StdIntensity;

                    zafQLParams.Add(qLParam);
                }
            }

            // 計算実行
            bool done = ZafService.Provider.CalculateQLZaf(zafCondition, ref zafQLParams);

            // 結果を並び替えておく
            zafQLParams.Sort(new QNSorter());

            // Both tables are cleared before the success check, so a failed calculation leaves
            // them empty.
            qnProcess.Results.Clear();
            // 結果を表の順で格納しておく
            qnProcess.Results2.Clear();

            if (done)
            {
                // Parameters were sorted by QNSorter, so both tables come out in ascending element
                // number.
                foreach (ZafQLParam param in zafQLParams)
                {
                    //結果を表に転写
                    Console.WriteLine("{0} {1} Ratio: {2}",
                        param.Element, param.XRayType, param.WeightRatio);

                    // Ratios are stored as percentages; a weight ratio of 0.253 becomes 25.3.
                    // CationRatio, KRatio and the G factors are copied unscaled.
                    QNResultProp result = new QNResultProp();

                    result.Element = param.Element;
                    result.ElementCompound = param.ElementCompound;
                    result.WeightRatioNorm = param.WeightRatioNorm * 100.0;
                    result.WtRatio = param.WeightRatio * 100.0;
                    result.AtomicRatio = param.AtomicRatio * 100.0;
                    result.MolRatio = param.MolRatio * 100;
                    result.CationRatio = param.CationRatio;
                    result.KRatio = param.KValue;
                    result.GZ = param.GZ;
                    result.GA = param.GA;
                    result.GF = param.GF;
                    result.ZafValue = param.Zaf;

                    // SaveXRays later reads WeightRatioNorm from this table as the stored
                    // quantity.
                    qnProcess.Results.Add(result);

                    // 結果２
                    QNResult2Prop result2 = new QNResult2Prop();

                    result2.Element = param.Element;
                    result2.ElementCompound = param.ElementCompound;
                    result2.XRayType = param.XRayType;
                    result2.KRatio = param.KValue;
                    // The second table's weight column holds the normalised weight ratio, while
                    // the first table keeps both normalised and raw.
                    result2.WtRatio = param.WeightRatioNorm * 100.0;
                    result2.MolRatio = param.MolRatio * 100.0;
                    result2.AtomicRatio = param.AtomicRatio * 100.0;
                    result2.CationRatio = param.CationRatio;

                    // Without a break the last matching measurement wins; the rebuilt MeasureDatas
                    // holds at most one per element, so at most one matches.
                    foreach (QNMeasureProp measure in qnProcess.MeasureDatas)
                    {
                        if (measure.Element == param.Element)
                        {
                            result2.CrystalName = measure.CrystalName;
                            result2.PeakWL = measure.PeakWL;
                            result2.StdIntensity = measure.StdIntensity;
                            result2.NetIntensity = measure.NetIntensity;
                        }
                    }

                    qnProcess.Results2.Add(result2);
                }
            }
        }

        /// <summary>
        /// Orders parameters by ascending numeric element value.
        /// </summary>
        private class QNSorter : IComparer<ZafQLParam>
        {
            public int Compare(ZafQLParam x, ZafQLParam y)
            {
                return (int)x.Element - (int)y.Element;
            }
        }

        /// <summary>
        /// データファイルにX線条件を保存する
        /// </summary>
        /// <param name="datafile">データファイル</param>
        public void SaveXRays(DataFile datafile)
        {
            // With no spectra, the X-ray conditions and saved elements are left untouched.
            if (datafile.DataList.Count == 0)
            {
                return;
            }

            // The data file's X-ray list is cleared and rebuilt from every identified peak of
            // every spectrum.
            CondQLProp condql = datafile.Condition as CondQLProp;
            PropsList<XRayProp> xrays = condql.XRays;
            xrays.Clear();

            // Keeps, for each element, the lowest positive class seen among its peaks.
            Dictionary<Element, int> classSaves = new Dictionary<Element, int>();

            // X線条件を保存を格納する
            foreach (DataQL dataql in datafile.DataList)
            {
                foreach (PeakListProp peak in dataql.PeakList)
                {
                    QNMeasureProp qnMeasure = MakeQNMeasureProp(dataql, peak);

                    // Peaks without an element are skipped, so they add neither an X-ray condition
                    // nor a class.
                    if (qnMeasure.Element == Element.None)
                    {
                        continue;
                    }

                    XRayProp xray = new XRayProp();

                    xray.Channel = qnMeasure.Channel;
                    xray.CrystalDir = qnMeasure.Dir;
                    xray.CrystalName = qnMeasure.CrystalTypeName;
                    xray.CrystalType = qnMeasure.CrystalType;
                    xray.Element = qnMeasure.Element;
                    xray.XRayType = qnMeasure.XRayType;

                    // Known lines are named from the enum text; an unknown line keeps the peak's
                    // own name.
                    xray.XRayName = qnMeasure.XRayType == XRayType.Unknown ? qnMeasure.XRayName : xray.XRayType.ToString();

                    xray.NetIntensity = qnMeasure.NetIntensity;
                    xray.PeakWL = qnMeasure.PeakWL.Clone();
                    xray.BGPlusWL = qnMeasure.BGPlusWL.Clone();
                    xray.BGMinusWL = qnMeasure.BGMinusWL.Clone();
                    xray.PeakSearchType = PeakSearchType.WDS_INTENSITYMAX;
                    xray.PKSearchUDefIsRegistered = false;
                    // The peak search range spans from the plus-side to the minus-side background
                    // wavelengths.
                    xray.PKSearchWLMax = qnMeasure.BGPlusWL.Clone();
                    xray.PKSearchWLMin = qnMeasure.BGMinusWL.Clone();
                    // Sampling pitch, background delta, detector voltage and PHA baseline come
                    // from the configured constants for this crystal type.
                    xray.PKSearchSamplingPitch = ConfigService.Provider.Crystals[qnMeasure.CrystalType].CrystalConst.Parameter.PKSearchSamplingPitch.Clone();
                    xray.BGDeltaLambda = ConfigService.Provider.Crystals[qnMeasure.CrystalType].CrystalConst.Parameter.BGDeltaLambda.Clone();
                    xray.PeakReference = WLReference.PeakPosition;
                    xray.BGPlusReference = WLReference.PeakPosition;
                    xray.BGMinusReference = WLReference.PeakPosition;
                    xray.UsePha = false;
                    xray.DetectorHV = ConfigService.Provider.Crystals[qnMeasure.CrystalType].CrystalConst.Parameter.DetectorHV.GetValue(VoltageUnit.kV);
                    xray.PhaMode = PhaMode.Differential;
                    xray.PhaBaseline = ConfigService.Provider.Crystals[qnMeasure.CrystalType].CrystalConst.Parameter.PhaBaseline;
                    // The window fills the remaining range up to 0xFF; a baseline of 40 gives a
                    // window of 215.
                    xray.PhaWindow = 0xFF - xray.PhaBaseline;

                    // Class 0 is never stored. Example: classes 2, 1, 0 for one element give 2,
                    // then 1, and the 0 is ignored.
                    if (classSaves.ContainsKey(qnMeasure.Element))
                    {
                        if (0 < qnMeasure.Class)
                        {
                            if (qnMeasure.Class < classSaves[qnMeasure.Element])
                            {
                                classSaves[qnMeasure.Element] = qnMeasure.Class;
                            }
                        }
                    }
                    else
                    {
                        if (0 < qnMeasure.Class)
                        {
                            classSaves.Add(qnMeasure.Element, qnMeasure.Class);
                        }
                    }

                    xrays.Add(xray);
                }
            }

            // 定量結果を保存する
            datafile.Props.QuantitizeMethod = this.QNProcess.Quantitize.Method;
            // Quantities come from QNProcess.Results as left by the last Quantitize run; nothing
            // is recalculated here.
            datafile.Props.Elements.Clear();
            foreach (QNResultProp qnresult in this.QNProcess.Results)
            {
                DataFileElementProp element = new DataFileElementProp();
                // 保存した分類結果を指定する
                int classSave = 3;
                // An element with no positive class recorded from its peaks is saved as class 3.
                if (classSaves.ContainsKey(qnresult.Element))
                {
                    classSave = classSaves[qnresult.Element];
                }
                element.Element = qnresult.Element;
                element.Quantity = qnresult.WeightRatioNorm;
                element.Class = classSave;
                datafile.Props.Elements.Add(element);
            }
        }

        /// <summary>
        /// QLPeakListPropから簡易的なデータを作成する
        /// </summary>
        /// <param name="dql">QLデータ</param>
        /// <param name="pk">ピークリスト</param>
        /// <returns>簡易的なデータ</returns>
        public static QNMeasureProp MakeQNMeasureProp(DataQL dql, PeakListProp pk)
        {
            // Works on a clone of the spectrum's crystal condition.
            CondQLCrystalProp crystal = (PropsBase.Clone(dql.GetCrystal())) as CondQLCrystalProp;
            CondQLProp condition = dql.DataFile.Condition as CondQLProp;

            double accVol = condition.Beam.AccVoltage.GetValue(VoltageUnit.kV);
            double beamCurrent = condition.Beam.BeamCurrent.GetValue(CurrentUnit.nA);      // Probe 電流[nA]
            double dwellTime = dql.DwellTime();

            // 標準試料強度
            PropsList<StdIntensityProp> stdIntensities = (dql.DataProp as QLDataProcProp).StdIntensities;
            // When the spectrum has no standard intensities, they are copied into its own list
            // from the configured channel and direction, so this call changes the spectrum's data;
            // with no matching configuration the list stays empty.
            if (stdIntensities.Count == 0)
            {
                // 標準試料強度がないときは初期設定値から生成する
                if (ConfigService.Provider.ChannelCrystals.ContainsKey(crystal.Channel)
                    && ConfigService.Provider.ChannelCrystals[crystal.Channel].ContainsKey(crystal.Dir))
                {
                    foreach (StdIntensityProp stdIntensity in ConfigService.Provider.ChannelCrystals[crystal.Channel][crystal.Dir].Parameter.StdIntensities)
                    {
                        stdIntensities.Add(PropsBase.Clone(stdIntensity) as StdIntensityProp);
                    }
                }
            }

            QNMeasureProp qNMeasure = new QNMeasureProp();

            // 結果を書き込みで使い　
            qNMeasure.Element = pk.Element;
            // Combines crystal name and channel; name A on channel 2 gives A/CH2.
            qNMeasure.CrystalName = crystal.Name + "/CH" + crystal.Channel.ToString();
            qNMeasure.Channel = crystal.Channel;
            qNMeasure.Dir = crystal.Dir;
            qNMeasure.CrystalType = crystal.Type;
            qNMeasure.CrystalTypeName = crystal.Type.ToString();

            qNMeasure.BGIntensity = pk.BGIntensity;
            qNMeasure.PeakIntensity = pk.PkIntensity;
            // Peak and background wavelengths are taken from the peak as millimetre values.
            qNMeasure.PeakWL = new Wavelength(pk.PeakWL, WavelengthUnit.mm);
            qNMeasure.NetIntensity = pk.NetIntensity;
            qNMeasure.XRayType = pk.XRayType;

            // 標準試料理論強度
            qNMeasure.StdIntensity = ConfigService.Provider.GetStandardIntensity(stdIntensities, accVol, qNMeasure.XRayType, qNMeasure.PeakWL);
            // The configured standard intensity is scaled by beam current in nA and dwell time; a
            // base of 10 with 20 nA and 0.5 gives 10 × 20 × 0.5 = 100.
            qNMeasure.StdIntensity = qNMeasure.StdIntensity * beamCurrent;
            qNMeasure.StdIntensity = qNMeasure.StdIntensity * dwellTime;

            // 定量計算で使われる
            qNMeasure.Channel = crystal.Channel;
            qNMeasure.Dir = crystal.Dir;
            qNMeasure.Intensity = pk.NetIntensity;
            qNMeasure.Class = pk.Class;
            // Overwrites the enum text set above with the crystal's name, which is what SaveXRays
            // stores as the X-ray crystal name.
            qNMeasure.CrystalTypeName = crystal.Name;
            qNMeasure.CrystalType = crystal.Type;
            qNMeasure.BGPlusWL = new Wavelength(pk.BGPlusWL, WavelengthUnit.mm);
            qNMeasure.BGMinusWL = new Wavelength(pk.BGMinusWL, WavelengthUnit.mm);
            qNMeasure.XRayName = pk.XRayName;

            // 新定量
            qNMeasure.Version = 3;

            // The record is stamped Version 3, so it does not by itself force automatic selection
            // in Quantitize.
            return qNMeasure;
        }

        /// <summary>
        /// Weight-percent output uses peak values and any other unit uses integral values; display
        /// options are set only when a QL analyzer configuration exists.
        /// </summary>
        public void SetDefaultSort()
        {
            // 集計強度
            this.QNProcess.Calculation.Intensity = (ConfigService.Provider.SysEnv.Application.QNUnit == QuantityUnit.WEIGHT_PERCENT)
                                                    ? QNIntensityType.PeakValue : QNIntensityType.IntegralValue;

            AppQLConfigProp config = ConfigService.GetAnalyzerConfig(AnalyzerType.QL) as AppQLConfigProp;
            if (config != null)
            {
                // 分子量 ( ) （*原子数）
                QNDisplayMolAt molAt = config.ApplicationDispSettings.ElementIdentification.MolAt;
                // Additional information is shown unless the option is nothing; the mole form is
                // used only for molcula.
                this.QNProcess.Calculation.AdditionalInfo = molAt != QNDisplayMolAt.nothing;
                this.QNProcess.Calculation.Mole = molAt == QNDisplayMolAt.molcula;
                this.QNProcess.Calculation.SortKey = config.ApplicationDispSettings.ElementIdentification.SortKey;        // 定量ソートキーのタイプ
                this.QNProcess.Calculation.SortOrderByDesc = config.ApplicationDispSettings.ElementIdentification.SortOrderByDesc;       // 定量ソートオーダーは降順？
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// MultiDisplaySetting
        /// </summary>
        public MultiDisplaySettingsProp MultiDispSettings
        {
            // Both properties read and write the keyed child items held by the base class.
            get { return (MultiDisplaySettingsProp)this[Item.MultiDispSettings]; }
            set { this[Item.MultiDispSettings] = value; }
        }

        /// <summary>
        /// QN
        /// </summary>
        public QNProcessProp QNProcess
        {
            get { return (QNProcessProp)this[Item.QNProcess]; }
            set { this[Item.QNProcess] = value; }
        }

        #endregion
    }
}
