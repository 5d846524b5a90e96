/*
 * Groups the conditions of one measurement for the summary in the PropsBase indexer, keyed by the
 * nested Item enum. It holds a nested CondBeamProp with the beam settings, plus the method name
 * string.
 */
using Calvetix.XB.Epma.Condition;
using System.Windows.Forms;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// XQN QLサマリー 一つの測定に使われた条件を保持
    /// </summary>
    [Calvetix.XB.Epma.Base.PropsClass]
    public class QNSummaryConditionProp : Calvetix.XB.Epma.Base.PropsBase
    {
        public QNSummaryConditionProp() : base(typeof(Item), "1.00") { }

        public CondBeamProp Beam
        {
            // This is a reference cast. A stored null passes through as null, while a stored
            // object of another type makes the cast throw.
            get { return (CondBeamProp)this[Item.Beam]; }
            set { this[Item.Beam] = value; }
        }

        public string MethodName
        {
            get { return (string)this[Item.MethodName]; }
            set { this[Item.MethodName] = value; }
        }

        [Calvetix.XB.Epma.Base.PropsEnum]
        public enum Item
        {
            /// <summary>
            /// CondBeamProp型　ビーム情報
            /// </summary>
            [Base.PropItem(typeof(CondBeamProp))]
            Beam,
            /// <summary>
            /// string型　定性分析条件名
            /// </summary>
            [Base.PropItem(typeof(string))]
            MethodName
        }

    }

}
