using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Condition
{
    /// <summary>
    /// Channel crystals of one measurement sequence: for each channel the index of its crystal in the condition, -1 when unused
    /// </summary>
    [PropsClass]
    public class CondMeasureSeqProp : PropsBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CondMeasureSeqProp()
            : base(typeof(Item), "1.00")
        {
        }
        #endregion

        #region Item
        /// <summary>
        /// Items: the channels 1 to 5
        /// </summary>
        [PropsEnum]
        public enum Item
        {
            [PropItem(typeof(int))]
            Channel1,
            [PropItem(typeof(int))]
            Channel2,
            [PropItem(typeof(int))]
            Channel3,
            [PropItem(typeof(int))]
            Channel4,
            [PropItem(typeof(int))]
            Channel5,
        }
        #endregion

        #region Methods
        /// <summary>
        /// Index of the crystal the sequence measures on the channel, -1 when none
        /// </summary>
        /// <param name="channel">channel 1 to 5</param>
        public int IndexOfChannel(int channel)
        {
            return channel < 1 || channel > 5 ? -1 : (int)this[(Item)(channel - 1)];
        }
        #endregion
    }
}
