/*
 * Holds the settings of a QL measurement as a property set. The nested Item enum names each stored
 * item, and its attributes give the type or list element type the item holds. The typed properties
 * read and write those items through the base indexer, keyed by Item values. Only Crystals and
 * Quantitize get typed accessors here.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// QL measurement condition
    /// </summary>
    [PropsClass]
    public class CondQLProp : CondMeasureProp
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CondQLProp()
            : base(typeof(Item), "1.00")
        {
        }
        #endregion

        #region Item
        /// <summary>
        /// Items
        /// </summary>
        [PropsEnum]
        public new enum Item
        {
            [PropItem(typeof(CondBeamProp))]
            Beam,
            [PropItem(typeof(bool))]
            BeamMonitor,
            [PropList(typeof(CondMeasureSeqProp))]
            Sequences,
            [PropList(typeof(CondPositionProp))]
            Positions,
            [PropItem(typeof(bool))]
            AutoSequence,
            [PropItem(typeof(string))]
            FileProperty,
            [PropItem(typeof(bool))]
            GetPositionImage,
            [PropItem(typeof(bool))]
            ManualPosition,
            [PropItem(typeof(string))]
            PositionCondition,
            [PropItem(typeof(bool))]
            StopAtPositions,
            [PropList(typeof(XRayProp))]
            XRays,
            /// <summary>
            /// Crystals and Quantitize follow the eleven items shared, in the same order, with
            /// CondSTProp. Members take values by position, so inserting an item shifts the value
            /// of each later one.
            /// </summary>
            [PropList(typeof(CondQLCrystalProp))]
            Crystals,
            [PropItem(typeof(CondQuantitizeProp))]
            Quantitize,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Crystal scans
        /// </summary>
        public PropsList<CondQLCrystalProp> Crystals
        {
            // Getter only: callers can change the list's contents but cannot replace the list
            // itself.
            get { return (PropsList<CondQLCrystalProp>)base[Item.Crystals]; }
        }

        /// <summary>
        /// Quantitation condition
        /// </summary>
        public CondQuantitizeProp Quantitize
        {
            get { return (CondQuantitizeProp)base[Item.Quantitize]; }
            set { base[Item.Quantitize] = value; }
        }
        #endregion
    }
}
