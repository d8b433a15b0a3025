// Platzhalter für die Klasse FunctionDef der Ausdrucks-Engine, die hier nicht bezogen werden kann.
namespace org.matheval.Functions
{
    /// <summary>
    /// Beschreibt eine Aufrufform einer Funktion.
    /// </summary>
    public class FunctionDef
    {
        /// <summary>
        /// Legt die Definition an.
        /// </summary>
        public FunctionDef(string name, Type[] argumentTypes, Type returnType, int paramCount)
        {
            Name = name;
            ArgumentTypes = argumentTypes;
            ReturnType = returnType;
            ParamCount = paramCount;
        }

        /// <summary>
        /// Name der Funktion.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Typen der Argumente.
        /// </summary>
        public Type[] ArgumentTypes { get; }

        /// <summary>
        /// Typ des Ergebnisses.
        /// </summary>
        public Type ReturnType { get; }

        /// <summary>
        /// Anzahl der Parameter, nach der die Engine die Definition wählt.
        /// </summary>
        public int ParamCount { get; }
    }
}
