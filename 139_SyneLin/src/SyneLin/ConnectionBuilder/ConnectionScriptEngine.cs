namespace SyneLin.ConnectionBuilder
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using NCalc;
    using SyneLin.Connections;
    using SyneLin.Connections.Model;

    /// <summary>
    /// Evaluates the expressions of a connection's operations (NCalc) on the connection model: the
    /// paths that the library commands write name the model's items ("BeamByOperationId(n)",
    /// "PartByOperationId(n)", "WorkPlaneByOperationId(n)", "ConcreteBlockByOperationId(n)"; a
    /// part's n is its identifier, the operation id in the low 16 bits and the part's id above).
    /// </summary>
    public class ConnectionScriptEngine : IConnectionScriptEngine
    {
        private readonly IConnectionModel model;

        public ConnectionScriptEngine(IScriptExecutionContext context, IConnectionModel model)
        {
            Context = context;
            this.model = model;
        }

        public IScriptExecutionContext Context { get; private set; }

        public object Evaluate(string script)
        {
            var expression = new Expression(script);
            expression.EvaluateFunction += EvaluateModelItem;
            return expression.Evaluate();
        }

        /// <summary>Runs the script's statements (separated by ';' or lines) in the context, on the engine's model.</summary>
        public IConnectionModel Execute(IScriptExecutionContext context, string actionScript)
        {
            Context = context;
            foreach (string statement in actionScript.Split(new[] { ';', '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(s => !string.IsNullOrWhiteSpace(s)))
            {
                Evaluate(statement);
            }

            return model;
        }

        public object GetValueFromModel(string script)
        {
            return Evaluate(script);
        }

        public IEnumerable<T> GetArrayFromModel<T>(string script)
        {
            object value = Evaluate(script);
            return value is IEnumerable items && !(value is string) ? items.OfType<T>().ToList() : value is T item ? new[] { item } : new T[0];
        }

        public void Dispose()
        {
        }

        private void EvaluateModelItem(string name, FunctionArgs args)
        {
            if (args.Parameters.Length != 1)
            {
                return;
            }

            int id = Convert.ToInt32(args.Parameters[0].Evaluate());
            switch (name)
            {
                case "BeamByOperationId":
                    args.Result = model.BeamByOperationId(id);
                    break;
                case "PartByOperationId":
                    args.Result = model.PartByOperationId((uint)id & 0xFFFF, (uint)id >> 16);
                    break;
                case "WorkPlaneByOperationId":
                    args.Result = model.WorkPlaneByOperationId(id & 0xFFFF);
                    break;
                case "ConcreteBlockByOperationId":
                    args.Result = model.ConcreteBlockByOperationId(id & 0xFFFF);
                    break;
            }
        }
    }
}
