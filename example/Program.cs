using System.Globalization;
using org.matheval;
using org.matheval.Functions;

// Übernimmt den Teil der Engine: Funktion über den Namen finden, Definition nach Parameteranzahl wählen, aufrufen.
var name = args.Length > 0 ? args[0].ToLowerInvariant() : string.Empty;
var type = typeof(IFunction).Assembly.GetType("org.matheval.Functions." + name + "Function");
var function = type == null ? null : (IFunction)Activator.CreateInstance(type);
if (function == null || !function.GetInfo().Any(d => d.ParamCount == args.Length - 1))
{
    Console.Error.WriteLine($"Error: function '{name}' with {Math.Max(args.Length - 1, 0)} argument(s) not found");
    return 1;
}

var arguments = new Dictionary<string, object>();
for (var i = 1; i < args.Length; i++)
{
    arguments[i.ToString(CultureInfo.InvariantCulture)] = ToLiteral(args[i]);
}

var text = Convert.ToString(function.Execute(arguments, new ExpressionContext { WorkingCulture = CultureInfo.InvariantCulture }), CultureInfo.InvariantCulture);
Console.Write(text.Length == 0 || text.EndsWith('\n') ? text : text + Environment.NewLine);
return 0;

/// <summary>
/// Typisiert ein Argument wie ein Literal der Engine: Zahl als decimal, true/false als bool, sonst Text.
/// </summary>
static object ToLiteral(string value)
{
    if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
    {
        return number;
    }
    if (bool.TryParse(value, out var flag))
    {
        return flag;
    }
    return value;
}
