using System;
using System.Collections.Generic;
using System.Globalization;

namespace Calvetix.XB.Epma.MathLib
{
    /// <summary>
    /// Arithmetic between spectra: an expression of the operands P1..Pn (+ - * /, parentheses, numbers) is
    /// evaluated point by point on the wavelength axis of the base operand; the other operands are linearly
    /// interpolated onto it (and held at their end values outside their own range).
    /// </summary>
    public class DataCalcLib
    {
        #region Types
        /// <summary>Kind of data</summary>
        public enum DataType
        {
            /// <summary>X-ray profile (spectrum)</summary>
            XRayProfile
        }

        /// <summary>Interpolation used by <see cref="Resampling"/></summary>
        public enum ProfileResamplingType
        {
            /// <summary>Cubic (Catmull-Rom) interpolation</summary>
            Cubic
        }
        #endregion

        #region Fields
        private int dataNumber = 5;
        private int baseData = 1;
        private double[][] dataX = new double[6][];
        private double[][] dataY = new double[6][];
        private List<string> rpn;
        private double[] resultX = new double[0];
        private double[] resultY = new double[0];
        private bool invalid = true;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the calculator (5 operands until <see cref="SetDataNumber"/> says otherwise).
        /// </summary>
        /// <param name="type">kind of data (only XRayProfile exists)</param>
        public DataCalcLib(DataType type)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the number of operands P1..Pn (clears loaded data).
        /// </summary>
        public void SetDataNumber(int n)
        {
            dataNumber = n;
            dataX = new double[n + 1][];
            dataY = new double[n + 1][];
        }

        /// <summary>
        /// Sets the operand (1-based) whose wavelength axis the result uses.
        /// </summary>
        public void SetBaseData(int number)
        {
            baseData = number;
        }

        /// <summary>
        /// Parses an infix expression into reverse Polish notation.
        /// </summary>
        /// <param name="expression">e.g. "(P1 - P2) / 2"; operands are case-insensitive</param>
        /// <returns>false when the expression is empty or malformed or names an operand beyond the operand count</returns>
        public bool SetExpression(string expression)
        {
            rpn = null;
            if (string.IsNullOrEmpty(expression))
            {
                return false;
            }
            string s = expression.ToUpperInvariant();
            List<string> output = new List<string>();
            Stack<string> operators = new Stack<string>();
            bool expectOperand = true;
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (expectOperand && (c == '(' || c == '-' || c == '+'))
                {
                    // '(' or a unary sign ("~" = negation, unary '+' is dropped)
                    if (c != '+')
                    {
                        operators.Push(c == '(' ? "(" : "~");
                    }
                    i++;
                }
                else if (expectOperand)
                {
                    int j = c == 'P' ? i + 1 : i;
                    while (j < s.Length && (char.IsDigit(s[j]) || (c != 'P' && s[j] == '.')))
                    {
                        j++;
                    }
                    int number;
                    double value;
                    bool valid = c == 'P'
                        ? int.TryParse(s.Substring(i + 1, j - i - 1), out number) && number >= 1 && number <= dataNumber
                        : j > i && double.TryParse(s.Substring(i, j - i), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                    if (!valid)
                    {
                        return false;
                    }
                    output.Add(s.Substring(i, j - i));
                    expectOperand = false;
                    i = j;
                }
                else if (c == ')')
                {
                    while (operators.Count > 0 && operators.Peek() != "(")
                    {
                        output.Add(operators.Pop());
                    }
                    if (operators.Count == 0)
                    {
                        return false;
                    }
                    operators.Pop();
                    i++;
                }
                else if ("+-*/".IndexOf(c) >= 0)
                {
                    string op = c.ToString();
                    while (operators.Count > 0 && operators.Peek() != "(" && Precedence(operators.Peek()) >= Precedence(op))
                    {
                        output.Add(operators.Pop());
                    }
                    operators.Push(op);
                    expectOperand = true;
                    i++;
                }
                else
                {
                    return false;
                }
            }
            if (expectOperand)
            {
                return false;
            }
            while (operators.Count > 0)
            {
                if (operators.Peek() == "(")
                {
                    return false;
                }
                output.Add(operators.Pop());
            }
            rpn = output;
            return true;
        }

        /// <summary>
        /// Loads operand <paramref name="number"/> (1-based) with the first <paramref name="count"/> points.
        /// </summary>
        public void SetData(int number, int count, double[] x, double[] y)
        {
            dataX[number] = new double[count];
            dataY[number] = new double[count];
            Array.Copy(x, dataX[number], count);
            Array.Copy(y, dataY[number], count);
        }

        /// <summary>
        /// Evaluates the expression at every point of the base operand's axis.
        /// </summary>
        public void StartCalculation()
        {
            invalid = true;
            resultX = new double[0];
            resultY = new double[0];
            if (rpn == null || baseData < 1 || baseData >= dataX.Length || dataX[baseData] == null)
            {
                return;
            }
            foreach (string token in rpn)
            {
                if (token[0] == 'P' && dataX[int.Parse(token.Substring(1))] == null)
                {
                    return;
                }
            }

            resultX = (double[])dataX[baseData].Clone();
            resultY = new double[resultX.Length];
            double[] values = new double[dataX.Length];
            bool divisionByZero = false;
            for (int i = 0; i < resultX.Length; i++)
            {
                for (int k = 1; k < dataX.Length; k++)
                {
                    if (dataX[k] != null)
                    {
                        values[k] = k == baseData ? dataY[k][i] : Interpolate(dataX[k], dataY[k], resultX[i]);
                    }
                }
                resultY[i] = Evaluate(values, ref divisionByZero);
            }
            invalid = divisionByZero;
        }

        /// <summary>
        /// Returns the result of <see cref="StartCalculation"/>.
        /// </summary>
        /// <returns>TRUE when the result is invalid (a division by zero occurred or nothing was calculated),
        /// false on success</returns>
        public bool GetResultData(ref int length, ref double[] x, ref double[] y)
        {
            length = resultX.Length;
            x = (double[])resultX.Clone();
            y = (double[])resultY.Clone();
            return invalid;
        }

        /// <summary>
        /// Resamples a profile onto an evenly spaced axis from wl[0] to wl[n-1] by cubic (Catmull-Rom)
        /// interpolation. <paramref name="mode"/> is the extraction combo index: the pitch is divided by
        /// 2^mode, i.e. (n - 1) * 2^mode + 1 points (mode 0 keeps the point count).
        /// </summary>
        /// <param name="type">interpolation (Cubic)</param>
        /// <param name="mode">refinement: pitch / 2^mode</param>
        /// <param name="wl">wavelengths (ascending or descending)</param>
        /// <param name="inten">intensities</param>
        /// <param name="outWL">out: new wavelengths</param>
        /// <param name="outInten">out: new intensities</param>
        public static void Resampling(ProfileResamplingType type, int mode, double[] wl, double[] inten, ref double[] outWL, ref double[] outInten)
        {
            int n = wl.Length;
            int count = n < 2 ? n : (n - 1) * (1 << Math.Max(0, mode)) + 1;
            outWL = new double[count];
            outInten = new double[count];
            for (int i = 0; i < count; i++)
            {
                outWL[i] = count == 1 ? wl[0] : wl[0] + (wl[n - 1] - wl[0]) * i / (count - 1);
                int lo;
                double t;
                Locate(wl, outWL[i], out lo, out t);
                double p1 = inten[lo];
                double p2 = inten[Math.Min(lo + 1, n - 1)];
                // missing end neighbours are extrapolated quadratically (linearly with two points)
                double p0 = lo > 0 ? inten[lo - 1] : (n > 2 ? 3.0 * (p1 - p2) + inten[2] : 2.0 * p1 - p2);
                double p3 = lo + 2 < n ? inten[lo + 2] : (n > 2 ? 3.0 * (p2 - p1) + p0 : 2.0 * p2 - p1);
                outInten[i] = p1 + 0.5 * t * (p2 - p0 + t * (2.0 * p0 - 5.0 * p1 + 4.0 * p2 - p3 + t * (3.0 * (p1 - p2) + p3 - p0)));
            }
        }
        #endregion

        #region Helpers
        private static int Precedence(string op)
        {
            return op == "~" ? 3 : (op == "*" || op == "/") ? 2 : 1;
        }

        /// <summary>
        /// Evaluates the RPN expression with operand values values[k] (Pk); a division by zero gives 0 and
        /// sets the flag.
        /// </summary>
        private double Evaluate(double[] values, ref bool divisionByZero)
        {
            Stack<double> stack = new Stack<double>();
            foreach (string token in rpn)
            {
                if (token == "~")
                {
                    stack.Push(-stack.Pop());
                }
                else if (token.Length == 1 && "+-*/".IndexOf(token[0]) >= 0)
                {
                    double b = stack.Pop();
                    double a = stack.Pop();
                    switch (token[0])
                    {
                        case '+':
                            stack.Push(a + b);
                            break;
                        case '-':
                            stack.Push(a - b);
                            break;
                        case '*':
                            stack.Push(a * b);
                            break;
                        default:
                            divisionByZero |= b == 0.0;
                            stack.Push(b == 0.0 ? 0.0 : a / b);
                            break;
                    }
                }
                else if (token[0] == 'P')
                {
                    stack.Push(values[int.Parse(token.Substring(1))]);
                }
                else
                {
                    stack.Push(double.Parse(token, CultureInfo.InvariantCulture));
                }
            }
            return stack.Pop();
        }

        /// <summary>
        /// Linear interpolation on a monotonic (ascending or descending) axis, held constant outside it.
        /// </summary>
        private static double Interpolate(double[] x, double[] y, double at)
        {
            if (x.Length == 0)
            {
                return 0.0;
            }
            int lo;
            double t;
            Locate(x, at, out lo, out t);
            return t == 0.0 ? y[lo] : y[lo] + t * (y[lo + 1] - y[lo]);
        }

        /// <summary>
        /// Segment lo (at..lo+1) of a monotonic axis containing <paramref name="at"/> and the fraction t in it
        /// (clamped to the ends).
        /// </summary>
        private static void Locate(double[] x, double at, out int lo, out double t)
        {
            int n = x.Length;
            lo = 0;
            t = 0.0;
            if (n < 2)
            {
                return;
            }
            double sign = x[n - 1] >= x[0] ? 1.0 : -1.0;
            if (sign * at <= sign * x[0])
            {
                return;
            }
            if (sign * at >= sign * x[n - 1])
            {
                lo = n - 2;
                t = 1.0;
                return;
            }
            int hi = n - 1;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) / 2;
                if (sign * x[mid] <= sign * at)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid;
                }
            }
            t = (at - x[lo]) / (x[hi] - x[lo]);
        }
        #endregion
    }
}
