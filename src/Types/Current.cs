namespace Calvetix.XB.Epma.Types
{
    /// <summary>
    /// A beam current with its unit
    /// </summary>
    public class Current : UnitValue<CurrentUnit>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Current(double value, CurrentUnit unit)
            : base(value, unit)
        {
        }

        /// <summary>
        /// Reads a value written by ToString ("20 nA")
        /// </summary>
        public static Current Parse(string text)
        {
            double value;
            CurrentUnit unit;
            Parse(text, out value, out unit);
            return new Current(value, unit);
        }

        /// <summary>
        /// uA = 1000 nA
        /// </summary>
        protected override double Scale(CurrentUnit unit)
        {
            return unit == CurrentUnit.uA ? 1000 : 1;
        }
    }
}
