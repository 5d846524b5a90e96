using System.Globalization;

namespace Calvetix.XB.Epma.Types
{
    /// <summary>
    /// A wavelength, stored in Å and read in Å, nm (Å / 10) or keV (12.398 / Å)
    /// </summary>
    public class Wavelength
    {
        #region Fields
        /// <summary>keV·Å: energy = EnergyFactor / wavelength</summary>
        private const double EnergyFactor = 12.398173542694;

        private static WavelengthUnit environmentUnit = WavelengthUnit.AA;
        private double rawValue;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">value in the unit</param>
        /// <param name="unit">unit of the value</param>
        public Wavelength(double value, WavelengthUnit unit)
        {
            SetValue(value, unit);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The wavelength unit of the system settings (Å unless set)
        /// </summary>
        public static WavelengthUnit EnvironmentUnit
        {
            get { return environmentUnit; }
            set { environmentUnit = value; }
        }

        /// <summary>
        /// The stored value in Å
        /// </summary>
        public double RawValue
        {
            get { return rawValue; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The value in the unit
        /// </summary>
        public double GetValue(WavelengthUnit unit)
        {
            return ConvertTo(rawValue, WavelengthUnit.AA, unit);
        }

        /// <summary>
        /// Sets the value given in the unit
        /// </summary>
        public void SetValue(double value, WavelengthUnit unit)
        {
            rawValue = ConvertTo(value, unit, WavelengthUnit.AA);
        }

        /// <summary>
        /// The value in the unit as text
        /// </summary>
        public string ToValueString(WavelengthUnit unit)
        {
            return GetValue(unit).ToString("F4", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A copy of this wavelength
        /// </summary>
        public Wavelength Clone()
        {
            return new Wavelength(rawValue, WavelengthUnit.AA);
        }

        /// <summary>
        /// Converts a value between two units
        /// </summary>
        public static double ConvertTo(double value, WavelengthUnit from, WavelengthUnit to)
        {
            double angstrom = from == WavelengthUnit.NM ? value * 10 : from == WavelengthUnit.EV ? EnergyFactor / value : value;
            return to == WavelengthUnit.NM ? angstrom / 10 : to == WavelengthUnit.EV ? EnergyFactor / angstrom : angstrom;
        }
        #endregion
    }
}
