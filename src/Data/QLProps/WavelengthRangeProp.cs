/*
 * Describes one crystal's wavelength range as a crystal name plus Start and End values of type
 * Wavelength. The values are stored in PropsBase under the Item keys and exposed through
 * properties that cast back to the declared types.
 */
using Calvetix.XB.Epma.Base;
using Calvetix.XB.Epma.Types;



namespace Calvetix.XB.Epma.Data.QLProps
{
    ///////////////////////////////////////////////////////////////////////////
    // ２個の結晶を持つ分光器がサポートする WavelengthRange情報（要求情報）
    ///////////////////////////////////////////////////////////////////////////
    [PropsClass()]
    public class WavelengthRangeProp : PropsBase
    {
        public WavelengthRangeProp() : base(typeof(Item), "1.00") { }

        [PropsEnum()]
        public enum Item
        {
            [PropItem(typeof(string))]
            CrystalName,
            /// <summary>
            /// Start and End are the only keys here typed Wavelength rather than string, so their
            /// getters cast to Wavelength.
            /// </summary>
            [PropItem(typeof(Wavelength))]
            Start,
            [PropItem(typeof(Wavelength))]
            End,
        }

        public string CrystalName
        {
            get { return (string)this[Item.CrystalName]; }
            set { this[Item.CrystalName] = value; }
        }
        public Wavelength Start
        {
            get { return (Wavelength)this[Item.Start]; }
            set { this[Item.Start] = value; }
        }
        /// <summary>
        /// Nothing here checks that End lies beyond Start; the two values are stored and returned
        /// independently.
        /// </summary>
        public Wavelength End
        {
            get { return (Wavelength)this[Item.End]; }
            set { this[Item.End] = value; }
        }

    }
}
