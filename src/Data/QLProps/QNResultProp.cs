/*
 * Holds one element's row of a quantitative ZAF result in the PropsBase indexer, keyed by the
 * nested Item enum. The row holds the element and its label string, the weight, mole, atomic and
 * cation contents, the k-ratio, the three correction factors, a normalised weight and the overall
 * ZAF value. Properties cast on read and store on write, with no checks or derived values. The
 * five getters at the end implement QNSortInterface exactly as QNResult2Prop does, which stores
 * intensities in place of these correction factors.
 */
using System.Windows.Forms;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// XQN測定結果
    /// </summary>
    [Calvetix.XB.Epma.Base.PropsClass]
    public class QNResultProp : Calvetix.XB.Epma.Base.PropsBase, Calvetix.XB.Epma.Types.QNSortInterface
    {
        /// <summary>
        /// Same base call as the other record classes: the Item enum as the key set, plus the
        /// string "1.00".
        /// </summary>
        public QNResultProp() : base(typeof(Item), "1.00") { }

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

        public double WtRatio
        {
            get { return (double)this[Item.WtRatio]; }
            set { this[Item.WtRatio] = value; }
        }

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

        public double CationRatio
        {
            get { return (double)this[Item.CationRatio]; }
            set { this[Item.CationRatio] = value; }
        }

        public double KRatio
        {
            get { return (double)this[Item.KRatio]; }
            set { this[Item.KRatio] = value; }
        }

        /// <summary>
        /// GZ, GA and GF are stored independently of ZafValue. Nothing here multiplies them
        /// together or checks ZafValue against them, so a caller that changes one factor must
        /// update ZafValue itself.
        /// </summary>
        public double GZ
        {
            get { return (double)this[Item.GZ]; }
            set { this[Item.GZ] = value; }
        }

        public double GA
        {
            get { return (double)this[Item.GA]; }
            set { this[Item.GA] = value; }
        }

        public double GF
        {
            get { return (double)this[Item.GF]; }
            set { this[Item.GF] = value; }
        }

        /// <summary>
        /// WeightRatioNorm is a second weight value beside WtRatio. Both are set by the caller, and
        /// neither is derived from the other here.
        /// </summary>
        public double WeightRatioNorm
        {
            get { return (double)this[Item.WeightRatioNorm]; }
            set { this[Item.WeightRatioNorm] = value; }
        }

        public double ZafValue
        {
            get { return (double)this[Item.ZafValue]; }
            set { this[Item.ZafValue] = value; }
        }

        [Calvetix.XB.Epma.Base.PropsEnum]
        public enum Item
        {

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
            /// double型　元素含有率[WT]
            /// </summary>
            [Base.PropItem(typeof(double))]
            WtRatio,

            /// <summary>
            /// double型　元素含有率[MOL]
            /// </summary>
            [Base.PropItem(typeof(double))]
            MolRatio,

            /// <summary>
            /// double型　元素含有率[AT]
            /// </summary>
            [Base.PropItem(typeof(double))]
            AtomicRatio,

            /// <summary>
            /// double型　元素含有率[CATION]
            /// </summary>
            [Base.PropItem(typeof(double))]
            CationRatio,

            /// <summary>
            /// double型　観測強度比
            /// </summary>
            [Base.PropItem(typeof(double))]
            KRatio,
            
            /// <summary>
            /// double型　元素位置Z補正(ZAF補正)
            /// </summary>
            [Base.PropItem(typeof(double))]
            GZ,

            /// <summary>
            /// double型　元素位置A補正
            /// </summary>
            [Base.PropItem(typeof(double))]
            GA,

            /// <summary>
            /// double型　元素位置F補正
            /// </summary>
            [Base.PropItem(typeof(double))]
            GF,

            /// <summary>
            /// double型　標準化 [WT]
            /// </summary>
            [Base.PropItem(typeof(double))]
            WeightRatioNorm,

            /// <summary>
            /// double型　ZAF
            /// </summary>
            [Base.PropItem(typeof(double))]
            ZafValue,
        }

        /// <summary>
        /// These are the same QNSortInterface getters as in QNResult2Prop, each returning its
        /// property unchanged. Code using the interface sees the same quantities from both types.
        /// </summary>
        public Calvetix.XB.Epma.Types.Element GetElement()
        {
            return this.Element;
        }

        public double GetWt()
        {
            return this.WtRatio;
        }

        public double GetKRatio()
        {
            return this.KRatio;
        }

        public double GetMol()
        {
            return this.MolRatio;
        }

        /// <summary>
        /// GetAt reads AtomicRatio. CationRatio, GZ, GA, GF, WeightRatioNorm and ZafValue have no
        /// getter of this kind.
        /// </summary>
        public double GetAt()
        {
            return this.AtomicRatio;
        }
    }

}
