/*
 * Holds the summary statistics of one element across several measurements, kept in the PropsBase
 * indexer under the nested Item enum. These are the element identity and line, plus the average,
 * maximum, minimum, standard deviation and relative standard deviation. The statistics are stored
 * values only. Nothing here computes them from results or checks that Minimum, Average and Maximum
 * are in order.
 */
using System.Windows.Forms;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// XQN QLサマリー 個別の測定元素情報を保持
    /// </summary>
    [Calvetix.XB.Epma.Base.PropsClass]
    public class QNSummaryElementProp : Calvetix.XB.Epma.Base.PropsBase
    {
        /// <summary>
        /// Same base setup as the other records: Item as the key set, plus the string "1.00".
        /// </summary>
        public QNSummaryElementProp() : base(typeof(Item), "1.00") { }

        public Calvetix.XB.Epma.Types.Element Element
        {
            get { return (Calvetix.XB.Epma.Types.Element)this[Item.Element]; }
            set { this[Item.Element] = value; }
        }

        /// <summary>
        /// ElementCompound is a separate string. It is not rebuilt here from Element or XRayType.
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

        public double Average
        {
            get { return (double)this[Item.Average]; }
            set { this[Item.Average] = value; }
        }

        public double Maximum
        {
            get { return (double)this[Item.Maximum]; }
            set { this[Item.Maximum] = value; }
        }

        public double Minimum
        {
            get { return (double)this[Item.Minimum]; }
            set { this[Item.Minimum] = value; }
        }

        /// <summary>
        /// SD and RSD are independent fields, and RSD is not derived from SD and Average on read.
        /// The usual relation SD / Average (for example 0.2 / 4.0 = 0.05) has to be computed and
        /// stored by the caller. The class does not record whether the stored RSD is a fraction or
        /// a percent.
        /// </summary>
        public double SD
        {
            get { return (double)this[Item.SD]; }
            set { this[Item.SD] = value; }
        }

        public double RSD
        {
            get { return (double)this[Item.RSD]; }
            set { this[Item.RSD] = value; }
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
            /// double型　平均値
            /// </summary>
            [Base.PropItem(typeof(double))]
            Average,
            /// <summary>
            /// double型　最大値
            /// </summary>
            [Base.PropItem(typeof(double))]
            Maximum,
            /// <summary>
            /// double型　最小値
            /// </summary>
            [Base.PropItem(typeof(double))]
            Minimum,
            /// <summary>
            /// double型　標準偏差
            /// </summary>
            [Base.PropItem(typeof(double))]
            SD,
            /// <summary>
            /// double型　相対標準偏差
            /// </summary>
            [Base.PropItem(typeof(double))]
            RSD
        }

    }

}
