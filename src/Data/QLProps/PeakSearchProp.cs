/*
 * Holds three peak-search settings: a double sensitivity, a bool range switch and an int
 * background range. Each is a cast over the PropsBase indexer, keyed by the nested Item enum, and
 * no value is range-checked here.
 */
using Calvetix.XB.Epma.Base;

// 状態タイプ定義用 namespace
namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>ピークサーチ</summary>
    [PropsClass()]
    public class PeakSearchProp : PropsBase
    {
        #region コンストラクタ
        public PeakSearchProp()
            : base(typeof(Item), "1.00") { }
        #endregion

        #region プロパティ
        /// <summary>
        /// 感度				
        /// </summary>
        public double Sensitivity
        {
            get { return (double)this[Item.Sensitivity]; }
            set { this[Item.Sensitivity] = value; }
        }

        /// <summary>
        /// ピークサーチ範囲
        /// </summary>
        public bool PeakSearchRange
        {
            // Although named as a range, this entry is a bool flag. It is stored apart from the
            // int BGSearchRange, and the two are not linked here.
            get { return (bool)this[Item.PeakSearchRange]; }
            set { this[Item.PeakSearchRange] = value; }
        }

        /// <summary>
        /// バックグラウンド範囲				
        /// </summary>
        public int BGSearchRange
        {
            get { return (int)this[Item.BGSearchRange]; }
            set { this[Item.BGSearchRange] = value; }
        }
        #endregion

        #region アイテム定義
        /// <summary>
        /// Keys Sensitivity = 0, PeakSearchRange = 1 and BGSearchRange = 2, with PropItem types
        /// matching the property casts.
        /// </summary>
        [PropsEnum()]
        public enum Item : int
        {
            /// <summary>感度</summary>
            [PropItem(typeof(double))]
            Sensitivity,

            /// <summary>ピークサーチ範囲</summary>
            [PropItem(typeof(bool))]
            PeakSearchRange,

            /// <summary>バックグラウンド範囲</summary>
            [PropItem(typeof(int))]
            BGSearchRange
        }
        #endregion
    }
}
