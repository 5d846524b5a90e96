using Calvetix.XB.Epma.Base;
using System.Drawing;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Props
{
    /// <summary>
    /// Line colour and style of one channel crystal
    /// </summary>
    [PropsClass]
    public class AppQLDrawingSettingProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AppQLDrawingSettingProp()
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
            [PropItem(typeof(int))]
            Channel,
            [PropItem(typeof(CrystalDir))]
            Dir,
            [PropItem(typeof(string))]
            CrystalName,
            [PropItem(typeof(Color))]
            LineColor,
            [PropItem(typeof(LineStyle))]
            LineStyle,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Spectrometer channel
        /// </summary>
        public int Channel
        {
            get { return (int)base[Item.Channel]; }
            set { base[Item.Channel] = value; }
        }

        /// <summary>
        /// Position of the crystal on the channel
        /// </summary>
        public CrystalDir Dir
        {
            get { return (CrystalDir)base[Item.Dir]; }
            set { base[Item.Dir] = value; }
        }

        /// <summary>
        /// Crystal name
        /// </summary>
        public string CrystalName
        {
            get { return (string)base[Item.CrystalName]; }
            set { base[Item.CrystalName] = value; }
        }

        /// <summary>
        /// Spectrum colour
        /// </summary>
        public Color LineColor
        {
            get { return (Color)base[Item.LineColor]; }
            set { base[Item.LineColor] = value; }
        }

        /// <summary>
        /// Spectrum line style
        /// </summary>
        public LineStyle LineStyle
        {
            get { return (LineStyle)base[Item.LineStyle]; }
            set { base[Item.LineStyle] = value; }
        }
        #endregion
    }
}
