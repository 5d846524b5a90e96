/*
 * Holds one identified peak: element, X-ray name and type, peak wavelength and intensity ratio,
 * each read and written through the PropsBase indexer under its Item key and cast to its declared
 * type, plus a display name derived on each read. QLProcessProp keeps a list of these under its
 * PeakIdentifier item.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass()]
    public class PeakIdentifierProp : PropsBase
    {
        #region Enum : Item
        [PropsEnum()]
        public enum Item
        {
            /// <summary>
            /// Here XRayName is 1 and XRayType is 2, the reverse of PeakListProp.Item, so Item
            /// values of the two classes cannot be used in place of each other.
            /// </summary>
            [PropItem(typeof(Element))]
            Element = 0,
            [PropItem(typeof(string))]
            XRayName = 1,
            [PropItem(typeof(XRayType))]
            XRayType = 2,
            [PropItem(typeof(double))]
            PeakWL = 3,
            [PropItem(typeof(double))]
            IntensityRatio = 4
        }
        #endregion

        #region プロパティ
        public Element Element
        {
            get { return (Element)base[Item.Element]; }
            set { base[Item.Element] = value; }
        }
        public string XRayName
        {
            get { return (string)base[Item.XRayName]; }
            set { base[Item.XRayName] = value; }
        }
        public XRayType XRayType
        {
            get { return (XRayType)base[Item.XRayType]; }
            set { base[Item.XRayType] = value; }
        }
        public double PeakWL
        {
            get { return (double)base[Item.PeakWL]; }
            set { base[Item.PeakWL] = value; }
        }
        public double IntensityRatio
        {
            get { return (double)base[Item.IntensityRatio]; }
            set { base[Item.IntensityRatio] = value; }
        }
        #endregion

        #region Getプロパティ

        /// <summary>
        /// Built on each read, not stored: Element.None gives an empty string, otherwise the
        /// element's text, a space and XRayName, so an element printing as Fe with XRayName Ka
        /// gives "Fe Ka"; a null XRayName concatenates as empty, giving "Fe ".
        /// </summary>
        public string PeakName
        {
            get
            {
                if (Element == Element.None)
                {
                    return string.Empty;
                }

                return Element.ToString() + " " + XRayName;
            }
        }

        #endregion

        #region コンストラクタ

        public PeakIdentifierProp() : base(typeof(Item), "1.00")
        {
        }

        #endregion
    }
}
