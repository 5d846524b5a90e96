/*
 * Holds the settings of a spectrum measurement as a property set keyed by its nested Item enum,
 * whose attributes give each item's stored type or list element type. It adds a single TimeMode
 * flag after the eleven items it shares, by name, type and order, with CondQLProp, and exposes
 * only that flag through a typed property.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// Condition of a spectrum (ST) data file
    /// </summary>
    [PropsClass]
    public class CondSTProp : CondMeasureProp
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CondSTProp()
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
            [PropItem(typeof(bool))]
            TimeMode,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Time mode
        /// </summary>
        public bool TimeMode
        {
            // Unboxing to bool needs a stored boxed bool, so a null or other-typed value makes the
            // getter throw.
            get { return (bool)base[Item.TimeMode]; }
            set { base[Item.TimeMode] = value; }
        }
        #endregion
    }
}
