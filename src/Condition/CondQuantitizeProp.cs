using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// Quantitation condition
    /// </summary>
    [PropsClass]
    public class CondQuantitizeProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CondQuantitizeProp()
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
            [PropItem(typeof(QuantitizeMethod))]
            Method,
            [PropItem(typeof(int))]
            OxideCount,
            [PropItem(typeof(bool))]
            WaterInclusion,
            [PropList(typeof(CondQuantitizeCoatingProp))]
            CoatingElements,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Quantitation method
        /// </summary>
        public QuantitizeMethod Method
        {
            get { return (QuantitizeMethod)base[Item.Method]; }
            set { base[Item.Method] = value; }
        }

        /// <summary>
        /// Number of oxygen atoms of the oxide
        /// </summary>
        public int OxideCount
        {
            get { return (int)base[Item.OxideCount]; }
            set { base[Item.OxideCount] = value; }
        }

        /// <summary>
        /// True to take the water content into account
        /// </summary>
        public bool WaterInclusion
        {
            get { return (bool)base[Item.WaterInclusion]; }
            set { base[Item.WaterInclusion] = value; }
        }

        /// <summary>
        /// Elements of the sample coating
        /// </summary>
        public PropsList<CondQuantitizeCoatingProp> CoatingElements
        {
            get { return (PropsList<CondQuantitizeCoatingProp>)base[Item.CoatingElements]; }
        }
        #endregion
    }
}
