/*
 * Holds one element's row of a quantitative result in the PropsBase indexer, keyed by the nested
 * Item enum. The row combines identity fields and measured intensities with the k-ratio and the
 * weight, mole, atomic and cation contents. Properties cast on read and store on write, without
 * checks. Through five getters at the end, the class implements QNSortInterface by returning the
 * element and four of the ratios. Code working on that interface can therefore read this class and
 * QNResultProp alike, but CationRatio is not among the values it exposes.
 */
using System.Windows.Forms;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// XQN測定結果
    /// </summary>
    [Calvetix.XB.Epma.Base.PropsClass]
    public class QNResult2Prop : Calvetix.XB.Epma.Base.PropsBase, Calvetix.XB.Epma.Types.QNSortInterface
    {
        /// <summary>
        /// Registers Item as the key set, with the string "1.00". The keys are the Item members,
        /// whose integer values follow declaration order.
        /// </summary>
        public QNResult2Prop() : base(typeof(Item), "1.00") { }

        public Calvetix.XB.Epma.Types.Element Element
        {
            get { return (Calvetix.XB.Epma.Types.Element)this[Item.Element]; }
            set { this[Item.Element] = value; }
        }

        /// <summary>
        /// ElementCompound is a free string kept alongside Element, XRayType and CrystalName. It is
        /// not built from them here, so it must be set separately.
        /// </summary>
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

        public string CrystalName
        {
            get { return (string)this[Item.CrystalName]; }
            set { this[Item.CrystalName] = value; }
        }

        public Calvetix.XB.Epma.Types.Wavelength PeakWL
        {
            get { return (Calvetix.XB.Epma.Types.Wavelength)this[Item.PeakWL]; }
            set { this[Item.PeakWL] = value; }
        }

        public double StdIntensity
        {
            get { return (double)this[Item.StdIntensity]; }
            set { this[Item.StdIntensity] = value; }
        }

        public double NetIntensity
        {
            get { return (double)this[Item.NetIntensity]; }
            set { this[Item.NetIntensity] = value; }
        }

        /// <summary>
        /// KRatio and the four content ratios are stored values. The class neither computes them
        /// from NetIntensity or StdIntensity nor normalises them to any total.
        /// </summary>
        public double KRatio
        {
            get { return (double)this[Item.KRatio]; }
            set { this[Item.KRatio] = value; }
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
            /// XRayType型　X線の種類
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.XRayType))]
            XRayType,

            /// <summary>
            /// string型　使用分光結晶名
            /// </summary>
            [Base.PropItem(typeof(string))]
            CrystalName,

            /// <summary>
            /// Wavelength型　測定ﾋﾟｰｸ位置波長
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.Wavelength))]
            PeakWL,

            /// <summary>
            /// double型　スタンダードWt％実測値
            /// </summary>
            [Base.PropItem(typeof(double))]
            StdIntensity,

            /// <summary>
            /// double型　ネットカウント実測値
            /// </summary>
            [Base.PropItem(typeof(double))]
            NetIntensity,

            /// <summary>
            /// double型　観測強度比
            /// </summary>
            [Base.PropItem(typeof(double))]
            KRatio,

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
        }

        /// <summary>
        /// Returns the stored Element through the typed property, as every getter below does. A
        /// wrongly typed stored value therefore throws here just as it does in the property cast.
        /// </summary>
        public Calvetix.XB.Epma.Types.Element GetElement()
        {
            return this.Element;
        }

        /// <summary>
        /// GetWt, GetKRatio, GetMol and GetAt each return their matching ratio property unchanged,
        /// with no rounding or unit conversion.
        /// </summary>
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
        /// GetAt reads AtomicRatio. This class offers no getter of this kind for CationRatio.
        /// </summary>
        public double GetAt()
        {
            return this.AtomicRatio;
        }
    }

}
