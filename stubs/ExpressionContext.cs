// Platzhalter für die Klasse ExpressionContext der Ausdrucks-Engine, die hier nicht bezogen werden kann.
using System.Globalization;
namespace org.matheval
{
    /// <summary>
    /// Kontext einer Auswertung.
    /// </summary>
    public class ExpressionContext
    {
        /// <summary>
        /// Kultur, in der Werte gelesen und geschrieben werden.
        /// </summary>
        public CultureInfo WorkingCulture { get; set; }
    }
}
