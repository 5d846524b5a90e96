/*
 * Records how a spectrum graph is framed: a wavelength window, an intensity range, an intensity
 * before correction, the pixel size of the drawing area, horizontal and vertical stretch factors,
 * a wavelength shift and a flag set after a peak is added. Each property is a typed cast over the
 * PropsBase indexer under a key from the nested Item enum. None is computed from another, so
 * callers keep the window and scale values consistent themselves.
 */
using Calvetix.XB.Epma.Base;

// 状態タイプ定義用 namespace
namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>定性分析描画プロパティ</summary>
    [PropsClass()]
    public class QLSpectrumDispProp : PropsBase
    {
        #region コンストラクタ
        public QLSpectrumDispProp()
            : base(typeof(Item), "1.00") { }
        #endregion

        #region プロパティ
        /// <summary>開始波長</summary>
        public double StrtWL
        {
            // StrtWL and EndWL are not ordered or checked here, so a window whose start equals or
            // passes its end is stored as given.
            get { return (double)this[Item.StrtWL]; }
            set { this[Item.StrtWL] = value; }
        }

        /// <summary>終了波長</summary>
        public double EndWL
        {
            get { return (double)this[Item.EndWL]; }
            set { this[Item.EndWL] = value; }
        }

        /// <summary>最大強度</summary>
        public double MaxIntensity
        {
            get { return (double)this[Item.MaxIntensity]; }
            set { this[Item.MaxIntensity] = value; }
        }

        /// <summary>最小強度</summary>
        public double MinIntensity
        {
            get { return (double)this[Item.MinIntensity]; }
            set { this[Item.MinIntensity] = value; }
        }

        /// <summary>補正前スペクトル強度</summary>
        public double ZoomIntensity
        {
            // Kept apart from MaxIntensity and MinIntensity, so writing it leaves the displayed
            // range unchanged.
            get { return (double)this[Item.ZoomIntensity]; }
            set { this[Item.ZoomIntensity] = value; }
        }

        /// <summary>スペクトル描画領域の横幅</summary>
        public int GraphWidth
        {
            // The size of the drawing area is held in whole units, and no minimum is enforced
            // here, so a width or height of 0 is stored as given.
            get { return (int)this[Item.GraphWidth]; }
            set { this[Item.GraphWidth] = value; }
        }

        /// <summary>スペクトル描画領域の高さ</summary>
        public int GraphHeight
        {
            get { return (int)this[Item.GraphHeight]; }
            set { this[Item.GraphHeight] = value; }
        }

        /// <summary>スペクトルの横方向の表示倍率</summary>
        public int StretchWidth
        {
            // The stretch factors are ints, so a fractional magnification such as 1.5 cannot be
            // stored, and 0 is accepted.
            get { return (int)this[Item.StretchWidth]; }
            set { this[Item.StretchWidth] = value; }
        }

        /// <summary>スペクトルの縦方向の表示倍率</summary>
        public int StretchHeight
        {
            get { return (int)this[Item.StretchHeight]; }
            set { this[Item.StretchHeight] = value; }
        }

        /// <summary>スペクトル補正のシフト調整</summary>
        public double ShiftWL
        {
            // Stored as a double next to StrtWL and EndWL but never added to them by this class,
            // so the window values stay as set.
            get { return (double)this[Item.ShiftWL]; }
            set { this[Item.ShiftWL] = value; }
        }

        /// <summary>ピーク追加後フラグ</summary>
        public bool PeakAdd
        {
            // Reads as false only if the stored entry is a boxed false. A null entry throws on
            // unboxing instead of defaulting.
            get { return (bool)this[Item.PeakAdd]; }
            set { this[Item.PeakAdd] = value; }
        }
        #endregion

        #region アイテム定義
        /// <summary>
        /// Eleven keys, StrtWL = 0 through PeakAdd = 10, each PropItem type matching the cast in
        /// the property of the same name.
        /// </summary>
        [PropsEnum()]
        public enum Item : int
        {
            /// <summary>開始波長</summary>
            [PropItem(typeof(double))]
            StrtWL,

            /// <summary>終了波長</summary>
            [PropItem(typeof(double))]
            EndWL,

            /// <summary>最大強度</summary>
            [PropItem(typeof(double))]
            MaxIntensity,

            /// <summary>最小強度</summary>
            [PropItem(typeof(double))]
            MinIntensity,

            /// <summary>補正前スペクトル強度</summary>
            [PropItem(typeof(double))]
            ZoomIntensity,

            /// <summary>スペクトル描画領域の横幅</summary>
            [PropItem(typeof(int))]
            GraphWidth,

            /// <summary>スペクトル描画領域の高さ</summary>
            [PropItem(typeof(int))]
            GraphHeight,

            /// <summary>スペクトルの横方向の表示倍率</summary>
            [PropItem(typeof(int))]
            StretchWidth,

            /// <summary>スペクトルの縦方向の表示倍率</summary>
            [PropItem(typeof(int))]
            StretchHeight,

            /// <summary>スペクトル補正のシフト調整</summary>
            [PropItem(typeof(double))]
            ShiftWL,

            /// <summary>ピーク追加後フラグ</summary>
            [PropItem(typeof(bool))]
            PeakAdd
        }
        #endregion
    }
}
