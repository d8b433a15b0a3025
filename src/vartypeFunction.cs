/*
 * Returns a short tag for the runtime type of its argument. Only int, decimal and string overloads
 * are registered, but Execute also recognises double, DateTime, bool, TimeSpan, DBNull and null.
 */
using org.matheval.Common;
namespace org.matheval.Functions
{
    /// <summary>
    /// Ermittelt den Laufzeittyp.
    /// </summary>
    public class vartypeFunction : IFunction
    {
        /// <inheritdoc />
        public List<FunctionDef> GetInfo()
        {
            var l = new List<FunctionDef>();
            l.Add(new FunctionDef("vartype", new Type[] { typeof(int) }, typeof(string), 1));
            l.Add(new FunctionDef("vartype", new Type[] { typeof(decimal) }, typeof(string), 1));
            l.Add(new FunctionDef("vartype", new Type[] { typeof(string) }, typeof(string), 1));
            return l;
        }
        /// <inheritdoc />
        public object Execute(Dictionary<string, object> args, ExpressionContext dc)
        {
            if (args["1"] is int)
            {
                return "INT";
            }

            if (args["1"] is decimal)
            {
                return "FP";
            }

            // Both decimal and double are reported as FP, so callers cannot tell them apart.
            if (args["1"] is double)
            {
                return "FP";
            }

            if (args["1"] is DateTime)
            {
                return "DAT";
            }

            if (args["1"] is bool)
            {
                return "BOOL";
            }

            if (args["1"] is string)
            {
                return "STR";
            }

            if (args["1"] is TimeSpan)
            {
                return "TIM";
            }

            // DBNull and a plain null both give NULL.
            if (args["1"] is DBNull)
            {
                return "NULL";
            }

            if (args["1"] == null)
            {
                return "NULL";
            }

            // Any other type, for example a list, falls through to OBJ.
            return "OBJ";
        }
    }
}
