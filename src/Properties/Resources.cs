namespace Calvetix.XB.Epma.Properties
{
    /// <summary>
    /// The library's texts
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Label of a data name
        /// </summary>
        public static string DataName
        {
            get { return "Data name: "; }
        }

        /// <summary>
        /// A spectrum calculation expression that cannot be evaluated
        /// </summary>
        public static string MessageErrorWrongExpression
        {
            get { return "The expression is wrong."; }
        }

        /// <summary>
        /// A spectrum calculation that divides by zero
        /// </summary>
        public static string MessageErrorZeroDevide
        {
            get { return "The calculation divides by zero."; }
        }
    }
}
