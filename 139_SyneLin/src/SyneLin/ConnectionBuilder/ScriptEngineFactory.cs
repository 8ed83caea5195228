namespace SyneLin.ConnectionBuilder
{
    using SyneLin.Connections;
    using SyneLin.Connections.Model;

    /// <summary>
    /// Makes the script engine that runs a connection's operations on its model.
    /// </summary>
    public class ScriptEngineFactory : IScriptEngineFactory
    {
        public IConnectionScriptEngine CreateScriptEngine(IScriptExecutionContext context, IConnectionModel connectionModel)
        {
            return new ConnectionScriptEngine(context, connectionModel);
        }
    }
}
