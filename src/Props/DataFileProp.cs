/*
 * Describes one data file: a comment, the quantitation method and a list of per-element results of
 * type DataFileElementProp, all held in the PropsBase indexer under Item keys.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Settings of a data file
    /// </summary>
    [PropsClass]
    public class DataFileProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DataFileProp()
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
            [PropItem(typeof(string))]
            Comment,
            [PropItem(typeof(QuantitizeMethod))]
            QuantitizeMethod,
            /// <summary>
            /// Elements uses PropList rather than PropItem, marking a list of DataFileElementProp
            /// entries instead of a single value.
            /// </summary>
            [PropList(typeof(DataFileElementProp))]
            Elements,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Comment
        /// </summary>
        public string Comment
        {
            get { return (string)base[Item.Comment]; }
            set { base[Item.Comment] = value; }
        }

        /// <summary>
        /// Quantitation method
        /// </summary>
        public QuantitizeMethod QuantitizeMethod
        {
            get { return (QuantitizeMethod)base[Item.QuantitizeMethod]; }
            set { base[Item.QuantitizeMethod] = value; }
        }

        /// <summary>
        /// Quantitation results
        /// </summary>
        public PropsList<DataFileElementProp> Elements
        {
            // There is no setter, so callers add or remove entries on the list this getter
            // returns. The cast needs the stored object to be a PropsList<DataFileElementProp>.
            get { return (PropsList<DataFileElementProp>)base[Item.Elements]; }
        }
        #endregion
    }
}
