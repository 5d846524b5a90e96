/*
 * Holds one quantitative measurement record as typed values in the PropsBase indexer, keyed by the
 * nested Item enum. It covers the element and line identity, the spectrometer crystal settings,
 * the peak and the two background wavelengths, and the measured intensities. Each property casts
 * on read and stores on write, with no checks and no derived values. Any consistency between
 * fields, such as between net, peak and background counts, is left to the code that fills the
 * record. The PropItem type on each Item member and the cast in the matching property must agree.
 */
using System;
using System.Windows.Forms;

namespace Calvetix.XB.Epma.Data.QLProps
{
    /// <summary>
    /// XQN測定結果
    /// </summary>
    [Calvetix.XB.Epma.Base.PropsClass]
    public class QNMeasureProp : Calvetix.XB.Epma.Base.PropsBase
    {
        /// <summary>
        /// Registers Item as the key set, with the string "1.00". Item members take their integer
        /// values from declaration order, so inserting a member in the middle shifts the value of
        /// every key after it.
        /// </summary>
        public QNMeasureProp() : base(typeof(Item), "1.00") { }

        public Calvetix.XB.Epma.Types.Element Element
        {
            get { return (Calvetix.XB.Epma.Types.Element)this[Item.Element]; }
            set { this[Item.Element] = value; }
        }

        public Calvetix.XB.Epma.Types.XRayType XRayType
        {
            get { return (Calvetix.XB.Epma.Types.XRayType)this[Item.XRayType]; }
            set { this[Item.XRayType] = value; }
        }

        /// <summary>
        /// CrystalName and CrystalTypeName are plain strings stored apart from the CrystalType and
        /// Dir values. Nothing in this class keeps them in step with one another.
        /// </summary>
        public string CrystalName
        {
            get { return (string)this[Item.CrystalName]; }
            set { this[Item.CrystalName] = value; }
        }

        public Calvetix.XB.Epma.Types.Wavelength PeakWL
        {
            get { return (Calvetix.XB.Epma.Types.Wavelength)this[Item.PeakWL]; }
            set { this[Item.PeakWL] = value; }
        }

        /// <summary>
        /// StdIntensity, NetIntensity, PeakIntensity, BGIntensity and Intensity are five separate
        /// stored doubles. None of them is computed from the others when read or written.
        /// </summary>
        public double StdIntensity
        {
            // Unboxing to double needs the stored object to be exactly a boxed double. A boxed int
            // or float stored under this key makes the cast throw InvalidCastException.
            get { return (double)this[Item.StdIntensity]; }
            set { this[Item.StdIntensity] = value; }
        }

        public double NetIntensity
        {
            get { return (double)this[Item.NetIntensity]; }
            set { this[Item.NetIntensity] = value; }
        }

        public double PeakIntensity
        {
            get { return (double)this[Item.PeakIntensity]; }
            set { this[Item.PeakIntensity] = value; }
        }

        public double BGIntensity
        {
            get { return (double)this[Item.BGIntensity]; }
            set { this[Item.BGIntensity] = value; }
        }

        /// <summary>
        /// Version is an int kept in the record itself, separate from the "1.00" string passed to
        /// the base constructor.
        /// </summary>
        public int Version
        {
            get { return (int)this[Item.Version]; }
            set { this[Item.Version] = value; }
        }

        public int Channel
        {
            get { return (int)this[Item.Channel]; }
            set { this[Item.Channel] = value; }
        }

        public Calvetix.XB.Epma.Types.CrystalDir Dir
        {
            get { return (Calvetix.XB.Epma.Types.CrystalDir)this[Item.Dir]; }
            set { this[Item.Dir] = value; }
        }

        public string CrystalTypeName
        {
            get { return (string)this[Item.CrystalTypeName]; }
            set { this[Item.CrystalTypeName] = value; }
        }

        public Calvetix.XB.Epma.Types.CrystalType CrystalType
        {
            get { return (Calvetix.XB.Epma.Types.CrystalType)this[Item.CrystalType]; }
            set { this[Item.CrystalType] = value; }
        }

        public double Intensity
        {
            get { return (double)this[Item.Intensity]; }
            set { this[Item.Intensity] = value; }
        }

        /// <summary>
        /// Class is a plain int. The property does not restrict it to any set of values, so callers
        /// decide what each number means.
        /// </summary>
        public int Class
        {
            get { return (int)this[Item.Class]; }
            set { this[Item.Class] = value; }
        }

        /// <summary>
        /// BGPlusWL and BGMinusWL hold the BG+ and BG- positions as separate Wavelength values.
        /// Their order relative to each other and to PeakWL is not checked here.
        /// </summary>
        public Calvetix.XB.Epma.Types.Wavelength BGPlusWL
        {
            get { return (Calvetix.XB.Epma.Types.Wavelength)this[Item.BGPlusWL]; }
            set { this[Item.BGPlusWL] = value; }
        }

        public Calvetix.XB.Epma.Types.Wavelength BGMinusWL
        {
            get { return (Calvetix.XB.Epma.Types.Wavelength)this[Item.BGMinusWL]; }
            set { this[Item.BGMinusWL] = value; }
        }

        /// <summary>
        /// XRayName is stored apart from XRayType, so the short name and the enum value can
        /// disagree unless the caller sets both.
        /// </summary>
        public string XRayName
        {
            get { return (string)this[Item.XRayName]; }
            set { this[Item.XRayName] = value; }
        }

        [Calvetix.XB.Epma.Base.PropsEnum]
        public enum Item
        {

            /// <summary>
            /// Element型　定性の元素情報
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.Element))]
            Element,

            /// <summary>
            /// XRayType型　X線の種類
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.XRayType))]
            XRayType,

            /// <summary>
            /// string型　使用分光結晶名
            /// </summary>
            [Base.PropItem(typeof(string))]
            CrystalName,    

            /// <summary>
            /// Wavelength型　測定ﾋﾟｰｸ位置波長
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.Wavelength))]
            PeakWL,

            /// <summary>
            /// double型　スタンダードWt％実測値
            /// </summary>
            [Base.PropItem(typeof(double))]
            StdIntensity,

            /// <summary>
            /// double型　ネットカウント実測値
            /// </summary>
            [Base.PropItem(typeof(double))]
            NetIntensity,

            /// <summary>
            /// double型　ﾋﾟｰｸｶｳﾝﾄ値実測値
            /// </summary>
            [Base.PropItem(typeof(double))]
            PeakIntensity,

            /// <summary>
            /// double型　バックグラウンドカウント実測値
            /// </summary>
            [Base.PropItem(typeof(double))]
            BGIntensity,

            /// <summary>
            /// int型　データのバージョン番号
            /// </summary>
            [Base.PropItem(typeof(int))]
            Version,

            /// <summary>
            /// int型　定性で分光器選択されたCh
            /// </summary>
            [Base.PropItem(typeof(int))]
            Channel,

            /// <summary>
            /// CrystalDir型　結晶方向
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.CrystalDir))]
            Dir,

            /// <summary>
            /// string型　結晶種類名
            /// </summary>
            [Base.PropItem(typeof(string))]
            CrystalTypeName,

            /// <summary>
            /// CrystalType型　結晶種類
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.CrystalType))]
            CrystalType,

            /// <summary>
            /// double型　測定カウント実測値
            /// </summary>
            [Base.PropItem(typeof(double))]
            Intensity,

            /// <summary>
            /// int型　測定点ﾃﾞｰﾀの計測条件(測定、元素合わせ)識別のためのﾌﾗｸﾞ用
            /// </summary>
            [Base.PropItem(typeof(int))]
            Class,

            /// <summary>
            /// Wavelength型　BG＋位置波長
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.Wavelength))]
            BGPlusWL,

            /// <summary>
            /// Wavelength型　BG－位置波長
            /// </summary>
            [Base.PropItem(typeof(Calvetix.XB.Epma.Types.Wavelength))]
            BGMinusWL,

            /// <summary>
            /// string型　X線の種類の略称("Ka")
            /// </summary>
            [Base.PropItem(typeof(string))]
            XRayName,
        }

    }

}
