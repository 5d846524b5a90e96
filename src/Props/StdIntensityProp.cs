using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// One entry of a crystal's standard intensity table: the intensity of a pure standard per nA and second
    /// </summary>
    [PropsClass]
    public class StdIntensityProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public StdIntensityProp()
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
            [PropItem(typeof(XRayType))]
            XRayType,
            [PropItem(typeof(double))]
            AccVoltage,
            [PropItem(typeof(double))]
            PeakWL,
            [PropItem(typeof(double))]
            Intensity,
        }
        #endregion

        #region Properties
        /// <summary>
        /// X-ray line
        /// </summary>
        public XRayType XRayType
        {
            get { return (XRayType)base[Item.XRayType]; }
            set { base[Item.XRayType] = value; }
        }

        /// <summary>
        /// Accelerating voltage [kV]
        /// </summary>
        public double AccVoltage
        {
            get { return (double)base[Item.AccVoltage]; }
            set { base[Item.AccVoltage] = value; }
        }

        /// <summary>
        /// Peak wavelength [Å]
        /// </summary>
        public double PeakWL
        {
            get { return (double)base[Item.PeakWL]; }
            set { base[Item.PeakWL] = value; }
        }

        /// <summary>
        /// Standard intensity [cps/nA]
        /// </summary>
        public double Intensity
        {
            get { return (double)base[Item.Intensity]; }
            set { base[Item.Intensity] = value; }
        }
        #endregion
    }
}
