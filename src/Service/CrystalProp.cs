/*
 * Describes one crystal as four typed PropsBase items: its channel, its position on that channel,
 * its type and its constants. ConfigService's constructor files each CrystalConst under
 * ChannelCrystals[Channel][Dir], and records the crystal under Crystals[Type] only if no crystal
 * of that type came earlier.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Service
{
    /// <summary>
    /// A crystal mounted on a spectrometer channel
    /// </summary>
    [PropsClass]
    public class CrystalProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CrystalProp()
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
            /// Channel and Dir form the two-level key of ConfigService.ChannelCrystals, so a later
            /// crystal with the same pair replaces the constants of an earlier one.
            /// </summary>
            [PropItem(typeof(int))]
            Channel,
            [PropItem(typeof(CrystalDir))]
            Dir,
            /// <summary>
            /// Two crystals of one type on different channels both reach ChannelCrystals, but only
            /// the first is kept in ConfigService.Crystals.
            /// </summary>
            [PropItem(typeof(CrystalType))]
            Type,
            [PropItem(typeof(CrystalConstProp))]
            CrystalConst,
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
        /// Position on the channel
        /// </summary>
        public CrystalDir Dir
        {
            get { return (CrystalDir)base[Item.Dir]; }
            set { base[Item.Dir] = value; }
        }

        /// <summary>
        /// Crystal type
        /// </summary>
        public CrystalType Type
        {
            get { return (CrystalType)base[Item.Type]; }
            set { base[Item.Type] = value; }
        }

        /// <summary>
        /// Crystal constants
        /// </summary>
        public CrystalConstProp CrystalConst
        {
            get { return (CrystalConstProp)base[Item.CrystalConst]; }
            set { base[Item.CrystalConst] = value; }
        }
        #endregion
    }
}
