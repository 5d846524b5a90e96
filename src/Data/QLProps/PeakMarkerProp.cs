/*
 * Describes peak-marker display settings: an on/off flag, a line type, a list of PeakElementProp
 * entries and a low intensity ratio, each reached through the PropsBase indexer under its Item
 * key. QLProcessProp holds one of these under its PeakMarker item.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass()]
    public class PeakMarkerProp : PropsBase
    {
        #region 列挙型:Item
        [PropsEnum()]
        public enum Item
        {
            [PropItem(typeof(bool))]
            PeakMarker = 0,
            [PropItem(typeof(LineType))]
            LineType = 1,
            /// <summary>
            /// Marked PropList rather than PropItem, and the Elements property has no setter, so
            /// through this class the list's contents can change but the list object cannot be
            /// replaced.
            /// </summary>
            [PropList(typeof(PeakElementProp))]
            Elements = 2,
            [PropItem(typeof(double))]
            LowIntensityRatio = 3

        }
        #endregion

        #region プロパティ
        public bool PeakMarker
        {
            get { return (bool)base[Item.PeakMarker]; }
            set { base[Item.PeakMarker] = value; }
        }
        public LineType LineType
        {
            get { return (LineType)base[Item.LineType]; }
            set { base[Item.LineType] = value; }
        }
        public PropsList<PeakElementProp> Elements
        {
            get { return (PropsList<PeakElementProp>)base[Item.Elements]; }
        }
        
        public double LowIntensityRatio
        {
            get { return (double)base[Item.LowIntensityRatio]; }
            set { base[Item.LowIntensityRatio] = value; }
        }
        #endregion

        #region コンストラクタ
        public PeakMarkerProp() : base(typeof(Item), "1.00")
        {
        }
        #endregion
    }
}
