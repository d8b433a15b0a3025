/*
 * Replaces the item at a 1-based position in a comma-separated list and returns the rebuilt list.
 * Positions past the end are reached by padding with empty items. Any failure returns the list
 * text unchanged.
 */
using org.matheval.Common;
namespace org.matheval.Functions
{
    /// <summary>
    /// Setzt ein Element in einer Komma-Zeichenkette.
    /// </summary>
    public class setitemFunction : IFunction
    {
        /// <inheritdoc />
        public List<FunctionDef> GetInfo()
        {
            var l = new List<FunctionDef>();
            l.Add(new FunctionDef("setitem", new Type[] { typeof(decimal), typeof(object), typeof(string) }, typeof(string), 3));
            return l;
        }
        /// <inheritdoc />
        public object Execute(Dictionary<string, object> args, ExpressionContext dc)
        {
            try
            {
                string s = Afe_Common.ToString(args["2"], dc.WorkingCulture);
                // TrimEntries drops spaces around items, so the rebuilt list uses bare commas: "a,
                // b" comes back as "a,b".
                List<string> l = s.Split(',', StringSplitOptions.TrimEntries).ToList();
                string v = Afe_Common.ToString(args["3"], dc.WorkingCulture);
                // Convert.ToInt32 rounds the decimal to the nearest whole number, with halves
                // going to the even one. So 2.5 gives 2, which is index 1.
                int index = Convert.ToInt32(Afe_Common.ToDecimal(args["1"], dc.WorkingCulture)) - 1;
                if (index < 0)
                {
                    return s;
                }

                // For example, "a,b" with position 4 and value "x" grows to a,b,,x.
                while (l.Count <= index)
                {
                    l.Add("");
                }

                l[index] = v;
                return string.Join(",", l);
            }
            catch
            {
                return Afe_Common.ToString(args["2"], dc.WorkingCulture);
            }
        }
    }
}
