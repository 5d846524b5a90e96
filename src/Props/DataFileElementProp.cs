/*
 * Records one element's quantitation result as three values in the PropsBase indexer: the Element,
 * a double quantity and an int class. DataFileProp keeps a list of these under its Elements item.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Quantitation result of one element of a data file
    /// </summary>
    [PropsClass]
    public class DataFileElementProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DataFileElementProp()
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
            [PropItem(typeof(Element))]
            Element,
            [PropItem(typeof(double))]
            Quantity,
            [PropItem(typeof(int))]
            Class,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Element
        /// </summary>
        public Element Element
        {
            get { return (Element)base[Item.Element]; }
            set { base[Item.Element] = value; }
        }

        /// <summary>
        /// Quantity
        /// </summary>
        public double Quantity
        {
            // Quantity and Class are unboxed from object, so a null or differently typed stored
            // value makes these getters throw.
            get { return (double)base[Item.Quantity]; }
            set { base[Item.Quantity] = value; }
        }

        /// <summary>
        /// Identification class
        /// </summary>
        public int Class
        {
            get { return (int)base[Item.Class]; }
            set { base[Item.Class] = value; }
        }
        #endregion
    }
}
