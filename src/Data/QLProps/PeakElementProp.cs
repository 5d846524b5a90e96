/*
 * Pairs an X-ray setting with a display color, both read and written through the PropsBase indexer
 * under an Item key and cast to their declared types; PeakMarkerProp keeps a list of these under
 * its Elements item.
 */
using System.Drawing;

using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Props;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass()]
    public class PeakElementProp : PropsBase
    {
        #region 列挙型:Item
        [PropsEnum()]
        public enum Item
        {
            [PropItem(typeof(XRayProp))]
            XRay = 0,
            [PropItem(typeof(Color))]
            ElementColor = 1
        }
        #endregion
        
        #region プロパティ
        
        public XRayProp XRay
        {
            get { return (XRayProp)base[Item.XRay]; }
            set { base[Item.XRay] = value; }
        }

        /// <summary>
        /// 元素色
        /// </summary>
        public Color ElementColor
        {
            get { return (Color)base[Item.ElementColor]; }
            set { base[Item.ElementColor] = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Hands the base its own Item enum and the string "1.00", the same string every class in
        /// this document passes.
        /// </summary>
        public PeakElementProp() : base(typeof(Item), "1.00")
        {
        }
        #endregion
    }
}
