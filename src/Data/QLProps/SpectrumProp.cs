/*
 * Records one spectrum entry: channel, crystal name and data, a sequence number and a data file
 * name, each read and written through the PropsBase indexer under its Item key and cast to its
 * declared type; QLProcessProp keeps these in its Spectrum1 list.
 */
using Calvetix.XB.Epma.Base;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass()]
    public class SpectrumProp : PropsBase
    {
        #region 列挙型 : Item
        [PropsEnum()]
        public enum Item
        {
            [PropItem(typeof(int))]
            Channel = 0,
            [PropItem(typeof(string))]
            CrystalName = 1,
            [PropItem(typeof(string))]
            CrystalData = 2,
            /// <summary>
            /// Sequence and Channel are plain ints with no range or uniqueness check here, so two
            /// entries in a list may carry the same Sequence.
            /// </summary>
            [PropItem(typeof(int))]
            Sequence = 3,
            [PropItem(typeof(string))]
            DataFileName = 4
        }
        #endregion

        #region プロパティ
        public int Channel
        {
            get { return (int)base[Item.Channel]; }
            set { base[Item.Channel] = value; }
        }
        public string CrystalName
        {
            get { return (string)base[Item.CrystalName]; }
            set { base[Item.CrystalName] = value; }
        }
        public string CrystalData
        {
            get { return (string)base[Item.CrystalData]; }
            set { base[Item.CrystalData] = value; }
        }
        public int Sequence
        {
            get { return (int)base[Item.Sequence]; }
            set { base[Item.Sequence] = value; }
        }
        /// <summary>
        /// DataFileName is passed on as given; this class neither checks that the file exists nor
        /// builds the name from other items.
        /// </summary>
        public string DataFileName
        {
            get { return (string)base[Item.DataFileName]; }
            set { base[Item.DataFileName] = value; }
        }
        #endregion

        #region コンストラクタ
        public SpectrumProp() : base(typeof(Item), "1.00")
        {
        }
        #endregion
    }
}
