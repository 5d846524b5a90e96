/*
 * Defines two property classes for waveform processing. WaveFormTypeProcessProp holds a smoothing
 * switch and method, degree, point and count settings, a pick-up interval, background counts, two
 * baseline flags and a list of SpectralGraphSettingProp records. SpectralGraphSettingProp holds
 * one slot number with a wavelength and an intensity. Both keep their values in the PropsBase
 * indexer under keys from their own nested Item enum. The outer class reaches the records only
 * through its read-only SpectralGraphSetting list.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

// 状態タイプ定義用 namespace
namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>波形タイプ処理用プロパティクラス</summary>
    [PropsClass()]
    public class WaveFormTypeProcessProp : PropsBase
    {
        #region コンストラクタ

        public WaveFormTypeProcessProp()
            : base(typeof(Item), "1.00") { }

        #endregion

        #region プロパティ
        /// <summary>スムージング</summary>
        public bool Smoothing
        {
            get { return (bool)this[Item.Smoothing]; }
            set { this[Item.Smoothing] = value; }
        }

        /// <summary>一次微分</summary>
        public int Degree
        {
            // A plain int that is neither range-checked nor tied to Smoothing here.
            get { return (int)this[Item.Degree]; }
            set { this[Item.Degree] = value; }
        }

        /// <summary>スムージング移動平均</summary>
        public SmoothingMethod Mode
        {
            // Stored independently of the Smoothing flag, so a method can be set while Smoothing
            // is false.
            get { return (SmoothingMethod)this[Item.Mode]; }
            set { this[Item.Mode] = value; }
        }

        /// <summary>Points</summary>
        public int Points
        {
            get { return (int)this[Item.Points]; }
            set { this[Item.Points] = value; }
        }

        /// <summary>Counts</summary>
        public int Counts
        {
            get { return (int)this[Item.Counts]; }
            set { this[Item.Counts] = value; }
        }

        /// <summary>スペクトル波形ピックアップの間隔</summary>
        public int PickUpInterval
        {
            get { return (int)this[Item.PickUpInterval]; }
            set { this[Item.PickUpInterval] = value; }
        }

        /// <summary>
        /// An int entry kept under its own key, neither derived from Counts nor checked against it.
        /// </summary>
        public int BGCounts
        {
            get { return (int)this[Item.BGCounts]; }
            set { this[Item.BGCounts] = value; }
        }

        /// <summary>ベースライン計算有り</summary>
        public bool BaseLineCalc
        {
            get { return (bool)this[Item.BaseLineCalc]; }
            set { this[Item.BaseLineCalc] = value; }
        }

        /// <summary>ベースライン計算チェック有り</summary>
        public bool BaseLineCalcType
        {
            // A second bool beside BaseLineCalc, with no rule here linking the two, so any
            // combination of true and false can be stored.
            get { return (bool)this[Item.BaseLineCalcType]; }
            set { this[Item.BaseLineCalcType] = value; }
        }

        /// <summary>分光グラフ表示設定</summary>
        public PropsList<SpectralGraphSettingProp> SpectralGraphSetting
        {
            // Getter only, so slot records are added or removed on the returned list rather than
            // by assigning a new list.
            get { return (PropsList<SpectralGraphSettingProp>)this[Item.SpectralGraphSetting]; }
        }

        #endregion

        #region アイテム定義

        /// <summary>
        /// Ten keys, Smoothing = 0 through SpectralGraphSetting = 9. The last key uses PropList
        /// with the element type, matching the PropsList&lt;SpectralGraphSettingProp&gt; cast in
        /// its property.
        /// </summary>
        [PropsEnum()]
        public enum Item : int
        {
            /// <summary>スムージング</summary>
            [PropItem(typeof(bool))]
            Smoothing,

            /// <summary>一次微分</summary>
            [PropItem(typeof(int))]
            Degree,

            /// <summary>スムージング移動平均</summary>
            [PropItem(typeof(SmoothingMethod))]
            Mode,

            /// <summary>Points</summary>
            [PropItem(typeof(int))]
            Points,

            /// <summary>Counts</summary>
            [PropItem(typeof(int))]
            Counts,

            /// <summary>スペクトル波形ピックアップの間隔</summary>
            [PropItem(typeof(int))]
            PickUpInterval,

            [PropItem(typeof(int))]
            BGCounts,

            /// <summary>ベースライン計算有り</summary>
            [PropItem(typeof(bool))]
            BaseLineCalc,

            /// <summary>ベースライン計算チェック有り</summary>
            [PropItem(typeof(bool))]
            BaseLineCalcType,

            /// <summary>分光グラフ表示設定</summary>
            [PropList(typeof(SpectralGraphSettingProp))]
            SpectralGraphSetting
        }
        #endregion
    }

    /// <summary>分光グラフ表示設定用プロパティクラス</summary>
    [PropsClass()]
    public class SpectralGraphSettingProp : PropsBase
    {
        #region コンストラクタ

        /// <summary>
        /// Item here is this class's own nested enum, a different type from the Item of
        /// WaveFormTypeProcessProp, even though both start at 0.
        /// </summary>
        public SpectralGraphSettingProp()
            : base(typeof(Item), "1.00") { }

        #endregion

        #region プロパティ
        /// <summary>スロット番号</summary>
        public int Slno
        {
            // A plain int, and duplicate slot numbers across entries of the list are not prevented
            // here.
            get { return (int)this[Item.Slno]; }
            set { this[Item.Slno] = value; }
        }

        /// <summary>WL</summary>
        public double WaveLength
        {
            get { return (double)this[Item.WaveLength]; }
            set { this[Item.WaveLength] = value; }
        }

        /// <summary>INT</summary>
        public double Intensity
        {
            get { return (double)this[Item.Intensity]; }
            set { this[Item.Intensity] = value; }
        }

        #endregion

        #region アイテム定義

        /// <summary>
        /// Keys Slno = 0, WaveLength = 1 and Intensity = 2, each PropItem type matching the cast in
        /// its property.
        /// </summary>
        [PropsEnum()]
        public enum Item : int
        {
            /// <summary>スロット番号</summary>
            [PropItem(typeof(int))]
            Slno,

            /// <summary>WL</summary>
            [PropItem(typeof(double))]
            WaveLength,

            /// <summary>INT</summary>
            [PropItem(typeof(double))]
            Intensity
        }
        #endregion
    }
}
