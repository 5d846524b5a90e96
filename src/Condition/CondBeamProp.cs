/*
 * Holds the electron beam settings of a measurement condition as two PropsBase items, accelerating
 * voltage and beam current, each read and written through a typed property over the base indexer;
 * CondMeasureProp keeps one as its Beam item.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// Electron beam condition
    /// </summary>
    [PropsClass]
    public class CondBeamProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CondBeamProp()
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
            [PropItem(typeof(Voltage))]
            AccVoltage,
            [PropItem(typeof(Current))]
            BeamCurrent,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Accelerating voltage
        /// </summary>
        public Voltage AccVoltage
        {
            // The cast relies on the item always holding a Voltage, which CreateDefault ensures by
            // starting it at 0 kV.
            get { return (Voltage)base[Item.AccVoltage]; }
            set { base[Item.AccVoltage] = value; }
        }

        /// <summary>
        /// Beam current
        /// </summary>
        public Current BeamCurrent
        {
            get { return (Current)base[Item.BeamCurrent]; }
            set { base[Item.BeamCurrent] = value; }
        }
        #endregion
    }
}
