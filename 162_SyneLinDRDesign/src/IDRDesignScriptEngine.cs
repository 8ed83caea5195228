using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The script engine that the command wrappers evaluate the scripts of their data with: a
    /// value, or a list of the model's items.
    /// </summary>
    public interface IDRDesignScriptEngine
    {
        /// <summary>Evaluates a script and gives its value.</summary>
        object Evaluate(string script);

        /// <summary>Gives the items of the model that a script names.</summary>
        IEnumerable<T> GetArrayFromModel<T>(string script) where T : class;
    }
}
