/*
 * Groups the inputs and outputs of a quantitative analysis. It holds beam and quantitation
 * settings, a measuring mode and integration count, result display settings, three flags, and five
 * typed lists of crystals, peaks, measurement data, results and regression results. All values
 * live in the PropsBase indexer under keys from the nested Item enum, and the list properties have
 * getters only, so their contents are edited in place. GetSortedResult reads Results together with
 * Calculation: it copies the results, sorts the copy by Calculation.SortKey and reverses it when
 * SortOrderByDesc is true.
 */
using System;
using System.Collections.Generic;
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;
using Calvetix.XB.Epma.Condition;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>定量分析処理プロパティ</summary>
    [PropsClass()]
    public class QNProcessProp : PropsBase
    {
        #region コンストラクタ
        public QNProcessProp()
            : base(typeof(Item), "1.00") { }
        #endregion

        #region プロパティ
        /// <summary>定量分析ビームプロパティ</summary>
        public CondBeamProp Beam
        {
            get { return (CondBeamProp)this[Item.Beam]; }
            set { this[Item.Beam] = value; }
        }

        /// <summary>測定モード</summary>
        public string MeasureMode
        {
            get { return (string)this[Item.MeasureMode]; }
            set { this[Item.MeasureMode] = value; }
        }

        /// <summary>積算回数</summary>
        public int Integration
        {
            // A plain int with no lower bound here, so 0 or a negative count is stored as given.
            get { return (int)this[Item.Integration]; }
            set { this[Item.Integration] = value; }
        }

        /// <summary>定量分析に使用する条件リスト（定量条件））</summary>
        public PropsList<CondQLCrystalProp> Crystals
        {
            // There is no setter, so callers add to or clear the returned PropsList instead of
            // assigning a new one. The same holds for the other lists below.
            get { return (PropsList<CondQLCrystalProp>)this[Item.Crystals]; }
        }

        /// <summary>定量分析に使用するピークリスト</summary>
        public PropsList<PeakListProp> PeakLists
        {
            get { return (PropsList<PeakListProp>)this[Item.PeakLists]; }
        }

        /// <summary>定量測定用リスト</summary>
        public PropsList<QNMeasureProp> MeasureDatas
        {
            get { return (PropsList<QNMeasureProp>)this[Item.MeasureDatas]; }
        }

        /// <summary>定量分析結果リスト（定量分析結果リスト）</summary>
        public PropsList<QNResultProp> Results
        {
            // GetSortedResult reads this list but never reorders it, so the stored order stays the
            // order in which results were added.
            get { return (PropsList<QNResultProp>)this[Item.Results]; }
        }

        /// <summary>定量分析結果リスト（回帰直線情報）</summary>
        public PropsList<QNResult2Prop> Results2
        {
            get { return (PropsList<QNResult2Prop>)this[Item.Results2]; }
        }

        /// <summary>定量分析定量ファイルプロパティ</summary>
        public CondQuantitizeProp Quantitize
        {
            get { return (CondQuantitizeProp)this[Item.Quantitize]; }
            set { this[Item.Quantitize] = value; }
        }

        /// <summary>定量結果表示設定プロパティ</summary>
        public QNCalResultProp Calculation
        {
            // GetSortedResult dereferences this entry for SortKey and SortOrderByDesc. A null
            // entry makes that method throw NullReferenceException.
            get { return (QNCalResultProp)this[Item.Calculation]; }
            set { this[Item.Calculation] = value; }
        }

        /// <summary>フラグ１</summary>
        public bool Class1
        {
            get { return (bool)this[Item.Class1]; }
            set { this[Item.Class1] = value; }
        }

        /// <summary>フラグ２</summary>
        public bool Class2
        {
            get { return (bool)this[Item.Class2]; }
            set { this[Item.Class2] = value; }
        }

         /// <summary>フラグ３</summary>
        public bool Class3
        {
            get { return (bool)this[Item.Class3]; }
            set { this[Item.Class3] = value; }
        }
        #endregion
        
        #region メソッド

        /// <summary>
        ///　定量結果のソート済みリストを返します。
        /// </summary>
        public List<QNResultProp> GetSortedResult()
        {
            // Copying into a new list lets Sort and Reverse run without touching the order of the
            // stored Results list. An empty Results gives an empty list back.
            List<QNResultProp> result = new List<QNResultProp>();
            foreach (QNResultProp item in this.Results)
            {
                result.Add(item);
            }
            // ソートのキーに合わせて並べ替え
            switch (this.Calculation.SortKey)
            {

                // Each key is matched to its own QNSortBy ordering, and the sort always runs
                // ascending. Descending order is produced afterwards by the reverse step.
                case QNCalResultSortKey.ByElement:
                    result.Sort(QNSortBy.Element);
                    break;
                // Both weight keys share the QNSortBy.Wt ordering, so in this method they give the
                // same order.
                case QNCalResultSortKey.ByWtMatrix:
                case QNCalResultSortKey.ByWtNotMatrix:
                    result.Sort(QNSortBy.Wt);
                    break;
                case QNCalResultSortKey.ByKRatio:
                    result.Sort(QNSortBy.KRatio);
                    break;
                case QNCalResultSortKey.ByMol:
                    result.Sort(QNSortBy.Mol);
                    break;
                case QNCalResultSortKey.ByAt:
                    result.Sort(QNSortBy.At);
                    break;
            }
            // The switch has no default, so a SortKey matching no case leaves the copy in stored
            // order. SortOrderByDesc still applies in that case: results A, B, C come back as C,
            // B, A.
            if (this.Calculation.SortOrderByDesc == true)
            {
                // Descending order comes from reversing the ascending sort, so entries that
                // compare equal are also reversed. List.Sort is not stable, so their relative
                // order is not fixed in either direction.
                result.Reverse();
            }
            return result;
        }

        #endregion

        #region アイテム定義

        /// <summary>
        /// Thirteen keys, Beam = 0 through Class3 = 12. List keys carry PropList with the element
        /// type, while single values carry PropItem, and each element type must match the
        /// PropsList&lt;T&gt; its property casts to.
        /// </summary>
        [PropsEnum()]
        public enum Item : int
        {
            /// <summary>定量分析ビームプロパティ</summary>
            [PropItem(typeof(CondBeamProp))]
            Beam,

            /// <summary>測定モード</summary>
            [PropItem(typeof(string))]
            MeasureMode,

            /// <summary>積算回数</summary>
            [PropItem(typeof(int))]
            Integration,

            /// <summary>定量分析に使用する条件リスト（定量条件））</summary>
            [PropList(typeof(CondQLCrystalProp))]
            Crystals,
            /// <summary>定量分析に使用するピークリスト</summary>
            [PropList(typeof(PeakListProp))]
            PeakLists,
            /// <summary>定量測定用リスト</summary>
            [PropList(typeof(QNMeasureProp))]
            MeasureDatas,

            /// <summary>定量分析結果リスト</summary>
            [PropList(typeof(QNResultProp))]
            Results,
            /// <summary>定量分析結果リスト（回帰直線情報）</summary>
            [PropList(typeof(QNResult2Prop))]
            Results2,
            /// <summary>定量分析定量ファイルプロパティ</summary>
            [PropItem(typeof(CondQuantitizeProp))]
            Quantitize,

            /// <summary>定量結果表示設定プロパティ</summary>
            [PropItem(typeof(QNCalResultProp))]
            Calculation,

            /// <summary>フラグ１</summary>
            [PropItem(typeof(bool))]
            Class1,
            /// <summary>フラグ２</summary>
            [PropItem(typeof(bool))]
            Class2,
            /// <summary>フラグ３</summary>
            [PropItem(typeof(bool))]
            Class3,
        }
        #endregion
    }
}
