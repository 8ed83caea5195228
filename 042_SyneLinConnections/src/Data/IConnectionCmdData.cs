/*
 * Contract for a connection command's data: operation id and name.
 */
namespace SyneLin.Connections.Data
{
	public interface IConnectionCmdData
	{
		int OperationId { get; set; }
		string Name { get; set; }
	}
}
