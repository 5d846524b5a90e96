/*
 * Holds a QN quantitative result summary as two lists keyed by the Item enum: Elements, holding
 * QNSummaryElementProp entries, and Datas, holding QNSummaryDataProp entries. Both properties are
 * read-only and cast the object from the base indexer to the typed list.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data.QLProps
{
	/// <summary>
    /// QL QN定量結果サマリプロパティクラス
	/// </summary>
    [PropsClass]
    public class QNSummaryProp : PropsBase
	{

		#region//コンストラクタ
		/// <summary>
        /// コンストラクタ
		/// </summary>
        public QNSummaryProp()
            : base(typeof(Item), "1.00")
		{
		}
		#endregion

		#region//定義
        /// <summary>
        /// QL QN定量結果プロパティ項目
        /// </summary>
        [PropsEnum]
        public enum Item
        {
            /// <summary>
            /// 元素リスト
            /// </summary>
            [PropList(typeof(QNSummaryElementProp))]
            Elements,

            /// <summary>
            /// データリスト
            /// </summary>
            [PropList(typeof(QNSummaryDataProp))]
            Datas
        }
        #endregion

        #region//マッピングプロシージャ

        /// <summary>
        /// 元素リスト
        /// </summary>
        public PropsList<QNSummaryElementProp> Elements
        {
            get { return (PropsList<QNSummaryElementProp>)base[Item.Elements]; }
        }

        /// <summary>
        /// データリスト
        /// </summary>
        public PropsList<QNSummaryDataProp> Datas
        {
            // Like Elements, this has no setter, so the list is filled by changing the returned
            // instance, not by assigning a new one.
            get { return (PropsList<QNSummaryDataProp>)base[Item.Datas]; }
        }

		#endregion
	}    
}
