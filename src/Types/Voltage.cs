namespace Calvetix.XB.Epma.Types
{
    /// <summary>
    /// A voltage with its unit
    /// </summary>
    public class Voltage : UnitValue<VoltageUnit>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Voltage(double value, VoltageUnit unit)
            : base(value, unit)
        {
        }

        /// <summary>
        /// Reads a value written by ToString ("15 kV")
        /// </summary>
        public static Voltage Parse(string text)
        {
            double value;
            VoltageUnit unit;
            Parse(text, out value, out unit);
            return new Voltage(value, unit);
        }

        /// <summary>
        /// kV = 1000 V
        /// </summary>
        protected override double Scale(VoltageUnit unit)
        {
            return unit == VoltageUnit.kV ? 1000 : 1;
        }
    }
}
