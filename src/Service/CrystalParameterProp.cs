using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// Measurement parameters of a crystal
    /// </summary>
    [PropsClass]
    public class CrystalParameterProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CrystalParameterProp()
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
            [PropItem(typeof(Wavelength))]
            BasePKRange,
            [PropItem(typeof(Wavelength))]
            PKSearchSamplingPitch,
            [PropItem(typeof(Wavelength))]
            BGDeltaLambda,
            [PropItem(typeof(Voltage))]
            DetectorHV,
            [PropItem(typeof(int))]
            PhaBaseline,
            [PropList(typeof(StdIntensityProp))]
            StdIntensities,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Background search range of the peak search
        /// </summary>
        public Wavelength BasePKRange
        {
            get { return (Wavelength)base[Item.BasePKRange]; }
            set { base[Item.BasePKRange] = value; }
        }

        /// <summary>
        /// Peak search sampling pitch
        /// </summary>
        public Wavelength PKSearchSamplingPitch
        {
            get { return (Wavelength)base[Item.PKSearchSamplingPitch]; }
            set { base[Item.PKSearchSamplingPitch] = value; }
        }

        /// <summary>
        /// Background offset from the peak
        /// </summary>
        public Wavelength BGDeltaLambda
        {
            get { return (Wavelength)base[Item.BGDeltaLambda]; }
            set { base[Item.BGDeltaLambda] = value; }
        }

        /// <summary>
        /// Detector high voltage
        /// </summary>
        public Voltage DetectorHV
        {
            get { return (Voltage)base[Item.DetectorHV]; }
            set { base[Item.DetectorHV] = value; }
        }

        /// <summary>
        /// Pulse-height analyser baseline
        /// </summary>
        public int PhaBaseline
        {
            get { return (int)base[Item.PhaBaseline]; }
            set { base[Item.PhaBaseline] = value; }
        }

        /// <summary>
        /// Standard intensities
        /// </summary>
        public PropsList<StdIntensityProp> StdIntensities
        {
            get { return (PropsList<StdIntensityProp>)base[Item.StdIntensities]; }
        }
        #endregion
    }
}
