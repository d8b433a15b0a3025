// Platzhalter für die Klasse Afe_Common der Ausdrucks-Engine, die hier nicht bezogen werden kann.
using System.Globalization;
namespace org.matheval.Common
{
    /// <summary>
    /// Umwandlungen von Werten.
    /// </summary>
    public static class Afe_Common
    {
        /// <summary>
        /// Text des Werts in der Kultur; null wird leer.
        /// </summary>
        public static string ToString(object value, CultureInfo culture)
        {
            return Convert.ToString(value, culture);
        }

        /// <summary>
        /// Wahrheitswert aus bool, Zahl (ungleich 0) oder Text true/false.
        /// </summary>
        public static bool ToBool(object value, CultureInfo culture)
        {
            return Convert.ToBoolean(value, culture);
        }

        /// <summary>
        /// Dezimalzahl aus Zahl oder Text in der Kultur.
        /// </summary>
        public static decimal ToDecimal(object value, CultureInfo culture)
        {
            return Convert.ToDecimal(value, culture);
        }
    }
}
