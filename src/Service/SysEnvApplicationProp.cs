/*
 * Holds the wavelength and quantity units of the applications as two typed items of a PropsBase
 * store, each read and written through the base indexer.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// Units of the applications
    /// </summary>
    [PropsClass]
    public class SysEnvApplicationProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SysEnvApplicationProp()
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
            /// <summary>
            /// ConfigService's constructor copies SysEnv.Application.WLUnit into the static
            /// Wavelength.EnvironmentUnit once, so a later change here is not copied again by that
            /// constructor.
            /// </summary>
            [PropItem(typeof(WavelengthUnit))]
            WLUnit,
            [PropItem(typeof(QuantityUnit))]
            QNUnit,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Wavelength unit
        /// </summary>
        public WavelengthUnit WLUnit
        {
            get { return (WavelengthUnit)base[Item.WLUnit]; }
            set { base[Item.WLUnit] = value; }
        }

        /// <summary>
        /// Quantity unit
        /// </summary>
        public QuantityUnit QNUnit
        {
            get { return (QuantityUnit)base[Item.QNUnit]; }
            set { base[Item.QNUnit] = value; }
        }
        #endregion
    }
}
