namespace SyneLin.Connections.Wrapper
{
	/// <summary>
	/// An operation's command data as its command's parameters: the data's paths to the model's
	/// parts are evaluated by the script engine that runs the command.
	/// </summary>
	public abstract class ConnectionParamWrapper<T> where T : class
	{
		protected ConnectionParamWrapper(IConnectionScriptEngine engine, T data)
		{
			Engine = engine;
			Data = data;
		}

		public IConnectionScriptEngine Engine { get; }

		public T Data { get; }

		/// <summary>The model's item that the path names (none for an empty path or another kind).</summary>
		protected TValue EvaluateValue<TValue>(string address) where TValue : class
		{
			return string.IsNullOrEmpty(address) ? null : Engine.GetValueFromModel(address) as TValue;
		}
	}
}
