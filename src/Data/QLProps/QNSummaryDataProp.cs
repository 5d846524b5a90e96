/*
 * Holds one entry of the summary list in the PropsBase indexer, keyed by the nested Item enum. The
 * entry holds the per-element results of one analysis, its comment, the file path, its conditions
 * and a dirty flag. Results is declared as a list of QNSummaryResultProp through the PropList
 * attribute and has only a getter. Callers therefore fill or edit the list the base returns rather
 * than replacing it.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// QLサマリー 
    /// 定性マルチプラチャンネルで分析した複数の結果をまとめる結果リストアイテム
    /// </summary>
    [Calvetix.XB.Epma.Base.PropsClass]
    public class QNSummaryDataProp : Calvetix.XB.Epma.Base.PropsBase
    {
        public QNSummaryDataProp() : base(typeof(Item), "1.00") { }

        public PropsList<QNSummaryResultProp> Results
        {
            // There is no setter. The list instance comes from the base under Item.Results, and
            // any code adding results has to go through the returned list.
            get { return (PropsList<QNSummaryResultProp>)this[Item.Results]; }
        }

        public string Comment
        {
            get { return (string)this[Item.Comment]; }
            set { this[Item.Comment] = value; }
        }

        public string FilePath
        {
            get { return (string)this[Item.FilePath]; }
            set { this[Item.FilePath] = value; }
        }

        public QNSummaryConditionProp Condition
        {
            get { return (QNSummaryConditionProp)this[Item.Condition]; }
            set { this[Item.Condition] = value; }
        }

        /// <summary>
        /// Dirty is only stored here. Nothing in this class sets it when Results or other fields
        /// change, so callers must set it themselves.
        /// </summary>
        public bool Dirty
        {
            get { return (bool)this[Item.Dirty]; }
            set { this[Item.Dirty] = value; }
        }

        [Calvetix.XB.Epma.Base.PropsEnum]
        public enum Item
        {
            /// <summary>
            ///  List<QNSummaryResultProp>型　定性分析結果元素結果リスト
            /// </summary>
            [Base.PropList(typeof(QNSummaryResultProp))]
            Results,
            /// <summary>
            /// string型　定性分析結果
            /// </summary>
            [Base.PropItem(typeof(string))]
            Comment,
            /// <summary>
            /// string型　定性分析結果のファイルのパス
            /// </summary>
            [Base.PropItem(typeof(string))]
            FilePath,
            /// <summary>
            /// Prop型　定性分析条件
            /// </summary>
            [Base.PropItem(typeof(QNSummaryConditionProp))]
            Condition,
            /// <summary>
            /// bool型　定性分析結果の元素リストをファイルに出す必要があるか
            /// </summary>
            [Base.PropItem(typeof(bool))]
            Dirty
        }
    }
}
