/*
 * Stores one row of peak data as twenty typed values: the peak's identity, its wavelength and half
 * margins, peak, background and net intensities, integer positions and a peak type, plus a
 * PeakName derived on read. Each property only casts the object held under its Item key through
 * the PropsBase indexer; nothing here derives or checks one value from another, so any relation
 * between them holds only if callers set them that way. QLProcessProp holds two lists of these,
 * PeakLists and TypicalPeakList.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Data.QLProps
{
    [PropsClass()]
    public class PeakListProp : PropsBase
    {
        #region Enum : Item
        [PropsEnum()]
        public enum Item
        {
            /// <summary>
            /// Each PropItem type has to match the cast in the property of the same name, since
            /// unboxing an object to int or double throws InvalidCastException when the stored
            /// value is a different boxed type, for example an int held under a double item.
            /// </summary>
            [PropItem(typeof(Element))]
            Element = 0,
            [PropItem(typeof(XRayType))]
            XRayType = 1,
            [PropItem(typeof(string))]
            XRayName = 2,
            [PropItem(typeof(double))]
            PeakWL = 3,
            [PropItem(typeof(double))]
            HalfMargin = 4,
            [PropItem(typeof(double))]
            RtHalfMargin = 5,
            [PropItem(typeof(double))]
            LeftHalfMargin = 6,
            [PropItem(typeof(double))]
            PkIntensity = 7,
            [PropItem(typeof(double))]
            BGIntensity = 8,
            /// <summary>
            /// The plus and minus background wavelengths at items 9 and 10 pair with the
            /// intensities at 11 and 12 by name only; BGIntensity and NetIntensity at 8 and 13 are
            /// set separately and not computed from them here.
            /// </summary>
            [PropItem(typeof(double))]
            BGPlusWL = 9,
            [PropItem(typeof(double))]
            BGMinusWL = 10,
            [PropItem(typeof(double))]
            BGPlusInten = 11,
            [PropItem(typeof(double))]
            BGMinusInten = 12,
            [PropItem(typeof(double))]
            NetIntensity = 13,
            [PropItem(typeof(int))]
            Class = 14,
            [PropItem(typeof(double))]
            IntensityRatio = 15,
            /// <summary>
            /// PeakPos, RtHalfMarginPos and LeftHalfMarginPos are int, while PeakWL, RtHalfMargin
            /// and LeftHalfMargin are double; the two sets are set independently, so updating one
            /// does not move the other.
            /// </summary>
            [PropItem(typeof(int))]
            PeakPos = 16,
            [PropItem(typeof(int))]
            RtHalfMarginPos = 17,
            [PropItem(typeof(int))]
            LeftHalfMarginPos = 18,
            [PropItem(typeof(XRayPeakType))]
            PeakType = 19
        }
        #endregion

        #region プロパティ
        public Element Element
        {
            get { return (Element)base[Item.Element]; }
            set { base[Item.Element] = value; }
        }
        public XRayType XRayType
        {
            get { return (XRayType)base[Item.XRayType]; }
            set { base[Item.XRayType] = value; }
        }
        public string XRayName
        {
            get { return (string)base[Item.XRayName]; }
            set { base[Item.XRayName] = value; }
        }
        public double PeakWL
        {
            get { return (double)base[Item.PeakWL]; }
            set { base[Item.PeakWL] = value; }
        }
        public double HalfMargin
        {
            get { return (double)base[Item.HalfMargin]; }
            set { base[Item.HalfMargin] = value; }
        }
        public double RtHalfMargin
        {
            get { return (double)base[Item.RtHalfMargin]; }
            set { base[Item.RtHalfMargin] = value; }
        }
        public double LeftHalfMargin
        {
            get { return (double)base[Item.LeftHalfMargin]; }
            set { base[Item.LeftHalfMargin] = value; }
        }
        public double PkIntensity
        {
            get { return (double)base[Item.PkIntensity]; }
            set { base[Item.PkIntensity] = value; }
        }
        public double BGIntensity
        {
            get { return (double)base[Item.BGIntensity]; }
            set { base[Item.BGIntensity] = value; }
        }
        public double BGPlusWL
        {
            get { return (double)base[Item.BGPlusWL]; }
            set { base[Item.BGPlusWL] = value; }
        }
        public double BGMinusWL
        {
            get { return (double)base[Item.BGMinusWL]; }
            set { base[Item.BGMinusWL] = value; }
        }
        public double BGPlusInten
        {
            get { return (double)base[Item.BGPlusInten]; }
            set { base[Item.BGPlusInten] = value; }
        }
        public double BGMinusInten
        {
            get { return (double)base[Item.BGMinusInten]; }
            set { base[Item.BGMinusInten] = value; }
        }
        public double NetIntensity
        {
            get { return (double)base[Item.NetIntensity]; }
            set { base[Item.NetIntensity] = value; }
        }
        /// <summary>
        /// Class is a plain int; the setter passes any value on to the base without a range check.
        /// </summary>
        public int Class
        {
            get { return (int)base[Item.Class]; }
            set { base[Item.Class] = value; }
        }
        public double IntensityRatio
        {
            get { return (double)base[Item.IntensityRatio]; }
            set { base[Item.IntensityRatio] = value; }
        }
        public int PeakPos
        {
            get { return (int)base[Item.PeakPos]; }
            set { base[Item.PeakPos] = value; }
        }
        public int RtHalfMarginPos
        {
            get { return (int)base[Item.RtHalfMarginPos]; }
            set { base[Item.RtHalfMarginPos] = value; }
        }
        public int LeftHalfMarginPos
        {
            get { return (int)base[Item.LeftHalfMarginPos]; }
            set { base[Item.LeftHalfMarginPos] = value; }
        }
        public XRayPeakType PeakType
        {
            get { return (XRayPeakType)base[Item.PeakType]; }
            set { base[Item.PeakType] = value; }
        }
        #endregion

        #region Getプロパティ

        /// <summary>
        /// Same rule as PeakIdentifierProp.PeakName: empty when Element is Element.None, otherwise
        /// the element's text, a space and XRayName, recomputed on each read.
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

        /// <summary>
        /// Passes Item, the enum every property here indexes with, and "1.00" to the base.
        /// </summary>
        public PeakListProp() : base(typeof(Item), "1.00")
        {
        }

        #endregion
    }
}
