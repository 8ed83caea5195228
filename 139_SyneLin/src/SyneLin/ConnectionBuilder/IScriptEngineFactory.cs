namespace SyneLin.ConnectionBuilder
{
    using SyneLin.Connections;
    using SyneLin.Connections.Model;

    /// <summary>
    /// Represents ScriptEngine factory.
    /// </summary>
    public interface IScriptEngineFactory
    {
        /// <summary>
        /// Creates a script engine.
        /// </summary>
        /// <param name="context">Context of the script executron.</param>
        /// <param name="connectionModel">Connectoin mode to work with.</param>
        /// <returns>An instance of <see cref="IConnectionScriptEngine"/>.</returns>
        IConnectionScriptEngine CreateScriptEngine(IScriptExecutionContext context, IConnectionModel connectionModel);
    }
}
