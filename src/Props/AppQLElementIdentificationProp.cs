using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Identification and quantitation display settings
    /// </summary>
    [PropsClass]
    public class AppQLElementIdentificationProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AppQLElementIdentificationProp()
            : base(typeof(Item), "1.00")
        {
        }
        #endregion

        #region Item
        /// <summary>
        /// Items
        /// </summary>
        [PropsEnum]
        public enum Item
        {
            [PropItem(typeof(double))]
            ClassJudgementOption,
            [PropItem(typeof(QNDisplayMolAt))]
            MolAt,
            [PropItem(typeof(int))]
            QNValueDigit,
            [PropItem(typeof(QNCalResultSortKey))]
            SortKey,
            [PropItem(typeof(bool))]
            SortOrderByDesc,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Precision of the identification
        /// </summary>
        public double ClassJudgementOption
        {
            get { return (double)base[Item.ClassJudgementOption]; }
            set { base[Item.ClassJudgementOption] = value; }
        }

        /// <summary>
        /// Additional ratio shown with the results
        /// </summary>
        public QNDisplayMolAt MolAt
        {
            get { return (QNDisplayMolAt)base[Item.MolAt]; }
            set { base[Item.MolAt] = value; }
        }

        /// <summary>
        /// Decimals of the quantitation values
        /// </summary>
        public int QNValueDigit
        {
            get { return (int)base[Item.QNValueDigit]; }
            set { base[Item.QNValueDigit] = value; }
        }

        /// <summary>
        /// Sort key of the results
        /// </summary>
        public QNCalResultSortKey SortKey
        {
            get { return (QNCalResultSortKey)base[Item.SortKey]; }
            set { base[Item.SortKey] = value; }
        }

        /// <summary>
        /// Sort in descending order
        /// </summary>
        public bool SortOrderByDesc
        {
            get { return (bool)base[Item.SortOrderByDesc]; }
            set { base[Item.SortOrderByDesc] = value; }
        }
        #endregion
    }
}
