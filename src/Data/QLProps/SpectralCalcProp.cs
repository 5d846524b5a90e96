using Calvetix.XB.Epma.Props.Data;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Base.Util;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// スペクトル計算プロパティクラス
    /// </summary>
    [PropsClass]
    public class SpectralCalcProp : PropsBase
    {
        #region//コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SpectralCalcProp()
            : base(typeof(Item), "1.00")
        {
        }
        #endregion

        #region//定義
        /// <summary>
        /// スペクトルプロパティ項目
        /// </summary>
        [PropsEnum]
        public enum Item
        {
            /// <summary>
            /// スペクトルデータリスト
            /// </summary>
            [PropList(typeof(SpectrumDataProp))]
            SpectrumData,

            /// <summary>
            /// 計算方式
            /// </summary>
            [PropItem(typeof(CalculationTypes))]
            CalcMode,

            /// <summary>
            /// UserDefinedRE or GenerationRE
            /// </summary>
            [PropItem(typeof(string))]
            UserDefinedRE,

            /// <summary>
            /// 縦軸単位
            /// Intencity, CPS
            /// </summary>
            [PropItem(typeof(string))]
            AxisUnit,

            /// <summary>
            /// ネガティブ値
            /// false: Not display, true: display
            /// </summary>
            [PropItem(typeof(bool))]
            NegativeValue,

            /// <summary>
            /// CalcAllPeak or
            /// CalcNetPeak or
            /// CalcData
            /// </summary>
            [PropItem(typeof(string))]
            DataResult,

            /// <summary>
            /// Ne peak position
            /// </summary>
            [PropList(typeof(PeakListProp))]
            CalcPeakInfo,

            /// <summary>
            /// spectrum pathname
            /// </summary>
            [PropItem(typeof(string))]
            SectrumPath,

            /// <summary>
            /// SpectralCalc display: true
            /// SpectralChannel display: false
            /// </summary>
            [PropItem(typeof(bool))]
            SpectrumCalc,
        }
        #endregion

        #region//マッピングプロシージャ
        /// <summary>
        /// スペクトルデータクラス
        /// </summary>
        public PropsList<SpectrumDataProp> SpectrumData
        {
            // There is no setter, so entries are added to or removed from the returned list. The
            // cast follows the PropList type on Item.SpectrumData.
            get { return (PropsList<SpectrumDataProp>)base[Item.SpectrumData]; }
        }

        /// <summary>
        /// 計算方式
        /// </summary>
        public CalculationTypes CalcMode
        {
            // This is an unboxing cast. The stored value must fit the CalculationTypes type
            // declared on Item.CalcMode, or reading throws InvalidCastException.
            get { return (CalculationTypes)base[Item.CalcMode]; }
            set { base[Item.CalcMode] = value; }
        }

        /// <summary>
        /// UserDefinedRE or GenerationRE
        /// </summary>
        public string UserDefinedRE
        {
            // The value is free text, not an enum. This property passes any string through without
            // checking it against the two names listed.
            get { return (string)base[Item.UserDefinedRE]; }
            set { base[Item.UserDefinedRE] = value; }
        }

        /// <summary>
        /// 縦軸単位
        /// </summary>
        public string AxisUnit
        {
            // The unit is kept as a string, so a misspelled unit is stored without any check here.
            get { return (string)base[Item.AxisUnit]; }
            set { base[Item.AxisUnit] = value; }
        }

        /// <summary>
        /// ネガティブ値
        /// </summary>
        public bool NegativeValue
        {
            // This is an unboxing cast to bool. The slot must hold a bool, as declared on
            // Item.NegativeValue.
            get { return (bool)base[Item.NegativeValue]; }
            set { base[Item.NegativeValue] = value; }
        }

        /// <summary>
        /// CalcAllPeak or CalcNetPeak or CalcData
        /// </summary>
        public string DataResult
        {
            // The result kind is one of three names held as a plain string. Comparisons elsewhere
            // depend on the exact spelling.
            get { return (string)base[Item.DataResult]; }
            set { base[Item.DataResult] = value; }
        }

        /// <summary>
        /// Ne peak position
        /// </summary>
        public PropsList<PeakListProp> CalcPeakInfo
        {
            // The peak list has no setter and is edited in place. The cast follows PeakListProp on
            // Item.CalcPeakInfo.
            get { return (PropsList<PeakListProp>)base[Item.CalcPeakInfo]; }
        }

        /// <summary>
        /// SpectrumPath
        /// </summary>
        public string SectrumPath
        {
            // This reads and writes Item.SectrumPath, spelled as in the enum.
            get { return (string)base[Item.SectrumPath]; }
            set { base[Item.SectrumPath] = value; }
        }

        /// <summary>
        /// SpectrumCalc display: true
        /// SpectralChannel display: false
        /// </summary>
        public bool SpectrumCalc
        {
            // This shares its name with QLDataProcProp.SpectrumCalc, but here it is only a bool
            // flag, not the SpectralCalcProp object.
            get { return (bool)base[Item.SpectrumCalc]; }
            set { base[Item.SpectrumCalc] = value; }
        }
        #endregion

    }
}
