using System.Collections.Generic;
using SyneLin.ConnectionService;
using SyneLin.ConnectionBuilder;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	/// <summary>
	/// Arument for CreateConnectionModelCommand
	/// </summary>
	public class CreateConnectionModelCommandArg
	{
		/// <summary>
		/// Gets or sets list of operation commands in connection model. Can be null.
		/// Only command with listed id will be created.
		/// </summary>
		public IList<int> OperationCommandsFilter { get; set; }

		/// <summary>
		/// Gets or sets web service data
		/// </summary>
		public ConnectionDataContract WsData { get; set; }

		/// <summary>
		/// Gets or sets connection opration engine
		/// </summary>
		public IConnectionOperations ConnectionOperations { get; set; }

		/// <summary>
		/// Gets or sets library comands factory
		/// </summary>
		public LibCommandFactory LibCmdFactory { get; set; }

	}
}
