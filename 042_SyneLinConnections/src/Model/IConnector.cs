using System.Windows;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// One bolt or anchor of a fastener grid.
	/// </summary>
	public interface IConnector
	{
		int UniqueId { get; }

		string Name { get; }

		double Length { get; }

		/// <summary>
		/// The position in the grid's own plane.
		/// </summary>
		Point PositionInGrid { get; }

		IConnectorProperties Properties { get; }

		// The connector's id within its grid, which the connection editor reads (the parts' Id).
		int Id { get; }
	}
}
