/*
 * Describes one coating element of a sample as a property set whose single item, keyed by
 * Item.Element, holds an Element value; CondQuantitizeProp keeps a list of these as its
 * CoatingElements.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// One element of the sample coating
    /// </summary>
    [PropsClass]
    public class CondQuantitizeCoatingProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CondQuantitizeCoatingProp()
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
        }
        #endregion

        #region Properties
        /// <summary>
        /// Element
        /// </summary>
        public Element Element
        {
            // The cast needs the stored value to be an Element, and a value of another type makes
            // it throw.
            get { return (Element)base[Item.Element]; }
            set { base[Item.Element] = value; }
        }
        #endregion
    }
}
