/*
 * Holds one element's result within one measurement of the summary, kept in the PropsBase indexer
 * under the nested Item enum. It records whether the element was detected, its weight, mole and
 * atomic values, and its element, label and line. QNSummaryDataProp keeps a list of these as its
 * Results. Exist and the ratio values are separate fields, so a record can be marked not detected
 * while still carrying numbers. The class neither clears nor checks them.
 */
using System.Windows.Forms;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// XQN QLサマリー 一つの測定に使われた情報を保持
    /// </summary>
    [Calvetix.XB.Epma.Base.PropsClass]
    public class QNSummaryResultProp : Calvetix.XB.Epma.Base.PropsBase
    {
        public QNSummaryResultProp() : base(typeof(Item), "1.00") { }

        /// <summary>
        /// Exist is a plain stored flag. Reading it does not look at WtRatio or any other field.
        /// </summary>
        public bool Exist
        {
            get { return (bool)this[Item.Exist]; }
            set { this[Item.Exist] = value; }
        }

        public double WtRatio
        {
            get { return (double)this[Item.WtRatio]; }
            set { this[Item.WtRatio] = value; }
        }

        /// <summary>
        /// MolRatio and AtomicRatio are both just stored doubles. The class keeps whatever value
        /// the caller computed and performs no division or mole calculation itself.
        /// </summary>
        public double MolRatio
        {
            get { return (double)this[Item.MolRatio]; }
            set { this[Item.MolRatio] = value; }
        }

        public double AtomicRatio
        {
            get { return (double)this[Item.AtomicRatio]; }
            set { this[Item.AtomicRatio] = value; }
        }

        public Calvetix.XB.Epma.Types.Element Element
        {
            get { return (Calvetix.XB.Epma.Types.Element)this[Item.Element]; }
            set { this[Item.Element] = value; }
        }

        public string ElementCompound
        {
            get { return (string)this[Item.ElementCompound]; }
            set { this[Item.ElementCompound] = value; }
        }

        public Calvetix.XB.Epma.Types.XRayType XRayType
        {
            get { return (Calvetix.XB.Epma.Types.XRayType)this[Item.XRayType]; }
            set { this[Item.XRayType] = value; }
        }

        [Calvetix.XB.Epma.Base.PropsEnum]
        public enum Item
        {
            /// <summary>
            /// bool型　元素が検出したか
            /// </summary>
            [Base.PropItem(typeof(bool))]
            Exist,
            /// <summary>
            /// double型　元素含有率[WT]
            /// </summary>
            [Base.PropItem(typeof(double))]
            WtRatio,
            /// <summary>
            /// double型　各元素のモル数 / 組成式中に原子数が1の元素のモル数
            /// </summary>
            [Base.PropItem(typeof(double))]
            MolRatio,
            /// <summary>
            ///   double型　組成式中に原子数が1の元素のモル数
            /// </summary>
            [Base.PropItem(typeof(double))]
            AtomicRatio,
            /// <summary>
            /// Element型　定性の元素情報
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.Element))]
            Element,
            /// <summary>
            /// string型　分光結晶名とX線の種類[Kα]
            /// </summary>
            [Base.PropItem(typeof(string))]
            ElementCompound,
            /// <summary>
            /// XRayType型　X線の種類
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.XRayType))]
            XRayType
        }
    }

}
