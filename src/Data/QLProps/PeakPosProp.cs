/*
 * Keeps the position and drawn shape of one spectrum peak. It stores float relative coordinates
 * for the normal and the zoomed view, an int location and size, an outline held as a nested
 * GraphicsPathProp, and the wavelength span and intensity range of the peak. Every property
 * forwards to the PropsBase indexer under a key from the nested Item enum and casts what it reads.
 * No relation between values, such as StartWL lying below EndWL, is checked here.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>ピーク位置プロパティ</summary>
    [PropsClass()]
    public class PeakPosProp : PropsBase
    {
        #region コンストラクタ
        public PeakPosProp()
            : base(typeof(Item), "1.00") { }
        #endregion

        #region プロパティ
        /// <summary>グラフ上のピークの相対X座標</summary>
        public float RPx
        {
            // These coordinates are floats, not doubles, so the entry must be a boxed float.
            // Unboxing a boxed double to float throws InvalidCastException.
            get { return (float)this[Item.RPx]; }
            set { this[Item.RPx] = value; }
        }

        /// <summary>グラフ上のピークの相対Y座標</summary>
        public float RPy
        {
            get { return (float)this[Item.RPy]; }
            set { this[Item.RPy] = value; }
        }

        /// <summary>グラフ上の拡大時のピークの相対X座標</summary>
        public float RPSx
        {
            // The zoomed-view pair is stored under its own keys, so setting RPSx or RPSy leaves
            // RPx and RPy unchanged, and the reverse also holds.
            get { return (float)this[Item.RPSx]; }
            set { this[Item.RPSx] = value; }
        }

        /// <summary>グラフ上の拡大時のピークの相対Y座標</summary>
        public float RPSy
        {
            get { return (float)this[Item.RPSy]; }
            set { this[Item.RPSy] = value; }
        }

        /// <summary>グラフ上のピークの相対X座標</summary>
        public int GraphLocX
        {
            // This is a whole-number location kept apart from the float RPx, and nothing here
            // converts between the two.
            get { return (int)this[Item.GraphLocX]; }
            set { this[Item.GraphLocX] = value; }
        }

        /// <summary>グラフ上のピークの相対Y座標</summary>
        public int GraphLocY
        {
            get { return (int)this[Item.GraphLocY]; }
            set { this[Item.GraphLocY] = value; }
        }

        /// <summary>グラフ上のピークの幅</summary>
        public int Width
        {
            get { return (int)this[Item.Width]; }
            set { this[Item.Width] = value; }
        }

        /// <summary>グラフ上のピークの高さ</summary>
        public int Height
        {
            get { return (int)this[Item.Height]; }
            set { this[Item.Height] = value; }
        }

        /// <summary>グラフ上のピークの形</summary>
        public GraphicsPathProp GraphicsPath
        {
            // The cast here is a reference conversion, so a null entry reads back as null instead
            // of throwing, unlike the value-typed properties.
            get { return (GraphicsPathProp)this[Item.GraphicsPath]; }
            set { this[Item.GraphicsPath] = value; }
        }

        /// <summary>スタート波長</summary>
        public double StartWL
        {
            // StartWL and EndWL are plain doubles that are neither ordered nor validated here, and
            // the same holds for MaxInt and MinInt below.
            get { return (double)this[Item.StartWL]; }
            set { this[Item.StartWL] = value; }
        }

        /// <summary>終了波長</summary>
        public double EndWL
        {
            get { return (double)this[Item.EndWL]; }
            set { this[Item.EndWL] = value; }
        }

        /// <summary>最大強度</summary>
        public double MaxInt
        {
            get { return (double)this[Item.MaxInt]; }
            set { this[Item.MaxInt] = value; }
        }

        /// <summary>最小強度</summary>
        public double MinInt
        {
            get { return (double)this[Item.MinInt]; }
            set { this[Item.MinInt] = value; }
        }
        #endregion

        #region アイテム定義
        /// <summary>
        /// Keys run from RPx = 0 to MinInt = 12 in declaration order. Each PropItem type matches
        /// the cast in its property, including GraphicsPathProp for the outline.
        /// </summary>
        [PropsEnum()]
        public enum Item : int
        {
            /// <summary>グラフ上のピークの相対X座標</summary>
            [PropItem(typeof(float))]
            RPx,

            /// <summary>グラフ上のピークの相対Y座標</summary>
            [PropItem(typeof(float))]
            RPy,

            /// <summary>グラフ上の拡大時のピークの相対X座標</summary>
            [PropItem(typeof(float))]
            RPSx,

            /// <summary>グラフ上の拡大時のピークの相対Y座標</summary>
            [PropItem(typeof(float))]
            RPSy,

            /// <summary>グラフ上のピークの相対X座標</summary>
            [PropItem(typeof(int))]
            GraphLocX,

            /// <summary>グラフ上のピークの相対Y座標</summary>
            [PropItem(typeof(int))]
            GraphLocY,

            /// <summary>グラフ上のピークの幅</summary>
            [PropItem(typeof(int))]
            Width,

            /// <summary>グラフ上のピークの高さ</summary>
            [PropItem(typeof(int))]
            Height,

            /// <summary>グラフ上のピークの形</summary>
            [PropItem(typeof(GraphicsPathProp))]
            GraphicsPath,

            /// <summary>スタート波長</summary>
            [PropItem(typeof(double))]
            StartWL,

            /// <summary>終了波長</summary>
            [PropItem(typeof(double))]
            EndWL,

            /// <summary>最大強度</summary>
            [PropItem(typeof(double))]
            MaxInt,

            /// <summary>最小強度</summary>
            [PropItem(typeof(double))]
            MinInt
        }
        #endregion
    }
}
