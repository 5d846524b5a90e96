/*
 * Holds the settings for K, L and M line markers as typed properties over the keyed store
 * inherited from PropsBase. Each property reads or writes the base indexer under one key of the
 * nested Item enum and casts what it reads back. Beside one master flag there are six colour
 * entries and six visibility flags, one each for Ka, La, Ma, Kb, Lb and Mb. The class adds no
 * logic of its own, so no combination of values is checked or derived here.
 */
using Calvetix.XB.Epma.Base;

// 状態タイプ定義用 namespace
namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>定性分析処理メッセージ</summary>
    [PropsClass()]
    public class KLMMarkerProp : PropsBase
    {
        #region コンストラクタ
        /// <summary>
        /// Hands the nested Item enum type and a version string to PropsBase, so a new setting is
        /// added as an Item member and a property, not by changing this constructor.
        /// </summary>
        public KLMMarkerProp()
            : base(typeof(Item), "1.00") { }
        #endregion

        #region プロパティ
        /// <summary>KLMMarker</summary>
        public bool KLMMarker
        {
            // The getter unboxes the stored object, so the entry under KLMMarker must hold a boxed
            // bool. An entry of another type throws InvalidCastException, and a null entry throws
            // NullReferenceException.
            get { return (bool)this[Item.KLMMarker]; }
            set { this[Item.KLMMarker] = value; }
        }

        /// <summary>KaMarkerColor</summary>
        public System.Drawing.Color KaColor
        {
            // Color is a struct, so this cast is also an unboxing and the getter returns a copy.
            // Changing that copy leaves the stored entry as it was until the new value is assigned
            // back through the setter.
            get { return (System.Drawing.Color)this[Item.KaColor]; }
            set { this[Item.KaColor] = value; }
        }

        /// <summary>LaMarkerColor</summary>
        public System.Drawing.Color LaColor
        {
            get { return (System.Drawing.Color)this[Item.LaColor]; }
            set { this[Item.LaColor] = value; }
        }

        /// <summary>MaMarkerColor</summary>
        public System.Drawing.Color MaColor
        {
            get { return (System.Drawing.Color)this[Item.MaColor]; }
            set { this[Item.MaColor] = value; }
        }

        /// <summary>KbMarkerColor</summary>
        public System.Drawing.Color KbColor
        {
            // The b-line colours mirror the a-line ones, and Ka, La, Ma, Kb, Lb, Mb appear in the
            // same order among the colours, the visibility flags and the enum.
            get { return (System.Drawing.Color)this[Item.KbColor]; }
            set { this[Item.KbColor] = value; }
        }

        /// <summary>LbMarkerColor</summary>
        public System.Drawing.Color LbColor
        {
            get { return (System.Drawing.Color)this[Item.LbColor]; }
            set { this[Item.LbColor] = value; }
        }

        /// <summary>MbMarkerColor</summary>
        public System.Drawing.Color MbColor
        {
            get { return (System.Drawing.Color)this[Item.MbColor]; }
            set { this[Item.MbColor] = value; }
        }

        /// <summary>KaVisible</summary>
        public bool KaVisible
        {
            // Each visibility flag is stored on its own and is not combined with KLMMarker here,
            // so turning the master flag off leaves these values unchanged.
            get { return (bool)this[Item.KaVisible]; }
            set { this[Item.KaVisible] = value; }
        }

        /// <summary>LaVisible</summary>
        public bool LaVisible
        {
            get { return (bool)this[Item.LaVisible]; }
            set { this[Item.LaVisible] = value; }
        }

        /// <summary>MaVisible</summary>
        public bool MaVisible
        {
            get { return (bool)this[Item.MaVisible]; }
            set { this[Item.MaVisible] = value; }
        }

        /// <summary>KbVisible</summary>
        public bool KbVisible
        {
            get { return (bool)this[Item.KbVisible]; }
            set { this[Item.KbVisible] = value; }
        }

        /// <summary>LbVisible</summary>
        public bool LbVisible
        {
            get { return (bool)this[Item.LbVisible]; }
            set { this[Item.LbVisible] = value; }
        }

        /// <summary>MbVisible</summary>
        public bool MbVisible
        {
            get { return (bool)this[Item.MbVisible]; }
            set { this[Item.MbVisible] = value; }
        }
        #endregion

        #region アイテム定義
        /// <summary>
        /// Key enum with int values counted from 0 in declaration order, so KLMMarker is 0, KaColor
        /// is 1 and MbVisible is 12. The type in each PropItem attribute equals the cast in the
        /// property of the same name, and the two should be changed together.
        /// </summary>
        [PropsEnum()]
        public enum Item : int
        {
            /// <summary>KLMMarker</summary>
            [PropItem(typeof(bool))]
            KLMMarker,

            /// <summary>KaMarkerColor</summary>
            [PropItem(typeof(System.Drawing.Color))]
            KaColor,

            /// <summary>LaMarkerColor</summary>
            [PropItem(typeof(System.Drawing.Color))]
            LaColor,

            /// <summary>MaMarkerColor</summary>
            [PropItem(typeof(System.Drawing.Color))]
            MaColor,

            /// <summary>KbMarkerColor</summary>
            [PropItem(typeof(System.Drawing.Color))]
            KbColor,

            /// <summary>LbMarkerColor</summary>
            [PropItem(typeof(System.Drawing.Color))]
            LbColor,

            /// <summary>MbMarkerColor</summary>
            [PropItem(typeof(System.Drawing.Color))]
            MbColor,

            /// <summary>KaVisible</summary>
            [PropItem(typeof(bool))]
            KaVisible,

            /// <summary>LaVisible</summary>
            [PropItem(typeof(bool))]
            LaVisible,

            /// <summary>MaVisible</summary>
            [PropItem(typeof(bool))]
            MaVisible,

            /// <summary>KbVisible</summary>
            [PropItem(typeof(bool))]
            KbVisible,

            /// <summary>LbVisible</summary>
            [PropItem(typeof(bool))]
            LbVisible,

            /// <summary>MbVisible</summary>
            [PropItem(typeof(bool))]
            MbVisible
        }
        #endregion
    }
}
