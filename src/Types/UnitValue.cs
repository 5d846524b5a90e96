using System;
using System.Globalization;

namespace Calvetix.XB.Epma.Types
{
    /// <summary>
    /// A value with its unit (base of <see cref="Voltage"/> and <see cref="Current"/>)
    /// </summary>
    /// <typeparam name="TUnit">unit enum</typeparam>
    public abstract class UnitValue<TUnit> where TUnit : struct
    {
        #region Fields
        private readonly double value;
        private readonly TUnit unit;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        protected UnitValue(double value, TUnit unit)
        {
            this.value = value;
            this.unit = unit;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The unit the value was given in
        /// </summary>
        public TUnit GetUnit()
        {
            return unit;
        }

        /// <summary>
        /// The value in the unit
        /// </summary>
        public double GetValue(TUnit unit)
        {
            return value * Scale(this.unit) / Scale(unit);
        }

        /// <summary>
        /// The value and unit as stored in the settings files ("15 kV")
        /// </summary>
        public override string ToString()
        {
            return value.ToString("R", CultureInfo.InvariantCulture) + " " + unit;
        }

        /// <summary>
        /// Size of the unit relative to the others
        /// </summary>
        protected abstract double Scale(TUnit unit);

        /// <summary>
        /// Reads the value and the unit written by <see cref="ToString"/>
        /// </summary>
        protected static void Parse(string text, out double value, out TUnit unit)
        {
            string[] parts = text.Split(' ');
            value = double.Parse(parts[0], CultureInfo.InvariantCulture);
            unit = (TUnit)Enum.Parse(typeof(TUnit), parts[1]);
        }
        #endregion
    }
}
