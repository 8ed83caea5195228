/*
 * Builds connection commands, their data objects and parameter objects by resolving named
 * registrations from the Unity container passed in at construction. The command identifier is the
 * registration name, so each call returns whatever type was registered under that name.
 */
using System;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using PrideZa.Plugin;
using Unity;
using Unity.Resolution;

namespace SyneLin.ConnectionBuilder
{
	/// <summary>
	/// Connection command factory
	/// </summary>
	public class ConnectionCommandFactory : IConnectionCommandFactory
	{
        private IUnityContainer container;

		public ConnectionCommandFactory(IUnityContainer container)
		{
            this.container = container;
		}

		/// <summary>
		/// Create command parameters.
		/// </summary>
		/// <param name="scriptEngine"></param>
		/// <param name="data">Command data.</param>
		/// <returns></returns>
		public object CreateCommandParameter(IConnectionScriptEngine scriptEngine, object data)
		{

            // The command id read from the data picks the named registration to resolve.
            var commandName = DataDeserializer.GetCommandId(data);

            // The overrides fill constructor parameters named "data" and "scriptEngine" at resolve
            // time, so the resolved type's constructor must use those names.
            return container.Resolve<object>(commandName, new[] 
            {
                new ParameterOverride("data", data),
                new ParameterOverride("scriptEngine", scriptEngine)
            });
        }

        /// <summary>
        /// Create command by the command id
        /// </summary>
        /// <param name="commandId"></param>
        /// <returns>command instance</returns>
        public IConnectionCommand CreateCommand(Guid commandId)
		{
			// Guid.ToString() yields the lowercase hyphenated form, so registrations must be named
			// that way to match.
			return container.Resolve<IConnectionCommand>(commandId.ToString());
		}

		public ConnectionCmdData CreateCommandData(Guid commandId)
		{
			return container.Resolve<ConnectionCmdData>(commandId.ToString());
		}

		/// <summary>
		/// The string is used unchanged as the registration name.
		/// </summary>
		public SyneLin.Connections.Data.ConnectionCmdData CreateCommandData(string commandId) {
			return container.Resolve<ConnectionCmdData>(commandId);
		}
    }
}
