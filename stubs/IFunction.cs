// Platzhalter für die Schnittstelle IFunction der Ausdrucks-Engine, die hier nicht bezogen werden kann.
namespace org.matheval.Functions
{
    /// <summary>
    /// Eine Funktion, die die Engine über ihren Namen findet und aufruft.
    /// </summary>
    public interface IFunction
    {
        /// <summary>
        /// Liefert die Definitionen der Funktion, eine je Parameteranzahl.
        /// </summary>
        List<FunctionDef> GetInfo();

        /// <summary>
        /// Führt die Funktion mit den Argumenten "1", "2", "3" ... aus.
        /// </summary>
        object Execute(Dictionary<string, object> args, ExpressionContext dc);
    }
}
