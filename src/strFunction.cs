/*
 * Converts its single argument to text with the invariant culture, ignoring the context's
 * WorkingCulture. This keeps number formatting independent of the working culture.
 */
using System.Globalization;
using org.matheval.Common;
namespace org.matheval.Functions
{
    /// <summary>
    /// Konvertiert einen Wert in eine Zeichenkette.
    /// </summary>
    public class strFunction : IFunction
    {
        /// <inheritdoc />
        public List<FunctionDef> GetInfo()
        {
            var l = new List<FunctionDef>();
            l.Add(new FunctionDef("str", new Type[] { typeof(object) }, typeof(string), 1));
            return l;
        }
        /// <inheritdoc />
        public object Execute(Dictionary<string, object> args, ExpressionContext dc)
        {
            return Afe_Common.ToString(args["1"], CultureInfo.InvariantCulture);
        }
    }
}
