/*
 * Holds the settings for a quantitative result view as six typed values kept in the PropsBase
 * indexer, each keyed by a member of the nested Item enum. Each property reads by indexing with
 * its key and casting the stored object to the property type. It writes by storing the value under
 * the same key. The type named in each Item member's PropItem attribute matches the cast in its
 * property, so change the two together.
 */
using System.Windows.Forms;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// XQN定量計算にて使用するパラメータ
    /// </summary>
    [Calvetix.XB.Epma.Base.PropsClass]
    public class QNCalResultProp : Calvetix.XB.Epma.Base.PropsBase
    {
        /// <summary>
        /// Hands the base the Item enum as the key set, together with the string "1.00". Every
        /// accessor below indexes with a member of that enum.
        /// </summary>
        public QNCalResultProp() : base(typeof(Item), "1.00") { }

        public Calvetix.XB.Epma.Types.QNIntensityType Intensity
        {
            // Casts the stored object back to the enum type. If the object stored under this key
            // is of another type, the cast throws InvalidCastException.
            get { return (Calvetix.XB.Epma.Types.QNIntensityType)this[Item.Intensity]; }
            set { this[Item.Intensity] = value; }
        }

        public bool Standardization
        {
            get { return (bool)this[Item.Standardization]; }
            set { this[Item.Standardization] = value; }
        }

        public bool AdditionalInfo
        {
            get { return (bool)this[Item.AdditionalInfo]; }
            set { this[Item.AdditionalInfo] = value; }
        }

        public bool Mole
        {
            get { return (bool)this[Item.Mole]; }
            set { this[Item.Mole] = value; }
        }

        public Calvetix.XB.Epma.Types.QNCalResultSortKey SortKey
        {
            get { return (Calvetix.XB.Epma.Types.QNCalResultSortKey)this[Item.SortKey]; }
            set { this[Item.SortKey] = value; }
        }

        public bool SortOrderByDesc
        {
            get { return (bool)this[Item.SortOrderByDesc]; }
            set { this[Item.SortOrderByDesc] = value; }
        }

        [Calvetix.XB.Epma.Base.PropsEnum]
        public enum Item
        {
            /// <summary>
            /// QNResultPropの観測強度比は元素標準化前の値か元素標準化後の値かを区別する
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.QNIntensityType))]
            Intensity,

            /// <summary>
            /// 標準化有無
            /// </summary>
            [Base.PropItem(typeof(bool))]
            Standardization,

            /// <summary>
            /// 備考項目有無
            /// </summary>
            [Base.PropItem(typeof(bool))]
            AdditionalInfo,

            /// <summary>
            /// Moleの表示可否
            /// </summary>
            [Base.PropItem(typeof(bool))]
            Mole,

            /// <summary>
            /// QNResultPropのソート方法
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.QNCalResultSortKey))]
            SortKey,

            /// <summary>
            /// ソートオーダの降順の有無
            /// </summary>
            [Base.PropItem(typeof(bool))]
            SortOrderByDesc,
        }

    }

}
