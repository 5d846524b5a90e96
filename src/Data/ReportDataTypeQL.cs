using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Data
{
    /// <summary>
    /// A report entry of QL data: all spectra together, or the spectrum of one channel crystal
    /// </summary>
    [PropsClass]
    public class ReportDataTypeQL : ReportDataTypeBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportDataTypeQL()
            : base(typeof(Item), "1.00")
        {
        }
        #endregion

        #region Item
        /// <summary>
        /// What the entry shows
        /// </summary>
        public enum FilterTypes
        {
            /// <summary>one spectrum</summary>
            Single,
            /// <summary>all spectra in one graph</summary>
            Multiple,
        }

        /// <summary>
        /// Items
        /// </summary>
        [PropsEnum]
        public new enum Item
        {
            [PropItem(typeof(ReportDataType))]
            Type,
            [PropItem(typeof(CommentType))]
            TextType,
            [PropItem(typeof(FilterTypes))]
            Filter,
            [PropItem(typeof(int))]
            FilterChannel,
            [PropItem(typeof(CrystalDir))]
            FilterDir,
            [PropItem(typeof(bool))]
            FilterCrystalOnly,
            [PropItem(typeof(int))]
            GraphicType,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Channel of the spectrum shown
        /// </summary>
        public int FilterChannel
        {
            get { return (int)base[Item.FilterChannel]; }
            set { base[Item.FilterChannel] = value; }
        }

        /// <summary>
        /// Crystal position of the spectrum shown
        /// </summary>
        public CrystalDir FilterDir
        {
            get { return (CrystalDir)base[Item.FilterDir]; }
            set { base[Item.FilterDir] = value; }
        }

        /// <summary>
        /// Show the first spectrum of the same crystal type, whatever its channel
        /// </summary>
        public bool FilterCrystalOnly
        {
            get { return (bool)base[Item.FilterCrystalOnly]; }
            set { base[Item.FilterCrystalOnly] = value; }
        }

        /// <summary>
        /// Waveform drawn (a WaveformType value)
        /// </summary>
        public int GraphicType
        {
            get { return (int)base[Item.GraphicType]; }
            set { base[Item.GraphicType] = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Selects the spectrum of one channel crystal
        /// </summary>
        public void SetFilterChannelDir(int channel, CrystalDir dir)
        {
            FilterChannel = channel;
            FilterDir = dir;
        }
        #endregion
    }
}
