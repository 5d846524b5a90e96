using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Display and processing settings of the QL application
    /// </summary>
    [PropsClass]
    public class AppQLDispSettingsProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AppQLDispSettingsProp()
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
            [PropItem(typeof(SmoothingType))]
            SmoothingIntensity,
            [PropList(typeof(AppQLSmoothingProp))]
            Smoothings,
            [PropList(typeof(AppQLWaveformProcessingProp))]
            WaveformProcesses,
            [PropList(typeof(AppQLDrawingSettingProp))]
            DrawingSettings,
            [PropList(typeof(AppQLIntensitySettingProp))]
            IntensitySettings,
            [PropItem(typeof(AppQLElementIdentificationProp))]
            ElementIdentification,
            [PropItem(typeof(float))]
            OverlayDisplayFontSize,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Smoothing level of the displayed intensity
        /// </summary>
        public SmoothingType SmoothingIntensity
        {
            get { return (SmoothingType)base[Item.SmoothingIntensity]; }
            set { base[Item.SmoothingIntensity] = value; }
        }

        /// <summary>
        /// Smoothing presets per crystal
        /// </summary>
        public PropsList<AppQLSmoothingProp> Smoothings
        {
            get { return (PropsList<AppQLSmoothingProp>)base[Item.Smoothings]; }
        }

        /// <summary>
        /// Waveform processing per crystal
        /// </summary>
        public PropsList<AppQLWaveformProcessingProp> WaveformProcesses
        {
            get { return (PropsList<AppQLWaveformProcessingProp>)base[Item.WaveformProcesses]; }
        }

        /// <summary>
        /// Line colour and style per channel crystal
        /// </summary>
        public PropsList<AppQLDrawingSettingProp> DrawingSettings
        {
            get { return (PropsList<AppQLDrawingSettingProp>)base[Item.DrawingSettings]; }
        }

        /// <summary>
        /// Intensity full scale per crystal
        /// </summary>
        public PropsList<AppQLIntensitySettingProp> IntensitySettings
        {
            get { return (PropsList<AppQLIntensitySettingProp>)base[Item.IntensitySettings]; }
        }

        /// <summary>
        /// Identification and quantitation display
        /// </summary>
        public AppQLElementIdentificationProp ElementIdentification
        {
            get { return (AppQLElementIdentificationProp)base[Item.ElementIdentification]; }
            set { base[Item.ElementIdentification] = value; }
        }

        /// <summary>
        /// Font size of the overlay display
        /// </summary>
        public float OverlayDisplayFontSize
        {
            get { return (float)base[Item.OverlayDisplayFontSize]; }
            set { base[Item.OverlayDisplayFontSize] = value; }
        }
        #endregion
    }
}
