using System;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;

namespace SyneLin.ConnectionBuilder
{
	/// <summary>
	/// Reads what a connection command's data says of itself.
	/// </summary>
	public static class DataDeserializer
	{
		/// <summary>
		/// The id of the command that the data belongs to, in the form the commands and their
		/// parameters are registered under (the Guid's string).
		/// </summary>
		/// <param name="data">An operation of the connection (its manufacturing step, its stored command or the command's data).</param>
		public static string GetCommandId(object data)
		{
			switch (data)
			{
				case ManufacturingOperationData operation:
					return operation.CommandId.ToString();
				case OpCommandData command:
					return command.CommandId.ToString();
				case ConnectionCmdData commandData:
					return SyneLin.Connections.ConnectionRegistration.GetCommandId(commandData).ToString();
				default:
					throw new ArgumentException("The data names no connection command.", nameof(data));
			}
		}
	}
}
